/*
 * Contract for objects that carry a settable active flag.
 */
namespace ObvoRa.DataModel.Interfaces
{
    public interface IActivable
    {
        bool IsActive { get; set; }
    }
}
