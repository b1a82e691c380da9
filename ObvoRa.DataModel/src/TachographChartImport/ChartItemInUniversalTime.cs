/*
 * Pairs an item of any type with a settable DateTime stamp.
 */
using System;

namespace ObvoRa.DataModel.TachographChartImport
{
  public class ChartItemInUniversalTime<T>
  {
    public DateTime ItemUniversalTime { get; set; }
    public T Item { get; set; }
  }
}
