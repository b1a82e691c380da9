namespace ObvoRa.DataModel.Containers.DriverViolation
{
    /// <summary>
    ///     Brak zrekompensowania weekendowego odpoczynku do konca trzeciego tygodnia
    /// </summary>
    public class NoWeekRestRecompenseViolation : WeekRestTimeViolation
    {
    }
}
