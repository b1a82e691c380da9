namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 6.3.6.1 i 6.3.6.2.
    /// </summary>
    public class NoWeekRestRecompenseViolationCompanyCharge : WeekRestTimeViolationCompanyCharge
    {
    }
}
