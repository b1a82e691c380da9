using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Audit columns shared by all entities: Created/Modified are set by the database (default
    /// constraints and triggers), CreatedBy/ModifiedBy by TachoContext.SaveChanges.
    /// </summary>
    public abstract class EntityDefaultFields
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public DateTime? Created { get; set; }
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public DateTime? Modified { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
    }
}
