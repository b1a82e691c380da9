/*
 * Tracks the problems found on one imported tachograph chart day as bindable flags plus a
 * free-text note. ViolationExists is computed from all of them, and every setter re-announces it,
 * so a view bound to it updates whenever any flag or the note changes. Equals compares two
 * instances field by field. SetState copies another instance's values into this one through the
 * setters, so bindings see each change. Clone makes a separate copy without raising any
 * notification.
 */
using Caliburn.Micro;
using System;

namespace ObvoRa.DataModel.TachographChartImport
{
    public class TachographChartViolations : PropertyChangedBase
    {
        private bool _violationExists;
        private bool _switchViolation;
        private bool _multipleChartsUsed;
        private bool _dayExceededViolation;
        private bool _notSupportedChart;
        private bool _dirtyChart;
        private bool _activitesPeriodViolation;
        private bool _nameOrSurnameViolation;
        private bool _registrationNumberViolation;
        private bool _startPlaceViolation;
        private bool _endPlaceViolation;
        private bool _startDateViolation;
        private bool _endDateViolation;
        private bool _odometerStartViolation;
        private bool _odometerEndViolation;
        private bool _timeMismatchViolation;
        private string _note;
        private bool _missingActivitiesViolation;
        private bool _beginCountryViolation;
        private bool _endCountryViolation;

        /// <summary>
        /// This value is not cached but computed on each read. It is true when any of the 18 flags
        /// is set or when Note holds at least one character. With every flag false, a Note of " "
        /// still counts, because only null and empty are excluded, while a Note of "" does not.
        /// </summary>
        public bool ViolationExists => SwitchViolation || MultipleChartsUsed || DayExceededViolation
                                           || NotSupportedChart || DirtyChart
                                           || ActivitiesPeriodViolation
                                           || NameOrSurnameViolation
                                           || RegistrationNumberViolation
                                           || StartPlaceViolation
                                           || EndPlaceViolation
                                           || StartDateViolation
                                           || EndDateViolation
                                           || OdometerStartViolation
                                           || OdometerEndViolation
                                           || TimeMismatchViolation
                                           || BeginCountryViolation
                                           || EndCountryViolation
                                           || MissingActivitiesViolation
                                           || !string.IsNullOrEmpty(Note);

        /// <summary>
        /// Like every setter below, it assigns without comparing to the old value and then raises
        /// change notifications for itself and for ViolationExists. A new flag is only counted,
        /// compared and copied if it also appears in ViolationExists, Equals and SetState.
        /// </summary>
        public bool SwitchViolation
        {
            get => _switchViolation;
            set
            {
                _switchViolation = value;
                NotifyOfPropertyChange(() => SwitchViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool MultipleChartsUsed
        {
            get => _multipleChartsUsed;
            set
            {
                _multipleChartsUsed = value;
                NotifyOfPropertyChange(() => MultipleChartsUsed);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool DayExceededViolation
        {
            get => _dayExceededViolation;
            set
            {
                _dayExceededViolation = value;
                NotifyOfPropertyChange(() => DayExceededViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool NotSupportedChart
        {
            get => _notSupportedChart;
            set
            {
                _notSupportedChart = value;
                NotifyOfPropertyChange(() => NotSupportedChart);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool DirtyChart
        {
            get => _dirtyChart;
            set
            {
                _dirtyChart = value;
                NotifyOfPropertyChange(() => DirtyChart);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool ActivitiesPeriodViolation
        {
            get => _activitesPeriodViolation;
            set
            {
                _activitesPeriodViolation = value;
                NotifyOfPropertyChange(() => ActivitiesPeriodViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        /// <summary>
        /// This flag is declared here, next to ActivitiesPeriodViolation, but ViolationExists,
        /// Equals and SetState handle it after the country flags. That order changes no result; it
        /// only changes when its notifications fire during SetState.
        /// </summary>
        public bool MissingActivitiesViolation
        {
            get => _missingActivitiesViolation;
            set
            {
                _missingActivitiesViolation = value;
                NotifyOfPropertyChange(() => MissingActivitiesViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool NameOrSurnameViolation
        {
            get => _nameOrSurnameViolation;
            set
            {
                _nameOrSurnameViolation = value;
                NotifyOfPropertyChange(() => NameOrSurnameViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool RegistrationNumberViolation
        {
            get => _registrationNumberViolation;
            set
            {
                _registrationNumberViolation = value;
                NotifyOfPropertyChange(() => RegistrationNumberViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool StartPlaceViolation
        {
            get => _startPlaceViolation;
            set
            {
                _startPlaceViolation = value;
                NotifyOfPropertyChange(() => StartPlaceViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool EndPlaceViolation
        {
            get => _endPlaceViolation;
            set
            {
                _endPlaceViolation = value;
                NotifyOfPropertyChange(() => EndPlaceViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool StartDateViolation
        {
            get => _startDateViolation;
            set
            {
                _startDateViolation = value;
                NotifyOfPropertyChange(() => StartDateViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool EndDateViolation
        {
            get => _endDateViolation;
            set
            {
                _endDateViolation = value;
                NotifyOfPropertyChange(() => EndDateViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool OdometerStartViolation
        {
            get => _odometerStartViolation;
            set
            {
                _odometerStartViolation = value;
                NotifyOfPropertyChange(() => OdometerStartViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool OdometerEndViolation
        {
            get => _odometerEndViolation;
            set
            {
                _odometerEndViolation = value;
                NotifyOfPropertyChange(() => OdometerEndViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool TimeMismatchViolation
        {
            get => _timeMismatchViolation;
            set
            {
                _timeMismatchViolation = value;
                NotifyOfPropertyChange(() => TimeMismatchViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        /// <summary>
        /// The note feeds ViolationExists the same way a flag does, so any non-empty text marks the
        /// day as violated even when every flag is false.
        /// </summary>
        public string Note
        {
            get => _note;
            set
            {
                _note = value;
                NotifyOfPropertyChange(() => Note);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool BeginCountryViolation
        {
            get => _beginCountryViolation;
            set
            {
                _beginCountryViolation = value;
                NotifyOfPropertyChange(() => BeginCountryViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        public bool EndCountryViolation
        {
            get => _endCountryViolation;
            set
            {
                _endCountryViolation = value;
                NotifyOfPropertyChange(() => EndCountryViolation);
                NotifyOfPropertyChange(() => ViolationExists);
            }
        }

        /// <summary>
        /// This is an overload that takes this type, not an override of object.Equals, so == and
        /// collections still use reference equality. All 18 flags must match. Note is compared with
        /// case-sensitive ordinal equality, and null equals only null, so null and "" differ here
        /// even though neither one affects ViolationExists. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public bool Equals(TachographChartViolations violations) =>
            SwitchViolation == violations.SwitchViolation
            && MultipleChartsUsed == violations.MultipleChartsUsed
            && DayExceededViolation == violations.DayExceededViolation
            && NotSupportedChart == violations.NotSupportedChart
            && DirtyChart == violations.DirtyChart
            && ActivitiesPeriodViolation == violations.ActivitiesPeriodViolation
            && NameOrSurnameViolation == violations.NameOrSurnameViolation
            && RegistrationNumberViolation == violations.RegistrationNumberViolation
            && StartPlaceViolation == violations.StartPlaceViolation
            && EndPlaceViolation == violations.EndPlaceViolation
            && StartDateViolation == violations.StartDateViolation
            && EndDateViolation == violations.EndDateViolation
            && OdometerStartViolation == violations.OdometerStartViolation
            && OdometerEndViolation == violations.OdometerEndViolation
            && TimeMismatchViolation == violations.TimeMismatchViolation
            && BeginCountryViolation == violations.BeginCountryViolation
            && EndCountryViolation == violations.EndCountryViolation
            && MissingActivitiesViolation == violations.MissingActivitiesViolation
            && ((Note == null && violations.Note == null) || (Note != null && violations.Note != null && Note.Equals(violations.Note)));

        /// <summary>
        /// Copies values onto this existing instance instead of replacing it, so anything bound to
        /// it stays bound. Each assignment goes through its setter, and the setters never skip an
        /// unchanged value. As a result, all 19 properties and ViolationExists are announced again
        /// on every call, even when the two states are already equal.
        /// </summary>
        public void SetState(TachographChartViolations violations)
        {
            // SwitchViolation is assigned first and Note last, so a listener that reacts to
            // ViolationExists during the copy can see a mix of old and new values until the final
            // assignment.
            SwitchViolation = violations.SwitchViolation;
            MultipleChartsUsed = violations.MultipleChartsUsed;
            DayExceededViolation = violations.DayExceededViolation;
            NotSupportedChart = violations.NotSupportedChart;
            DirtyChart = violations.DirtyChart;
            ActivitiesPeriodViolation = violations.ActivitiesPeriodViolation;
            NameOrSurnameViolation = violations.NameOrSurnameViolation;
            RegistrationNumberViolation = violations.RegistrationNumberViolation;
            StartPlaceViolation = violations.StartPlaceViolation;
            EndPlaceViolation = violations.EndPlaceViolation;
            StartDateViolation = violations.StartDateViolation;
            EndDateViolation = violations.EndDateViolation;
            OdometerStartViolation = violations.OdometerStartViolation;
            OdometerEndViolation = violations.OdometerEndViolation;
            TimeMismatchViolation = violations.TimeMismatchViolation;
            BeginCountryViolation = violations.BeginCountryViolation;
            EndCountryViolation = violations.EndCountryViolation;
            MissingActivitiesViolation = violations.MissingActivitiesViolation;
            Note = violations.Note;
        }

        /// <summary>
        /// MemberwiseClone copies every field, including the state held by PropertyChangedBase, and
        /// runs no setter, so no notification is raised. A shallow copy is enough because the
        /// fields are booleans and an immutable string, so later changes to either object leave the
        /// other unchanged.
        /// </summary>
        public TachographChartViolations Clone()
        {
            return (TachographChartViolations)MemberwiseClone();
        }
    }
}
