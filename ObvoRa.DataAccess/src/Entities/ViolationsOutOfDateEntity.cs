/*
 * A row that holds its own id and one driver, through DriverEntityId and the virtual Driver
 * navigation.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public class ViolationsOutOfDateEntity
    {
        public int ViolationsOutOfDateEntityId { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }
    }
}
