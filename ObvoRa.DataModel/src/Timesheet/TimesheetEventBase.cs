using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.TimesheetValues;

namespace ObvoRa.DataModel.Timesheet
{
  /// <summary>
  /// Abstract base for one kind of timesheet entry. Cells are indexed both by date and by
  /// day-of-month slot, so every registered day should belong to the same month.
  /// </summary>
  public abstract class TimesheetEventBase<T> : ITimesheetEventWithValues<T>
  {
    #region constants

    /// <summary>
    /// Upper bound of days in any month. Slots are indexed as Day - 1, so day 1 maps to slot 0 and
    /// day 31 to slot 30.
    /// </summary>
    private const int MaxValuesCount = 31;

    #endregion

    #region members

    protected readonly ITimesheetValueCreator<T> ValueCreator;

    protected bool _isEventPrepered;

    private readonly ITimesheetValue<T>[] _timesheetConfirmedValuesArray; //aktualne zatwierdzone wartości

    private readonly TimesheetCell<T>[] _timesheetValuesArray; //aktualne wartości ustawione przez użytkownika

    private readonly ITimesheetCell<T>[] _timesheetToolTipArray; //zawierają wartości dla kolje ustawionych przez użytkownika

    protected Dictionary<DateTime, ITimesheetCell<T>> _timesheetDateToValue = new Dictionary<DateTime, ITimesheetCell<T>>();

    #endregion

    public abstract string EventName { get; }

    #region constructors

    public TimesheetEventBase()
    {
      ValueCreator = TimesheetValueCreatorFactory.CreateValueCreator<T>();

      _timesheetConfirmedValuesArray = new ITimesheetValue<T>[MaxValuesCount];
      _timesheetValuesArray = new TimesheetCell<T>[MaxValuesCount];
      _timesheetToolTipArray = new TimesheetCell<T>[MaxValuesCount];
    }

    #endregion

    #region properties

    /// <summary>
    /// Zatwierdzone wartosci
    /// </summary>
    public ITimesheetValue<T>[] TimesheetConfirmedValuesArray
    {
      get { return _timesheetConfirmedValuesArray; }
    }

    public IDictionary<DateTime, ITimesheetCell<T>> TimesheetDateToValue
    {
      get { return _timesheetDateToValue; }
    }

    public TimesheetCell<T>[] TimesheetValuesArray
    {
      get { return _timesheetValuesArray; }
    }

    public virtual ITimesheetCell<T>[] TimesheetToolTipArray
    {
      get { return _timesheetToolTipArray; }
    }

    #endregion

    #region virtual implementation

    /// <summary>
    /// Zwraca kraj dla którego obowiązuje rodzaj eventu. 
    /// Jeżeli rodzaj eventu jest uniwersalny dla wszystkich krajów zwracany jest null
    /// </summary>
    public virtual Country Country
    {
      get { return null; }
    }

    #endregion

    public ITimesheetCell<T> GetCell(DateTime day)
    {
      if (!_timesheetDateToValue.ContainsKey(day))
        return CreateCell(day);

      return _timesheetDateToValue[day];
    }

    /// <summary>
    /// Zwraca komórkę z wartością dla wybranego dnia
    /// </summary>
    public ITimesheetCellBaseData GetCellBaseData(DateTime day)
    {
      if (!_timesheetDateToValue.ContainsKey(day))
        return null;

      return _timesheetDateToValue[day];
    }

    /// <summary>
    /// Tworzy zatwierdzoną listę ustawionych wartości i zaznacza je jako niezmienne
    /// </summary>
    public virtual void ConfirmEvent()
    {
      _isEventPrepered = true;

      foreach (var value in _timesheetDateToValue.Values)
      {
        // The value is cloned so later edits to the cell do not alter the confirmed copy. Slots
        // for days without a cell keep whatever was confirmed earlier.
        _timesheetConfirmedValuesArray[value.DaySettings.DayDate.Day - 1] = (ITimesheetValue<T>)value.CellValue.Clone();
        // Confirmation is the new baseline, so every registered cell starts out unmodified.
        value.IsModified = false;
      }
    }

    /// <summary>
    /// Czyści aktualne wartości
    /// </summary>
    public virtual void ClearCurrentValues()
    {
      foreach (var value in _timesheetDateToValue.Values)
      {
        // Each cell gets a fresh empty value instead of a shared one. Assigning CellValue may
        // raise TimesheetCellChanged, which recomputes IsModified against the confirmed slot.
        value.CellValue = ValueCreator.CreateValue();
      }
    }

    /// <summary>
    /// Czyści event
    /// </summary>
    public virtual void ClearEvent()
    {
      // This resets only the flag and the date map. The confirmed slots and TimesheetValuesArray
      // keep their previous contents.
      _isEventPrepered = false;
      _timesheetDateToValue.Clear();
    }
    #region Default methods (for fast initialization)

    public virtual void SetDefaultValue(TimesheetDaySettings dayData)
    {
      TimesheetCell<T> newTimesheetCell = CreateCell(dayData.DayDate);
      newTimesheetCell.DaySettings = dayData;
      _timesheetDateToValue[dayData.DayDate] = newTimesheetCell;
      TimesheetValuesArray[dayData.DayDate.Day - 1] = newTimesheetCell;
      // The handler is attached before the value is assigned, so the assignment below goes through
      // TimesheetCellPropertyChanged.
      newTimesheetCell.TimesheetCellChanged += TimesheetCellPropertyChanged;
      newTimesheetCell.CellValue = ValueCreator.CreateValue(); //zeby nie wykonywac na evencie OnCellChanged
    }

    /// <summary>
    /// Zwraca sformatowaną wartość z domyślnym formatowaniem dla wybranego dnia
    /// </summary>
    public string GetFormattedValue(DateTime dayDate)
    {
      if (!_timesheetDateToValue.ContainsKey(dayDate))
        return string.Empty;
      return _timesheetDateToValue[dayDate].CellValue.ToString();
    }

    public bool IsEmptyValueForDay(DateTime dayDate)
    {
      if (!_timesheetDateToValue.ContainsKey(dayDate))
        return true;
      return _timesheetDateToValue[dayDate].CellValue.IsEmpty();
    }

    /// <summary>
    /// Odświeża wybrany dzień w ustawionym eventcie
    /// </summary>
    public virtual void RefreshValue(TimesheetDaySettings dayData, T newValue)
    {
      var tempVal = ValueCreator.CreateValue(newValue);

      // A day seen for the first time is registered exactly as in SetDefaultValue, but without the
      // empty default value.
      if (!_timesheetDateToValue.ContainsKey(dayData.DayDate))
      {
        TimesheetCell<T> newTimesheetCell = CreateCell(dayData.DayDate);
        newTimesheetCell.DaySettings = dayData;
        _timesheetDateToValue[dayData.DayDate] = newTimesheetCell;
        TimesheetValuesArray[dayData.DayDate.Day - 1] = newTimesheetCell;
        newTimesheetCell.TimesheetCellChanged += TimesheetCellPropertyChanged;
      }

      // The new value is assigned after registration, so the change handler runs for both new and
      // existing days.
      _timesheetDateToValue[dayData.DayDate].CellValue = tempVal;
    }

    #endregion

    /// <summary>
    /// Tworzenie komórki
    /// </summary>
    public virtual TimesheetCell<T> CreateCell(DateTime day)
    {
      return new TimesheetCell<T>();
    }

    /// <summary>
    /// Oznaczenie eventu jako eventu rodzica zwierajacyego ew. dziecka/dzieci
    /// </summary>
    public virtual bool IsParentEvent
    {
      get { return false; }
    }

    /// <summary>
    /// Oznaczenie eventu jako eventu posiadającego wartości
    /// </summary>
    public bool HasValues
    {
      get { return TimesheetDateToValue != null && TimesheetDateToValue.Any(); }
    }

    /// <summary>
    /// Zwraca interfejs do kontenera zdarzenia
    /// </summary>
    public virtual ITimesheetEventContainer Container
    {
      get { return null; }
    }

    /// <summary>
    /// Pobiera wszystkie eventy będącego w obecnym evencie lub w eventach potomnych
    /// </summary>
    public virtual List<Interfaces.ITimesheetEvent> GetAllRelatedEvents()
    {
      return new List<Interfaces.ITimesheetEvent> { this };
    }

    #region Events

    /// <summary>
    /// Uruchamiane gdy ustawiono nową wartość
    /// </summary>
    protected virtual void TimesheetCellPropertyChanged(ITimesheetCell<T> changedCell)
    {
      // Modification tracking applies only after ConfirmEvent. Before that, or after ClearEvent,
      // changes leave IsModified untouched.
      if (_isEventPrepered)
      {
        if (changedCell == null)
          return;
        // A day with no confirmed value has nothing to differ from, so it counts as unmodified.
        if (_timesheetConfirmedValuesArray[changedCell.DaySettings.DayDate.Day - 1] == null)
        {
          changedCell.IsModified = false;
          return;
        }

        // Here the cell counts as modified when its value differs from the confirmed one, compared
        // with the value's own Equals.
        changedCell.IsModified =
          !_timesheetConfirmedValuesArray[changedCell.DaySettings.DayDate.Day - 1].Equals(changedCell.CellValue);
      }
    }

    #endregion
  }
}
