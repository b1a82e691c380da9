/*
 * Semantic sameness check against another T, separate from the EqualsId identity checks.
 */
namespace ObvoRa.DataModel.Interfaces
{
    public interface IMeaningEquatable<in T>
    {
        bool IsTheSame(T other);
    }
}
