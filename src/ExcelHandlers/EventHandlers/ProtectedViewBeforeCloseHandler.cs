namespace RalteTra.ExcelHandlers.EventHandlers
{
    /// <summary>
    /// Handles the closing of a protected view window. When the user enables editing, the
    /// workbook is activated next; the flag tells WorkbookActivateHandler to clean up the names
    /// that could not be handled while the document was protected.
    /// </summary>
    internal class ProtectedViewBeforeCloseHandler
    {
        public static void Handle()
        {
            AddinModule.CurrentInstance.ProtectedViewDisabled = true;
        }
    }
}
