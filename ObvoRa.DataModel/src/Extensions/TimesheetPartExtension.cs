/*
 * Computes a year-to-date tax base total for timesheet parts. The total can start from a tax base
 * carried on the driver's contract or on its parent contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Extensions
{
    public static class TimesheetPartExtension
    {
        public static decimal GetTaxBaseSummary(this List<TimesheetPartModel> loadedParts, DateTime year, bool payDecemberInJanuary, DriverContract activeContract)
        {
            // When December is paid in January, a December date moves into the next year, so
            // December 2023 is compared with contracts as 2024.
            if (payDecemberInJanuary && year.Month == 12)
            {
                year = year.AddMonths(1);
            }

            decimal taxBaseSummary = 0.0m;
            List<TimesheetPartModel> parts = loadedParts.ToList();

            // The contract's own TaxBaseSummary wins, and the parent's is used only when the
            // contract has none or started in another year. In either case, parts at or before the
            // month value derived from one month before that start are dropped, because the
            // summary replaces them.
            if (activeContract?.TaxBaseSummary != null && activeContract.StartDate.Year == year.Year)
            {
                taxBaseSummary = activeContract.TaxBaseSummary.Value;
                parts = parts.Where(x => x.MonthFirstDay > activeContract.StartDate.AddMonths(-1).ToMonthFirstDay()).ToList();
            }
            else if (activeContract?.Parent?.TaxBaseSummary != null && activeContract.Parent.StartDate.Year == year.Year)
            {
                taxBaseSummary = activeContract.Parent.TaxBaseSummary.Value;
                parts = parts.Where(x => x.MonthFirstDay > activeContract.Parent.StartDate.AddMonths(-1).ToMonthFirstDay()).ToList();
            }

            return taxBaseSummary + parts.Where(x => x.NettoAmountComponent?.TaxBase != null).Sum(x => x.NettoAmountComponent?.TaxBase ?? 0.0m);

        }

    }
}
