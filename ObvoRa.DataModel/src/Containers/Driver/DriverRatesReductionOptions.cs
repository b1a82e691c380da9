namespace ObvoRa.DataModel.Containers.Driver
{
    /// <summary>
    /// Three flags that choose whether rates are reduced for sick leave, paid leave and unpaid
    /// leave.
    /// </summary>
    public class DriverRatesReductionOptions : IDriverRatesReductionOptions
    {
        public bool ReduceRatesForSickLeave { get; set; }

        public bool ReduceRatesForLeave { get; set; }

        public bool ReduceRatesForNotPaidLeave { get; set; }
    }
}
