/*
 * Converts foreign work declarations between model and entity. Writing stores the driver only as
 * its id, so the model's Driver and its DriverId must both be set. Reading copies the dates, code,
 * type and confirmation flag, and attaches a converted driver only when the entity's driver is
 * loaded.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverForeignWorkDeclarationExtension
    {
        #region IDriverForeignWorkDeclaration extensions

        public static ForeignWorkDeclarationEntity ConvertToEntity(this DriverForeignWorkDeclaration model)
        {
            var entity = new ForeignWorkDeclarationEntity
            {
                DriverEntityId = model.Driver.DriverId.Value,
                DateFrom = model.DateFrom,
                DateTo = model.DateTo,
                DeclarationCode = model.DeclarationCode,
                DeclarationType = model.DeclarationType,
                ConfirmationReceived = model.ConfirmationReceived
            };

            return entity;
        }

        public static DriverForeignWorkDeclaration ConvertToBusinessObject(this ForeignWorkDeclarationEntity entity)
        {
            var declaration = new DriverForeignWorkDeclaration
            {
                DateFrom = entity.DateFrom,
                DateTo = entity.DateTo,
                DeclarationCode = entity.DeclarationCode,
                DeclarationType = entity.DeclarationType,
                ConfirmationReceived = entity.ConfirmationReceived
            };

            // Without a loaded driver entity the declaration is still returned, with Driver left
            // unassigned instead of failing.
            if (entity.DriverEntity != null)
            {
                declaration.Driver = entity.DriverEntity.ConvertToBusinessObject();
            }

            return declaration;
        }

        #endregion
    }
}
