/*
 * Minimal driver reference holding a long id and the full name.
 */
namespace ObvoRa.DataModel.Containers.Import
{
    public class SimpleDriverModel
    {
        public long Id { get; set; }
        public string FullName { get; set; }
    }
}
