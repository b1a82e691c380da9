/*
 * Lays out a fixed structure of vehicle-unit identification, paired-sensor details and calibration
 * data, followed by a signature member. CreateStructureMembers empties the member set, adds the
 * three data members in enum order, and then builds the Signature member from them through the
 * typed properties, which fetch each member by key and cast it. The calibration member has a
 * variable length: its record count is parsed before its records, as VuCalibrationData shows.
 */
using System.Collections.Generic;

using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// TechnicalData.DDD
    /// </summary>
    public class DataTechnicalDataStruct : ElementaryStaticStruct<DataTechnicalDataStruct.StructureContent, IElementaryData>
    {
        public enum StructureContent { VuIdentification, SensorPaired, VuCalibrationData, Signature }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();

            Add(StructureContent.VuIdentification, new VuIdentification());
            Add(StructureContent.SensorPaired, new SensorPaired());
            Add(StructureContent.VuCalibrationData, new VuCalibrationData());

            // Built after the three data members because the getters in this list look them up by
            // key; Signature is not part of its own list.
            Add(StructureContent.Signature, new CollectionSignature(new List<IElementaryData>
                                                                        {
                                                                            VuIdentification,
                                                                            SensorPaired,
                                                                            VuCalibrationData
                                                                        }));
        }

        public VuIdentification VuIdentification
        {
            get { return (VuIdentification)this[StructureContent.VuIdentification]; }
        }

        public SensorPaired SensorPaired
        {
            get { return (SensorPaired)this[StructureContent.SensorPaired]; }
        }

        public VuCalibrationData VuCalibrationData
        {
            get { return (VuCalibrationData)this[StructureContent.VuCalibrationData]; }
        }

        public CollectionSignature Signature
        {
            get { return (CollectionSignature)this[StructureContent.Signature]; }
        }
    }
}
