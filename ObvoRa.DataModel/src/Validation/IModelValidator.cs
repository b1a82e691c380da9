/*
 * Validates a model and returns a result; contravariant in the model type.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Validation
{
    public interface IModelValidator<in TModel>
    {
        ModelValidationResult ValidateModel(TModel modelToValidate);
    }
}
