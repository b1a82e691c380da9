/*
 * Holds a start and an end date that are set independently; nothing here keeps StartDate before
 * EndDate.
 */
using System;

namespace ObvoRa.DataModel.Models.Drivers.Interfaces
{
    public interface IPeriodDatesModel
    {
        DateTime StartDate { get; set; }

        DateTime EndDate { get; set; }
    }
}
