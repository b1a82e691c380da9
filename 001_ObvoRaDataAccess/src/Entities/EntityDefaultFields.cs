using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Audit columns shared by all entities: Created/Modified are set by the database (default
    /// constraints and triggers), CreatedBy/ModifiedBy by TachoContext.SaveChanges.
    /// </summary>
    public abstract class EntityDefaultFields
    {
        public DateTime? Created { get; set; }
        public DateTime? Modified { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
    }
}
