namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class DailyRestToShortViolation : DailyRestViolation
    {
        public bool IsReducedRest { get; set; }
        public bool IsPartialRest { get; set; }
        public bool IsCrewWork { get; set; }
    }
}
