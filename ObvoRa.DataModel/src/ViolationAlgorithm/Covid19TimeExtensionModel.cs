/*
 * Reports whether a day falls inside a fixed inclusive extension window, but only while a
 * configuration flag is on; that flag is read again on every call. With extendPeriodToWeeks the
 * window opens at an earlier fixed start, and both variants share the same end.
 */
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Factories;
using System;

namespace ObvoRa.DataModel.ViolationAlgorithm
{
    public class Covid19TimeExtensionModel : ICovid19TimeExtensionModel
    {
        private readonly IModelCreator _modelCreator;
        private readonly DateTime _starTime = new DateTime(2020, 3, 18);
        private readonly DateTime _endTime = new DateTime(2020, 5, 31);
        private readonly DateTime _weekFirstDayStartTime = new DateTime(2020, 3, 16);

        public Covid19TimeExtensionModel(IModelCreator modelCreator)
        {
            _modelCreator = modelCreator;
        }

        public bool IsDayInConvid19ExtensionPeriod(DateTime dayDate, bool extendPeriodToWeeks)
        {
            if (!_modelCreator.Create<Covid19TimeExtensionConfiguration, ConfigurationName>().Value)
                return false;
            if (extendPeriodToWeeks)
                return dayDate >= _weekFirstDayStartTime && dayDate <= _endTime;
            // The bounds are midnight values, so a dayDate carrying a time of day on the end date
            // lies outside the window.
            return dayDate >= _starTime && dayDate <= _endTime;
        }
    }
}
