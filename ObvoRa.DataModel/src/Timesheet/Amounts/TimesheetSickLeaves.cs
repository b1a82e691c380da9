/*
 * Plain data holders for sick-leave amounts: a per-month amount, and a base breakdown holding
 * those monthly parts plus base, Zus and day amounts.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Amounts {

  public class TimesheetAmountsSickLeavePart {
    public DateTime Month { get; set; }
    public decimal Amount { get; set; }
  }

  public class TimesheetAmountsSickLeavesBaseDetails {
    public List<TimesheetAmountsSickLeavePart> PartDetails { get; set; }
    public decimal BaseAmount { get; set; }
    public decimal ZusAmount { get; set; }
    public decimal DayAmount { get; set; }
  }
}
