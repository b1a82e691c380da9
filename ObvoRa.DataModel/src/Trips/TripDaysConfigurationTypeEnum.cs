namespace ObvoRa.DataModel.Trips
{
    /// <summary>
    /// Codes of the trip day settings (TripDaysTypeConfigurationBase): 1-30 are the day of the
    /// month, then the last day, the trip end, the calculation date and the current date.
    /// </summary>
    public enum TripDaysConfigurationTypeEnum
    {
        FirstDayInProbableMonth = 1,
        SecondDayInProbableMonth,
        ThirdDayInProbableMonth,
        FourthDayInProbableMonth,
        FifthDayInProbableMonth,
        SixthDayInProbableMonth,
        SeventhDayInProbableMonth,
        EigthDayInProbableMonth,
        NinthDayInProbableMonth,
        TenthDayInProbableMonth,
        EleventhDayInProbableMonth,
        TwelvethDayInProbableMonth,
        ThirteenthDayInProbableMonth,
        FourteenthDayInProbableMonth,
        FifteenthDayInProbableMonth,
        SixteenthDayInProbableMonth,
        SeventeenthDayInProbableMonth,
        EighteenthDayInProbableMonth,
        NineteenthDayInProbableMonth,
        TwentiethDayInProbableMonth,
        TwentyFirstDayInProbableMonth,
        TwentySecondDayInProbableMonth,
        TwentyThirdDayInProbableMonth,
        TwentyFourthDayInProbableMonth,
        TwentyFifthDayInProbableMonth,
        TwentySixthDayInProbableMonth,
        TwentySeventhDayInProbableMonth,
        TwentyEigthDayInProbableMonth,
        TwentyNinthDayInProbableMonth,
        ThirtiethDayInProbableMonth,
        LastDayOfProbableMonth,
        OnTripEnd,
        AfterCalculationDate,
        DynamicDate
    }
}
