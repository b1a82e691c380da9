/*
 * Maps a driver contract type to its localized name from Resources and back again. Convert picks
 * the resource text for one of seven contract types, and ConvertBack compares edited text against
 * the same seven resources. A type without a resource, such as NotSet, shows as empty text, and
 * text that matches no resource comes back as NotSet, so only these seven names survive a round
 * trip. The culture argument is not used in either direction.
 */
namespace ObvoRa.DataModel.ValueConverters
{
    using System;
    using System.Globalization;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.Localization.Properties;

    /// <summary>
    /// Converter typów kontraktu
    /// </summary>
    public class ContractTypeToStringConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="value">Wartość wejściowa.</param>
        /// <param name="targetType">Typ docelowy Binding.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null shows as empty text instead of reaching the cast below.
            if (value == null)
            {
                return string.Empty;
            }

            // A non-null value must be a DriverContractEntity.ContractType, or this cast fails.
            var contractType = (DriverContractEntity.ContractType)value;

            if (contractType == DriverContractEntity.ContractType.Basic)
            {
                return Resources.ContractTypeBasic;
            }

            if (contractType == DriverContractEntity.ContractType.CivilLawAgreement)
            {
                return Resources.ContractTypeCivilLawAgreement;
            }

            if (contractType == DriverContractEntity.ContractType.Equivalent)
            {
                return Resources.ContractTypeEquivalent;
            }

            if (contractType == DriverContractEntity.ContractType.Intermittent)
            {
                return Resources.ContractTypeIntermittent;
            }

            if (contractType == DriverContractEntity.ContractType.Mix)
            {
                return Resources.ContractTypeMix;
            }

            if (contractType == DriverContractEntity.ContractType.Task)
            {
                return Resources.ContractTypeTask;
            }

            if (contractType == DriverContractEntity.ContractType.SelfEmployment)
            {
                return Resources.ContractTypeSelfEmployment;
            }

            // Any contract type without a resource text, NotSet included, shows as empty text.
            return string.Empty;
        }

        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="value">Wartość wejściowa.</param>
        /// <param name="targetType">Typ docelowy Binding.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string input, including null, maps to NotSet.
            var typeString = value as string;
            if (typeString == null)
            {
                return DriverContractEntity.ContractType.NotSet;
            }

            // Each comparison is exact and case-sensitive, so text with extra spaces or a
            // different case matches nothing. If two resources held the same text, the earlier
            // check would win.
            if (typeString == Resources.ContractTypeBasic)
            {
                return DriverContractEntity.ContractType.Basic;
            }

            if (typeString == Resources.ContractTypeCivilLawAgreement)
            {
                return DriverContractEntity.ContractType.CivilLawAgreement;
            }

            if (typeString == Resources.ContractTypeEquivalent)
            {
                return DriverContractEntity.ContractType.Equivalent;
            }

            if (typeString == Resources.ContractTypeIntermittent)
            {
                return DriverContractEntity.ContractType.Intermittent;
            }

            if (typeString == Resources.ContractTypeMix)
            {
                return DriverContractEntity.ContractType.Mix;
            }

            if (typeString == Resources.ContractTypeTask)
            {
                return DriverContractEntity.ContractType.Task;
            }

            if (typeString == Resources.ContractTypeSelfEmployment)
            {
                return DriverContractEntity.ContractType.SelfEmployment;
            }

            // Text that matches no resource maps to NotSet rather than throwing.
            return DriverContractEntity.ContractType.NotSet;
        }
    }
}
