/*
 * Defines the log categories used across the logging code, and a logger that filters messages
 * against a fixed list of them. WriteLine writes nothing, so in this logger only ShouldWrite has
 * an effect.
 */
using System.Collections.Generic;
using RalteTra.Helpers;

namespace RalteTra.Logging
{
    public class DebugLogger : ILogger
    {
        public enum LogOutput
        {
            UDFS,
            VarianceACTUDFS,
            VarianceAreaUDFS,
            ContributionUDFS,
            TimeAndStructureUDFS,
            CommonUDFS,
            PlusMinusUDFS,
            PartWholeUDFS,
            Events,
            Exceptions,
            Other,
            Single,
            RunningTimes,
            CurrentDevelopment,
            ButterflyUdfs,
            Licensing,
            RibbonAction,
            ChartSettingAction,
            ReportSettingAction,
            InsertionException
        }

        /// <summary>
        /// These are the categories this logger accepts. Adding UDFS to the list also enables every
        /// category whose name contains "UDFS".
        /// </summary>
        private static readonly List<LogOutput> CurrentLogOutputs = new List<LogOutput>()
        {
                LogOutput.Events
              , LogOutput.Exceptions
              , LogOutput.RunningTimes
              , LogOutput.CurrentDevelopment
              , LogOutput.Licensing
              , LogOutput.RibbonAction
              , LogOutput.ChartSettingAction
              , LogOutput.ReportSettingAction
              , LogOutput.InsertionException
        };

        public void WriteLine(string message)
        {
        }

        public bool ShouldWrite(LogOutput output)
        {
            return CurrentLogOutputs.Contains(output) || DisplayAllUDFS(output);
        }

        private static bool DisplayAllUDFS(LogOutput output)
        {
            // Matching uses the enum name as text. With UDFS listed, PlusMinusUDFS passes, but
            // ButterflyUdfs does not, because string.Contains is case-sensitive.
            return CurrentLogOutputs.Contains(LogOutput.UDFS) && output.ToString().Contains("UDFS");
        }
    }
}
