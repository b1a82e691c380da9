/*
 * Pairs a template id and name with the contract it holds.
 */
namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverContractTemplate
    {
        public int TemplateId { get; set; }
        public string TemplateName { get; set; }
        public DriverContract Contract { get; set; }
    }
}
