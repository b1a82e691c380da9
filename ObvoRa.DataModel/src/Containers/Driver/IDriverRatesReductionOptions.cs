/*
 * Three independent switches choosing which kinds of leave reduce a driver's rates.
 */
namespace ObvoRa.DataModel.Containers.Driver
{
    public interface IDriverRatesReductionOptions
    {
        bool ReduceRatesForSickLeave { get; set; }
        bool ReduceRatesForLeave { get; set; }
        bool ReduceRatesForNotPaidLeave { get; set; }
    }
}
