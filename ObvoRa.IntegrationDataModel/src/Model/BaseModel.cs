/*
 * Supplies the company identifier string inherited by the models derived from it.
 */
namespace ObvoRa.IntegrationDataModel.Model
{
    public class BaseModel
    {
        public string CompanyUniqueIdentifier { get; set; }
    }
}
