/*
 * Models that can reload themselves; IRefreshableWithId also exposes the model's integer id.
 */
namespace ObvoRa.DataModel.Interfaces
{
    public interface IRefreshable
    {
        void RefreshModel();
    }

    public interface IRefreshableWithId : IRefreshable
    {
        int GetModelId();
    }
}
