/*
 * Gives three outcomes of comparing versions.
 */
namespace ObvoRa.DataModel.Models.Versions
{
    public enum VersionCompareResult
    {
        /// <summary>
        /// The members are numbered 0, 1 and 2 in order, not the signed values that CompareTo
        /// returns.
        /// </summary>
        Equal,
        Greater,
        Lower
    }
}
