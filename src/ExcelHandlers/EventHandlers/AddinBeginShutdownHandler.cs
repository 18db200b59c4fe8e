namespace RalteTra.ExcelHandlers.EventHandlers
{
    /// <summary>
    /// Handles the start of the add-in's shutdown: the user's settings are saved.
    /// </summary>
    internal class AddinBeginShutdownHandler
    {
        public static void Handle()
        {
            AddinModule.CurrentInstance.userSettings.Save();
        }
    }
}
