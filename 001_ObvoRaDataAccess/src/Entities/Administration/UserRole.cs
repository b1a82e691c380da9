namespace ObvoRa.DataAccess.Entities.Administration
{
    /// <summary>
    /// Explicit values keep each role's number fixed even if the members are reordered. Admin is 0,
    /// so a default role value means Admin.
    /// </summary>
    public enum UserRole
    {
        /// <summary>
        /// Admin account
        /// </summary>
        Admin = 0,
        /// <summary>
        /// Manager account
        /// </summary>
        Manager = 1,
        /// <summary>
        /// Standard account
        /// </summary>
        StandardUser = 2,
        /// <summary>
        /// Forwarder account
        /// </summary>
        Forwarder = 3,
        /// <summary>
        /// Importer account
        /// </summary>
        Importer = 4,
        Administrator = 5,
        SystemAdministrator = 6,
        CompanyAdministrator = 7,
        SecondLevelSupport = 8,
        Auditor = 9,
        Analyst = 10,
        Operator = 11,
    }
}
