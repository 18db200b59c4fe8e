namespace RalteTra.Logging
{
    /// <summary>
    /// A log target for LogHelper: it says which outputs it keeps and writes a finished line.
    /// </summary>
    public interface ILogger
    {
        bool ShouldWrite(DebugLogger.LogOutput output);
        void WriteLine(string message);
    }
}
