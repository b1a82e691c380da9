namespace ObvoRa.DataAccess
{
    public interface IVersionable
    { 
        /// <summary>
        /// Row version value for optimistic concurrency; a save fails when the stored value has
        /// changed since the row was read.
        /// </summary>
        byte[] RowVersion { get; }
    }
}
