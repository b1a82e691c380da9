/*
 * TMS stop kind: loading, unloading or Both; Loading is the default.
 */
namespace ObvoRa.DataModel.Containers.Tms
{
    public enum TmsType
    {
        Loading,
        Unloading,
        Both,
    }
}
