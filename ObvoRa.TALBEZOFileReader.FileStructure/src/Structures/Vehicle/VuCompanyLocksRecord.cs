/*
 * Describes one fixed-layout company lock record as five keyed fields: lock-in and lock-out times,
 * company name and address, and a card number. CreateStructureMembers creates one member per
 * StructureContent key. The properties look each member up by key and cast it back to its type.
 */
using System;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuCompanyLocksRecord : ElementaryStaticStruct<VuCompanyLocksRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            LockInTime,
            LockOutTime,
            CompanyName,
            CompanyAddress,
            CompanyCardNumber
        }

        public override void CreateStructureMembers(Int32 targetSizeOfStructure)
        {
            // Clear runs first, so a repeated call rebuilds the set instead of adding to the
            // members already there.
            this.Clear();
            // Lock-in and lock-out times share TimeReal, so only their keys tell them apart.
            this.Add(StructureContent.LockInTime, new TimeReal());
            this.Add(StructureContent.LockOutTime, new TimeReal());
            this.Add(StructureContent.CompanyName, new Name());
            this.Add(StructureContent.CompanyAddress, new Address());
            this.Add(StructureContent.CompanyCardNumber, new FullCardNumber());
        }

        public TimeReal LockInTime
        {
            get
            {
                return (TimeReal) this[StructureContent.LockInTime];
            }
        }

        public TimeReal LockOutTime
        {
            get
            {
                return (TimeReal) this[StructureContent.LockOutTime];
            }
        }

        public Name CompanyName
        {
            get
            {
                return (Name) this[StructureContent.CompanyName];
            }
        }

        public Address CompanyAddress
        {
            get
            {
                return (Address) this[StructureContent.CompanyAddress];
            }
        }

        public FullCardNumber CompanyCardNumber
        {
            get
            {
                // This property reads through base[...] where the others use this[...]. Because
                // this class defines no indexer of its own, both reach the same member.
                return (FullCardNumber)(base[StructureContent.CompanyCardNumber]);
            }
        }
    }
}
