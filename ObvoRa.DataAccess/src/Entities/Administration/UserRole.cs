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
        /// <summary>
        /// The administration seed's administrator account: the Admin account
        /// </summary>
        Administrator = Admin,
        SystemAdministrator = 5,
        CompanyAdministrator = 6,
        SecondLevelSupport = 7,
        Auditor = 8,
        Analyst = 9,
        Operator = 10,
    }
}
