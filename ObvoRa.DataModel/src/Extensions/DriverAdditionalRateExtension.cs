/*
 * Converts the single stored additional-rate record into one of several typed driver-rate objects
 * and back, with one pair of converters per rate kind. The stored record carries a Type
 * discriminator; the typed object carries no contract id. Converting an entity to a typed object
 * never reads Type, so the caller must already know the kind and pick the matching converter.
 * Converting back writes a fixed Type for each object class and takes the contract id as a
 * parameter. A separate pair copies the record to and from a snapshot entity.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using System;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverAdditionalRateExtension
    {
        #region duty50

        /// <summary>
        /// Copies only the id, Value and Option. Type and DriverContractEntityId are ignored, so
        /// calling this on a record of another kind still returns a Duty50 object holding that
        /// record's value.
        /// </summary>
        public static DriverDuty50AdditionalRate ConvertToDriverDuty50Object(this DriverAdditionalRateEntity driverAdditionalRateEntity)
        {
            // Each entity-to-object converter in this class sets IsNotifying to false on the new
            // object in the same way.
            return new DriverDuty50AdditionalRate
            {
                IsNotifying = false,
                DriverAdditionalRateId = driverAdditionalRateEntity.DriverAdditionalRateEntityId,
                Value = driverAdditionalRateEntity.Value,
                Option = driverAdditionalRateEntity.Option
            };
        }

        /// <summary>
        /// Copies id, Value, Option and Type one to one, and the snapshot id reuses the rate's id.
        /// DriverContractEntityId is not copied, so a snapshot does not record which contract the
        /// rate belonged to.
        /// </summary>
        public static DriverAdditionalRateSnapshotEntity ConvertToSnapshotEntity(this DriverAdditionalRateEntity driverAdditionalRate)
        {
            return new DriverAdditionalRateSnapshotEntity
            {
                DriverAdditionalRateSnapshotEntityId = driverAdditionalRate.DriverAdditionalRateEntityId,
                Value = driverAdditionalRate.Value,
                Option = driverAdditionalRate.Option,
                Type = driverAdditionalRate.Type
            };
        }

        /// <summary>
        /// Inverse of ConvertToSnapshotEntity. The rebuilt entity gets the snapshot's id and Type,
        /// but its DriverContractEntityId is not set here, so a caller that needs the contract link
        /// must assign it afterwards.
        /// </summary>
        public static DriverAdditionalRateEntity ConvertToEntity(this DriverAdditionalRateSnapshotEntity driverAdditionalRate)
        {
            return new DriverAdditionalRateEntity
            {
                DriverAdditionalRateEntityId = driverAdditionalRate.DriverAdditionalRateSnapshotEntityId,
                Value = driverAdditionalRate.Value,
                Option = driverAdditionalRate.Option,
                Type = driverAdditionalRate.Type
            };
        }

        /// <summary>
        /// Type is always Duty50 here, chosen by the object's class rather than by any stored
        /// field. The contract id is passed in because the typed object has no contract id. For
        /// example, a Duty50 object with id 7, called with contractId 12, gives an entity with id
        /// 7, contract 12 and type Duty50.
        /// </summary>
        public static DriverAdditionalRateEntity ConvertToEntity(this DriverDuty50AdditionalRate driverAdditionalRate, long contractId)
        {
            return new DriverAdditionalRateEntity
            {
                DriverAdditionalRateEntityId = driverAdditionalRate.DriverAdditionalRateId,
                DriverContractEntityId = contractId,
                Value = driverAdditionalRate.Value,
                Option = driverAdditionalRate.Option,
                Type = DriverAdditionalRateEntity.RatesTypes.Duty50
            };
        }

        #endregion

        #region duty100

        /// <summary>
        /// Same mapping as the Duty50 reader. The entity's Type is not checked, so the caller must
        /// pass a record whose kind is Duty100.
        /// </summary>
        public static DriverDuty100AdditionalRate ConvertToDriverDuty100Object(this DriverAdditionalRateEntity driverAdditionalRateEntity)
        {
            return new DriverDuty100AdditionalRate
            {
                IsNotifying = false,
                DriverAdditionalRateId = driverAdditionalRateEntity.DriverAdditionalRateEntityId,
                Value = driverAdditionalRateEntity.Value,
                Option = driverAdditionalRateEntity.Option
            };
        }

        /// <summary>
        /// Same as the Duty50 writer, except that the stored Type is fixed to Duty100.
        /// </summary>
        public static DriverAdditionalRateEntity ConvertToEntity(this DriverDuty100AdditionalRate driverAdditionalRate, long contractId)
        {
            return new DriverAdditionalRateEntity
            {
                DriverAdditionalRateEntityId = driverAdditionalRate.DriverAdditionalRateId,
                DriverContractEntityId = contractId,
                Value = driverAdditionalRate.Value,
                Option = driverAdditionalRate.Option,
                Type = DriverAdditionalRateEntity.RatesTypes.Duty100
            };
        }
        #endregion

        #region nightHours

        /// <summary>
        /// Reads id, Value and Option into a night-hours object without checking the entity's Type.
        /// </summary>
        public static DriverNightHoursAdditionalRate ConvertToDriverNightHoursObject(this DriverAdditionalRateEntity driverAdditionalRateEntity)
        {
            return new DriverNightHoursAdditionalRate
            {
                IsNotifying = false,
                DriverAdditionalRateId = driverAdditionalRateEntity.DriverAdditionalRateEntityId,
                Value = driverAdditionalRateEntity.Value,
                Option = driverAdditionalRateEntity.Option
            };
        }

        /// <summary>
        /// Writes the night-hours object back with Type fixed to NightHours and the caller's
        /// contract id.
        /// </summary>
        public static DriverAdditionalRateEntity ConvertToEntity(this DriverNightHoursAdditionalRate driverAdditionalRate, long contractId)
        {
            return new DriverAdditionalRateEntity
            {
                DriverAdditionalRateEntityId = driverAdditionalRate.DriverAdditionalRateId,
                DriverContractEntityId = contractId,
                Value = driverAdditionalRate.Value,
                Option = driverAdditionalRate.Option,
                Type = DriverAdditionalRateEntity.RatesTypes.NightHours
            };
        }
        #endregion

        #region bonus

        /// <summary>
        /// Reads id, Value and Option into a bonus object without checking the entity's Type.
        /// </summary>
        public static DriverBonusAdditionalRate ConvertToDriverBonusObject(this DriverAdditionalRateEntity driverAdditionalRateEntity)
        {
            return new DriverBonusAdditionalRate
            {
                IsNotifying = false,
                DriverAdditionalRateId = driverAdditionalRateEntity.DriverAdditionalRateEntityId,
                Value = driverAdditionalRateEntity.Value,
                Option = driverAdditionalRateEntity.Option
            };
        }

        /// <summary>
        /// Writes the bonus object back with Type fixed to Bonus and the caller's contract id.
        /// </summary>
        public static DriverAdditionalRateEntity ConvertToEntity(this DriverBonusAdditionalRate driverAdditionalRate, long contractId)
        {
            return new DriverAdditionalRateEntity
            {
                DriverAdditionalRateEntityId = driverAdditionalRate.DriverAdditionalRateId,
                DriverContractEntityId = contractId,
                Value = driverAdditionalRate.Value,
                Option = driverAdditionalRate.Option,
                Type = DriverAdditionalRateEntity.RatesTypes.Bonus
            };
        }
        #endregion

        #region TasksOvertime

        /// <summary>
        /// Reads id, Value and Option into a tasks-overtime object without checking the entity's
        /// Type.
        /// </summary>
        public static DriverTasksOvertimeAdditionalRate ConvertToDriverTasksOvertimeObject(this DriverAdditionalRateEntity driverAdditionalRateEntity)
        {
            return new DriverTasksOvertimeAdditionalRate
            {
                IsNotifying = false,
                DriverAdditionalRateId = driverAdditionalRateEntity.DriverAdditionalRateEntityId,
                Value = driverAdditionalRateEntity.Value,
                Option = driverAdditionalRateEntity.Option
            };
        }

        /// <summary>
        /// Writes the tasks-overtime object back with Type fixed to TasksOvertime and the caller's
        /// contract id.
        /// </summary>
        public static DriverAdditionalRateEntity ConvertToEntity(this DriverTasksOvertimeAdditionalRate driverAdditionalRate, long contractId)
        {
            return new DriverAdditionalRateEntity
            {
                DriverAdditionalRateEntityId = driverAdditionalRate.DriverAdditionalRateId,
                DriverContractEntityId = contractId,
                Value = driverAdditionalRate.Value,
                Option = driverAdditionalRate.Option,
                Type = DriverAdditionalRateEntity.RatesTypes.TasksOvertime
            };
        }
        #endregion

        #region DrivingHours

        /// <summary>
        /// Reads id, Value and Option into a driving-hours object without checking the entity's
        /// Type.
        /// </summary>
        public static DriverDrivingHoursAdditionalRate ConvertToDriverDrivingHoursObject(this DriverAdditionalRateEntity driverAdditionalRateEntity)
        {
            return new DriverDrivingHoursAdditionalRate
            {
                IsNotifying = false,
                DriverAdditionalRateId = driverAdditionalRateEntity.DriverAdditionalRateEntityId,
                Value = driverAdditionalRateEntity.Value,
                Option = driverAdditionalRateEntity.Option
            };
        }

        /// <summary>
        /// Writes the driving-hours object back with Type fixed to DrivingHours and the caller's
        /// contract id.
        /// </summary>
        public static DriverAdditionalRateEntity ConvertToEntity(this DriverDrivingHoursAdditionalRate driverAdditionalRate, long contractId)
        {
            return new DriverAdditionalRateEntity
            {
                DriverAdditionalRateEntityId = driverAdditionalRate.DriverAdditionalRateId,
                DriverContractEntityId = contractId,
                Value = driverAdditionalRate.Value,
                Option = driverAdditionalRate.Option,
                Type = DriverAdditionalRateEntity.RatesTypes.DrivingHours
            };
        }
        #endregion

        #region EuWorkHours

        /// <summary>
        /// Unlike the other readers, this one returns a DriverEuWorkAdditionalData. It follows the
        /// same field mapping and also skips any Type check.
        /// </summary>
        public static DriverEuWorkAdditionalData ConvertToDriverEUWorkObject(this DriverAdditionalRateEntity driverAdditionalRateEntity)
        {
            return new DriverEuWorkAdditionalData
            {
                IsNotifying = false,
                DriverAdditionalRateId = driverAdditionalRateEntity.DriverAdditionalRateEntityId,
                Value = driverAdditionalRateEntity.Value,
                Option = driverAdditionalRateEntity.Option
            };
        }
        #endregion

        #region Reward

        /// <summary>
        /// Reads id, Value and Option into a reward object without checking the entity's Type.
        /// </summary>
        public static DriverRewardAdditionalRate ConvertToDriverRewardObject(this DriverAdditionalRateEntity driverAdditionalRateEntity)
        {
            return new DriverRewardAdditionalRate
            {
                IsNotifying = false,
                DriverAdditionalRateId = driverAdditionalRateEntity.DriverAdditionalRateEntityId,
                Value = driverAdditionalRateEntity.Value,
                Option = driverAdditionalRateEntity.Option
            };
        }

        /// <summary>
        /// Writer for the EU work object. It sits in the Reward region but stores Type EuWorkHours,
        /// which matches the reader above.
        /// </summary>
        public static DriverAdditionalRateEntity ConvertToEntity(this DriverEuWorkAdditionalData driverAdditionalRate, long contractId)
        {
            return new DriverAdditionalRateEntity
            {
                DriverAdditionalRateEntityId = driverAdditionalRate.DriverAdditionalRateId,
                DriverContractEntityId = contractId,
                Value = driverAdditionalRate.Value,
                Option = driverAdditionalRate.Option,
                Type = DriverAdditionalRateEntity.RatesTypes.EuWorkHours
            };
        }

        /// <summary>
        /// Writes the reward object back with Type fixed to Reward and the caller's contract id.
        /// </summary>
        public static DriverAdditionalRateEntity ConvertToEntity(this DriverRewardAdditionalRate driverAdditionalRate, long contractId)
        {
            return new DriverAdditionalRateEntity
            {
                DriverAdditionalRateEntityId = driverAdditionalRate.DriverAdditionalRateId,
                DriverContractEntityId = contractId,
                Value = driverAdditionalRate.Value,
                Option = driverAdditionalRate.Option,
                Type = DriverAdditionalRateEntity.RatesTypes.Reward
            };
        }
        #endregion
    }
}
