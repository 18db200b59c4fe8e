namespace RalteTra.ExcelHandlers
{
    /// <summary>
    /// An event handler body that EventHandleWrapper runs with logging and a catch-all.
    /// </summary>
    public delegate void Handle();
}
