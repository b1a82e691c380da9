/*
 * Tells whether a day falls in the Covid-19 extension period, optionally extended to whole weeks.
 */
using System;

namespace ObvoRa.DataModel.ViolationAlgorithm
{
    public interface ICovid19TimeExtensionModel
    {
        bool IsDayInConvid19ExtensionPeriod(DateTime dayDate, bool extendPeriodToWeeks);
    }
}
