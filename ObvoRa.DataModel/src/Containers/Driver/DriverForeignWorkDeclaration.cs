/*
 * Plain data holder for one driver's foreign work declaration over the DateFrom to DateTo period,
 * with its type, code and a flag for whether confirmation was received; it has no behaviour.
 */
using System;
using ObvoRa.DataAccess.Entities;
namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverForeignWorkDeclaration
    {
        public Driver Driver { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public ForeignWorkDeclarationType DeclarationType { get; set; }
        public bool ConfirmationReceived { get; set; }
        public string DeclarationCode { get; set; }
    }
}
