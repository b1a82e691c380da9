namespace ObvoRa.Installer.BA.ViewModels
{
    /// <summary>
    /// What the wizard is doing, chosen during detection or by the user on the uninstall page.
    /// </summary>
    public enum OperationType
    {
        Install,
        Update,
        Uninstall,
        Repair
    }
}
