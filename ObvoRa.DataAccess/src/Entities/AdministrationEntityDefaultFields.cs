namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Clasa sau interfata care obliga/ofera o entitate de baza pentru a putea fi administrata.
    /// </summary>
    public abstract class AdministrationEntityDefaultFields : EntityDefaultFields
    {
        /// <summary>
        /// Protected constructor, so only derived entities can create instances.
        /// </summary>
        protected AdministrationEntityDefaultFields()
        {
        }
    }
}
