/*
 * Minimal shape for dictionary entries: a settable integer Id and a Name.
 */
namespace ObvoRa.DataModel.Dictionaries
{
    public interface IDictionaryItemBase
    {
        int Id { get; set; }
        string Name { get; set; }
    }
}
