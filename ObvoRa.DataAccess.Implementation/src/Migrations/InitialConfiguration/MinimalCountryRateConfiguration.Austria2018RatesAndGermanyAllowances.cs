/*
 * Builds seed data for minimal country rate configurations as in-memory entity lists. Three
 * Austrian tables hold hourly euro rates that share one DateFrom; each covers one
 * DriverQualification and has DriverWorkYears tiers of 0, 5, 10, 15 and 20. Two German tables hold
 * monthly euro allowance and accommodation rows that step up with DateFrom. The methods are
 * private static parts of the partial MinimalCountryRateConfiguration class and share no state.
 * The Austrian rows carry no parent id, while the German builders stamp every row with the
 * countryRateConfigurationEntityId passed in, so the caller must already hold that id.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Returns five hourly euro rows for DriverQualification.Professional, one per
        /// DriverWorkYears tier. RateValue rises with the tier, from 9.42 at 0 years to 10.32 at
        /// 20, so the step from 15 to 20 years adds 0.20. The rows set no
        /// MinimalCountryRateConfigurationEntityId, unlike the German builders in this class.
        /// </summary>
        private static List<MinimalCountryRateConfigurationValuesEntity>
            GetAustriaRatesForJanuary2018AndProfessionalDriverVehiclesAbove3Comma5Abov3Axis()
        {
            // One local DateTime is reused by every row, so all tiers get an identical DateFrom.
            // DateTime is a value type, so each entity holds its own copy, and this constructor
            // yields Kind Unspecified.
            var dateFrom = new DateTime(2018, 1, 1);

            return new List<MinimalCountryRateConfigurationValuesEntity>
            {
                new MinimalCountryRateConfigurationValuesEntity
                {
                    // Decimal literals keep the rates exact with no binary rounding. The currency
                    // and qualification enums are cast to int because those properties hold
                    // numeric ids, whereas RateType takes the enum value itself.
                    RateValue = 9.42m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.Professional,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.60m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.Professional,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.87m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.Professional,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.12m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.Professional,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.32m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.Professional,
                    DriverWorkYears = 20
                }
            };
        }

        /// <summary>
        /// Same shape as the Professional table but for ProfessionalVehicleCombination. Each tier
        /// sits above its Professional counterpart, for example 9.65 against 9.42 at 0 years and
        /// 10.57 against 10.32 at 20.
        /// </summary>
        private static List<MinimalCountryRateConfigurationValuesEntity>
            GetAustriaRatesForJanuary2018AndProfessionalDriverVehicleCombination()
        {
            var dateFrom = new DateTime(2018, 1, 1);

            return new List<MinimalCountryRateConfigurationValuesEntity>{new MinimalCountryRateConfigurationValuesEntity
                {
                    // These values repeat the tank table shifted by one tier: 9.87 at 5 years here
                    // equals the tank rate at 0 years, and 10.57 at 20 years equals the tank rate
                    // at 15. Each literal is independent, so editing one table leaves the others
                    // unchanged.
                    RateValue = 9.65m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.ProfessionalVehicleCombination,
                    DriverWorkYears = 0
                }, 
                new MinimalCountryRateConfigurationValuesEntity{
                RateValue = 9.87m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.ProfessionalVehicleCombination,
                    DriverWorkYears = 5
                }, 
                new MinimalCountryRateConfigurationValuesEntity{
                    RateValue = 10.10m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.ProfessionalVehicleCombination,
                    DriverWorkYears = 10
                }, 
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.34m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.ProfessionalVehicleCombination,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.57m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.ProfessionalVehicleCombination,
                    DriverWorkYears = 20
                }
            };
        }

        /// <summary>
        /// TankDriving table, the highest of the three Austrian tables at every tier, running from
        /// 9.87 at 0 years to 10.78 at 20. At 10 years, for example, it gives 10.34 against 10.10
        /// for vehicle combination and 9.87 for Professional.
        /// </summary>
        private static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2018AndTankDriver()
        {
            var dateFrom = new DateTime(2018, 1, 1);

            // Like the other builders, this method creates a new list and new entities on each
            // call, so a caller that adds, removes or edits rows does not affect what a later call
            // returns.
            return new List<MinimalCountryRateConfigurationValuesEntity>{new MinimalCountryRateConfigurationValuesEntity
                {
                    // DriverWorkYears is a plain count on each row; the five rows define only the
                    // tiers 0, 5, 10, 15 and 20, with nothing in this method for counts between
                    // them.
                    RateValue = 9.87m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.TankDriving,
                    DriverWorkYears = 0
                }, 
                new MinimalCountryRateConfigurationValuesEntity{
                    RateValue = 10.10m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.TankDriving,
                    DriverWorkYears = 5
                }, 
                new MinimalCountryRateConfigurationValuesEntity{
                    RateValue = 10.34m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.TankDriving,
                    DriverWorkYears = 10
                }, 
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.57m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.TankDriving,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.78m,
                    DateFrom = dateFrom,
                    RateCurrencyId = (int) CurrencyType.Eur,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = (int) DriverQualification.TankDriving,
                    DriverWorkYears = 20
                }
            };
        }

        /// <summary>
        /// Builds the German monthly allowance history for one parent configuration, and the id
        /// argument is copied into all five rows. Values rise with DateFrom: 229 on the undated
        /// row, then 236, 241, 246 and 251 in successive yearly rows, a rise of 7 and then 5 each
        /// year.
        /// </summary>
        private static List<MinimalCountryRateConfigurationAllowanceEntity>
            GetGermanyAllowanceConfiguration(long countryRateConfigurationEntityId)
        {
            return new List<MinimalCountryRateConfigurationAllowanceEntity>
            {
                new MinimalCountryRateConfigurationAllowanceEntity
                {
                    // This first row sets no DateFrom, so it keeps whatever default the entity
                    // gives that property. It is the only allowance row without an explicit start,
                    // and the four dated rows follow in ascending order.
                    AllowanceCurrencyId = (int) CurrencyType.Eur,
                    AllowanceType = MinimalCountryAllowanceType.Month,
                    MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
                    AllowanceValue = 229M
                },
                new MinimalCountryRateConfigurationAllowanceEntity
                {
                    AllowanceCurrencyId = (int) CurrencyType.Eur,
                    AllowanceType = MinimalCountryAllowanceType.Month,
                    DateFrom = new DateTime(2016, 1, 1),
                    MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
                    AllowanceValue = 236M
                },
                new MinimalCountryRateConfigurationAllowanceEntity
                {
                    AllowanceCurrencyId = (int) CurrencyType.Eur,
                    AllowanceType = MinimalCountryAllowanceType.Month,
                    DateFrom = new DateTime(2017, 1, 1),
                    MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
                    AllowanceValue = 241M
                },
                new MinimalCountryRateConfigurationAllowanceEntity
                {
                    AllowanceCurrencyId = (int) CurrencyType.Eur,
                    AllowanceType = MinimalCountryAllowanceType.Month,
                    DateFrom = new DateTime(2018, 1, 1),
                    MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
                    AllowanceValue = 246M
                },
                new MinimalCountryRateConfigurationAllowanceEntity
                {
                    AllowanceCurrencyId = (int) CurrencyType.Eur,
                    AllowanceType = MinimalCountryAllowanceType.Month,
                    DateFrom = new DateTime(2019, 1, 1),
                    MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
                    AllowanceValue = 251M
                }
            };
        }

        /// <summary>
        /// Accommodation counterpart of the allowance builder. It returns three monthly euro rows
        /// tied to the given parent id: an undated 223, then 226 and 231 under the two later
        /// DateFrom values.
        /// </summary>
        private static List<MinimalCountryRateConfigurationAccomodationEntity> GetGermanyAccommodationConfiguration(
            long countryRateConfigurationEntityId)
        {
            return new List<MinimalCountryRateConfigurationAccomodationEntity>
            {
                new MinimalCountryRateConfigurationAccomodationEntity
                {
                    // As with allowances, this opening row leaves DateFrom at the entity's
                    // default, while the following rows set theirs explicitly. Every row uses
                    // AccomodationType.Month and euros, so the values are comparable month to
                    // month.
                    AccomodationCurrencyId = (int) CurrencyType.Eur,
                    AccomodationType = MinimalCountryAccomodationType.Month,
                    MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
                    AccomodationValue = 223M
                },
                new MinimalCountryRateConfigurationAccomodationEntity
                {
                    AccomodationCurrencyId = (int) CurrencyType.Eur,
                    DateFrom = new DateTime(2018, 1, 1),
                    AccomodationType = MinimalCountryAccomodationType.Month,
                    MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
                    AccomodationValue = 226M
                },
                new MinimalCountryRateConfigurationAccomodationEntity
                {
                    AccomodationCurrencyId = (int) CurrencyType.Eur,
                    DateFrom = new DateTime(2019, 1, 1),
                    AccomodationType = MinimalCountryAccomodationType.Month,
                    MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
                    AccomodationValue = 231M
                }
            };
        }
    }
}
