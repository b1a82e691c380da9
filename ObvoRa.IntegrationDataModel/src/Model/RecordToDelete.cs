/*
 * Carries the id of a record to delete, plus the inherited company identifier.
 */
namespace ObvoRa.IntegrationDataModel.Model
{
    public class RecordToDelete : BaseModel
    {
        public long IdToDelete { get; set; }
    }
}
