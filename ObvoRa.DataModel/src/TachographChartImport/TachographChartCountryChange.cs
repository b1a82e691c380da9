/*
 * Places a country-change marker on a round chart and exposes its values as bindable properties
 * through Caliburn.Micro change notifications. Setting CountryChangeTime or TachographChartRadius
 * recomputes CountryChangePoint, and that setter raises notifications for the four positions
 * derived from it. Stored times keep only the hour and minute on a fixed base date. NoonShift
 * changes the displayed ShiftedCountryChangeTime but does not move the point.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.TachographChartImport
{
  public class TachographChartCountryChange : PropertyChangedBase
  {
    private readonly TachographChart _tachographChart;
    private bool _isHover;
    private Country _country;
    private double _countryCodeSize;
    private TimeSpan _noonShift;
    private DateTime _countryChangeTime;
    private double _tachographChartRadius;
    private TachographChartPoint _countryChangePoint;
    /// <summary>
    /// Fixed base date onto which every stored time is rebased, so the date part and seconds are
    /// dropped.
    /// </summary>
    public static readonly DateTime MinValue = new DateTime(2000, 1, 1, 0, 0, 0);

    public TachographChartCountryChange(TachographChart tachographChart)
    {
      _tachographChart = tachographChart;
    }

    public bool IsHover
    {
      get => _isHover;
      set
      {
        _isHover = value;
        NotifyOfPropertyChange(() => IsHover);
      }
    }

    public Country Country
    {
      get => _country;
      set
      {
        _country = value;
        NotifyOfPropertyChange(() => Country);
      }
    }

    public double CountryCodeSize
    {
      get => _countryCodeSize;
      set
      {
        _countryCodeSize = value;
        NotifyOfPropertyChange(() => CountryCodeSize);
      }
    }

    public TimeSpan NoonShift
    {
      get => _noonShift;
      set
      {
        _noonShift = value;
        NotifyOfPropertyChange(() => NoonShift);
        NotifyOfPropertyChange(() => ShiftedCountryChangeTime);
      }
    }

    /// <summary>
    /// The getter adds NoonShift and wraps past midnight by keeping only the hour and minute, so
    /// 23:30 with a 2 h shift gives 01:30 on MinValue. The setter subtracts the shift, so 01:00
    /// becomes 23:00 of the previous day, which CountryChangeTime then rebases onto MinValue.
    /// </summary>
    public DateTime ShiftedCountryChangeTime
    {
      get
      {
        var tmp = _countryChangeTime + NoonShift;
        return MinValue + new TimeSpan(tmp.Hour, tmp.Minute, 0);
      }
      set => CountryChangeTime = value - NoonShift;
    }

    public DateTime CountryChangeTime
    {
      get => _countryChangeTime;
      set
      {
        _countryChangeTime = MinValue + new TimeSpan(value.Hour, value.Minute, 0);
        RefreshCountryChangePoint();
        NotifyOfPropertyChange(() => CountryChangeTime);
        NotifyOfPropertyChange(() => ShiftedCountryChangeTime);
      }
    }

    public double TachographChartRadius
    {
      get => _tachographChartRadius;
      set
      {
        _tachographChartRadius = value;
        RefreshCountryChangePoint();
        NotifyOfPropertyChange(() => TachographChartRadius);
      }
    }

    public TachographChartPoint CountryChangePoint
    {
      get => _countryChangePoint;
      set
      {
        _countryChangePoint = value;
        NotifyOfPropertyChange(() => CountryChangePoint);
        NotifyOfPropertyChange(() => MovePointXPosition);
        NotifyOfPropertyChange(() => MovePointYPosition);
        NotifyOfPropertyChange(() => CountryXPosition);
        NotifyOfPropertyChange(() => CountryYPosition);
      }
    }

    public double MovePointXPosition
    {
      get => CountryChangePoint.X - 5;
    }

    public double MovePointYPosition
    {
      get => CountryChangePoint.Y - 5;
    }

    public double CountryXPosition
    {
      get => CountryChangePoint.X + 5;
    }

    public double CountryYPosition
    {
      get => CountryChangePoint.Y - ( CountryCodeSize / 1.5);
    }

    /// <summary>
    /// Copies only Country, time and point, so radius, code size, shift and hover stay at their
    /// defaults. The point is assigned last, so it overwrites the one recomputed with a zero radius
    /// when the time is set.
    /// </summary>
    public TachographChartCountryChange Copy()
    {
      return new TachographChartCountryChange(_tachographChart)
             {
             Country = Country,
             CountryChangeTime = CountryChangeTime,
             CountryChangePoint = CountryChangePoint,
             };
    }

    /// <summary>
    /// Forwards to the owning chart; nothing in this class calls it.
    /// </summary>
    public void OnCountryChangeChanged()
    {
      _tachographChart.OnChartStateChanged();
    }

    protected virtual void RefreshCountryChangePoint()
    {
      // Maps minutes since midnight onto a full turn. With radius 100, 06:00 gives an angle of
      // π/2, so X is 100 and Y is 20; 00:00 gives X 20 and Y 100; 12:00 gives X 180 and Y 100,
      // each 20 units inside the rim.
      double alpha = Math.Sin(((_countryChangeTime.Hour * 60 + _countryChangeTime.Minute) * 2 * Math.PI) / (24*60));
      double beta = Math.Cos(((_countryChangeTime.Hour * 60 + _countryChangeTime.Minute) * 2 * Math.PI) / (24*60));

      CountryChangePoint = new TachographChartPoint(
          (-((TachographChartRadius - 20) * beta)) + TachographChartRadius,
          (-((TachographChartRadius - 20) * alpha)) + TachographChartRadius);
    }
  }
}
