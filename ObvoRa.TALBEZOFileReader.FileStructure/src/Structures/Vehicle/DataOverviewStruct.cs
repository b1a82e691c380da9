/*
 * Lays out the fixed structure that holds two certificate blocks, vehicle identification and
 * registration, the current time, the downloadable period, card slot status, and download,
 * company-lock and control activity blocks, ending with a signature member. CreateStructureMembers
 * clears the member set and adds each member in enum order, several of them with fixed lengths
 * passed to their constructors. The Signature member is then built from the data members read back
 * through the typed properties, and the two certificate members are left out of that list. Every
 * property returns the member stored under its key, cast to the type added for it.
 */
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class DataOverviewStruct : ElementaryStaticStruct<DataOverviewStruct.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Keys in the same order in which the members are added, with Signature last.
        /// </summary>
        public enum StructureContent
        {
            MemberStateCertificate,
            VuCertificate,
            VehicleIdentificationNumber,
            VehicleRegistrationIdentification,
            CurrentDateTime,
            VuDownloadablePeriod,
            CardSlotsStatus,
            VuDownloadActivityData,
            VuCompanyLocksData,
            VuControlActivityData,
            Signature
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Emptied first so that a repeated call rebuilds the layout rather than extending it.
            Clear();

            // Both certificates are kept as raw data members, each with a fixed length given by
            // the constructor argument.
            Add(StructureContent.MemberStateCertificate, new RawData(194));
            Add(StructureContent.VuCertificate, new RawData(194));
            // A string member whose length is set by the constructor argument.
            Add(StructureContent.VehicleIdentificationNumber, new A5String(17));
            Add(StructureContent.VehicleRegistrationIdentification, new VehicleRegistrationIdentification());
            Add(StructureContent.CurrentDateTime, new TimeReal());
            Add(StructureContent.VuDownloadablePeriod, new VuDownloadablePeriod());
            // Card slot status is held as a one-octet string.
            Add(StructureContent.CardSlotsStatus, new OctetString(1));
            Add(StructureContent.VuDownloadActivityData, new VuDownloadActivityData());
            Add(StructureContent.VuCompanyLocksData, new VuCompanyLocksData());
            Add(StructureContent.VuControlActivityData, new VuControlActivityData());

            // Only the eight members from the identification number through the control activity
            // block are listed, and the two certificates that precede them are not. The getters
            // used here fetch each member by key, so this Add must stay after all of them.
            Add(StructureContent.Signature, new CollectionSignature(new List<IElementaryData>
                                                                        {
                                                                            VehicleIdentificationNumber,
                                                                            VehicleRegistrationIdentification,
                                                                            CurrentDateTime,
                                                                            VuDownloadablePeriod,
                                                                            CardSlotsStatus,
                                                                            VuDownloadActivityData,
                                                                            VuCompanyLocksData,
                                                                            VuControlActivityData
                                                                        }));
        }

        /// <summary>
        /// Typed view of the certificate member, which is stored as RawData.
        /// </summary>
        public RawData MemberStateCertificate
        {
            get { return (RawData)this[StructureContent.MemberStateCertificate]; }
        }

        public RawData VuCertificate
        {
            get { return (RawData)this[StructureContent.VuCertificate]; }
        }

        public A5String VehicleIdentificationNumber
        {
            get { return (A5String)this[StructureContent.VehicleIdentificationNumber]; }
        }

        public VehicleRegistrationIdentification VehicleRegistrationIdentification
        {
            get { return (VehicleRegistrationIdentification)this[StructureContent.VehicleRegistrationIdentification]; }
        }

        public TimeReal CurrentDateTime
        {
            get { return (TimeReal)this[StructureContent.CurrentDateTime]; }
        }

        public VuDownloadablePeriod VuDownloadablePeriod
        {
            get { return (VuDownloadablePeriod)this[StructureContent.VuDownloadablePeriod]; }
        }

        public OctetString CardSlotsStatus
        {
            get { return (OctetString)this[StructureContent.CardSlotsStatus]; }
        }

        public VuDownloadActivityData VuDownloadActivityData
        {
            get { return (VuDownloadActivityData)this[StructureContent.VuDownloadActivityData]; }
        }

        public VuCompanyLocksData VuCompanyLocksData
        {
            get { return (VuCompanyLocksData)this[StructureContent.VuCompanyLocksData]; }
        }

        public VuControlActivityData VuControlActivityData
        {
            get { return (VuControlActivityData)this[StructureContent.VuControlActivityData]; }
        }

        public CollectionSignature Signature
        {
            get { return (CollectionSignature)this[StructureContent.Signature]; }
        }
    }
}
