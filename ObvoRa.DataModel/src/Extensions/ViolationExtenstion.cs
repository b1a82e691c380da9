/*
 * Converts driver violations between model and entity, storing the polymorphic IDriverViolation as
 * JSON in Content with TypeNameHandling.All so it reads back as its concrete type. The model type
 * is written fully qualified because its class shares the DriverViolation name with its namespace.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.Extensions
{
    public static class ViolationExtenstion
    {
        public static Containers.DriverViolation.DriverViolation ConvertToModel(this ViolationEntity entity)
        {
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };
            // The `as` cast leaves Violation null, without an exception, when the JSON's type does
            // not implement IDriverViolation.
            var violation = JsonConvert.DeserializeObject(entity.Content,
                settings) as IDriverViolation;

            // Charges are read back as stored, which for rows written by ConvertToEntity are the
            // sums including the ignored amounts; IgnoreViolationCharge is restored as a flag.
            return new Containers.DriverViolation.DriverViolation
            {
                Id = entity.ViolationEntityId,
                DriverId = entity.DriverEntityId,
                Type = (ViolationTypes)entity.Type,
                ChargeSymbol = entity.ChargeSymbol, 
                CompanyCharge = entity.CompanyCharge, 
                DriverCharge = entity.DriverCharge,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                Weight = entity.Weight,
                Violation = violation,
                IgnoreViolationCharge = entity.IgnoreViolationCharge
            };
        }

        public static List<Containers.DriverViolation.DriverViolation> ConvertToModel(this IEnumerable<ViolationEntity> entity)
        {
            return entity.Select(item => item.ConvertToModel()).ToList();
        }

        public static ViolationEntity ConvertToEntity(this Containers.DriverViolation.DriverViolation model)
        {
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };

            // The driver key comes from model.Driver, not model.DriverId, so Driver must be set.
            // Ignored charges are folded into the stored totals: CompanyCharge 50 with
            // IgnoredCompanyCharge 20 stores 70.
            return new ViolationEntity
            {
                ViolationEntityId = model.Id,
                DriverEntityId = model.Driver.DriverId.Value,
                Type = (int)model.Type,
                ChargeSymbol = model.ChargeSymbol, 
                CompanyCharge = model.CompanyCharge + model.IgnoredCompanyCharge, 
                DriverCharge = model.DriverCharge + model.IgnoredDriverCharge,
                StartTime = model.StartTime,
                EndTime = model.EndTime,
                Weight = model.Weight,
                IgnoreViolationCharge = model.IgnoreViolationCharge,
                Content = JsonConvert.SerializeObject(model.Violation, Formatting.None, settings)
            };
        }

        public static List<ViolationEntity> ConvertToEntity(this IEnumerable<Containers.DriverViolation.DriverViolation> model)
        {
            return model.Select(item => item.ConvertToEntity()).ToList();
        }
    }
}
