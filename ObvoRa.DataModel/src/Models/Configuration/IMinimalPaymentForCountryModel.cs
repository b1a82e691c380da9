/*
 * Checks for each country whether minimal amount calculation is enabled and from which date; the
 * date is nullable.
 */
using System;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Models.Configuration {
    public interface IMinimalPaymentForCountryModel {
        void RefreshModel();

        bool IsMinimalAmountCalculationEnabledForCountry(Country country);
        DateTime? GetMinimalAmountCalculationStartDateForCountry(Country country);
    }
}
