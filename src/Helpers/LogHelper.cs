using System;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using RalteTra.Logging;

namespace RalteTra.Helpers
{
    /// <summary>
    /// Static front end for the single configured logger. Every line gets a timestamp and a
    /// category prefix.
    /// </summary>
    public class LogHelper
    {
        private static ILogger logger;
        /// <summary>
        /// Sets the logger in which all logs are written
        /// </summary>
        /// <param name="iLogger">The logger that derives from ILogger</param>
        public static void SetLogger(ILogger iLogger)
        {
            // Until this is called, every Write call is silently ignored.
            LogHelper.logger = iLogger;
        }
        /// <summary>
        /// Writes to the logger
        /// </summary>
        /// <param name="message">The string message</param>
        /// <param name="output">The output flag</param>
        public static void Write(DebugLogger.LogOutput output, string message)
        {
            // A missing logger or a disabled output drops the message without raising an error.
            if (logger != null && logger.ShouldWrite(output))
            {
                logger.WriteLine(GetMessage(output, message));
            }
        }
        /// <summary>
        /// Writes to the logger with details about a chart
        /// </summary>
        /// <param name="chart">Chart to add details for</param>
        /// <param name="message">The string message</param>
        public static void Write(DebugLogger.LogOutput output, string message, VisualizationLogic.Chart chart)
        {
            // A null chart still logs, with an empty id, for example "Move chart on chart: ."
            LogHelper.Write(output, message + " on chart: " + chart?.id + ".");
        }
        /// <summary>
        /// Writes to the logger with details about a report
        /// </summary>
        /// <param name="report">Report to add details for</param>
        /// <param name="message">The string message</param>
        public static void Write(DebugLogger.LogOutput output, string message, Reporting.Report report)
        {
            LogHelper.Write(output, message + " on report: " + report?.id + ".");
        }
        /// <summary>
        /// Adds the date to the message and the prefix (based on the output)
        /// </summary>
        /// <param name="output">The LogOutput associated with the message</param>
        /// <param name="message">The string message</param>
        /// <returns>Returns the message with a date and prefix</returns>
        private static string GetMessage(DebugLogger.LogOutput output, string message)
        {
            string prefix = LogHelper.GetPrefix(output);
            // The timestamp uses DateTime.Now in the current culture format and is followed by a
            // tab.
            return (DateTime.Now + "\t" + prefix + message);
        }
        /// <summary>
        /// Gets the prefix based on the LogOutput
        /// </summary>
        /// <param name="output">The LogOutput</param>
        /// <returns>Returns the prefix for the LogOutput</returns>
        private static string GetPrefix(DebugLogger.LogOutput output)
        {
            // Every LogOutput whose name contains "UDFS" uses its own enum name as the prefix,
            // ahead of the fixed prefixes below.
            if (output.ToString().Contains("UDFS"))
            {
                return output + " | ";
            }
            switch (output)
            {
                case DebugLogger.LogOutput.Events:
                    return "Event | ";
                case DebugLogger.LogOutput.Exceptions:
                    return "Exception | ";
                case DebugLogger.LogOutput.Single:
                    return "Single | ";
                case DebugLogger.LogOutput.RunningTimes:
                    return "Running time | ";
                case DebugLogger.LogOutput.Licensing:
                    return "Licensing | ";
                case DebugLogger.LogOutput.RibbonAction:
                    return "Ribbon action | ";
                case DebugLogger.LogOutput.ChartSettingAction:
                    return "Chart setting action | ";
                case DebugLogger.LogOutput.ReportSettingAction:
                    return "Report setting action | ";
                case DebugLogger.LogOutput.InsertionException:
                    return "Insertion exception | ";
                // Any output without its own case here is logged with the "Other" prefix.
                default:
                    return "Other | ";
            }
            
        }
        
        /// <summary>
        /// Builds a one-line summary of a shape for diagnostics. The fields are joined with no
        /// separators between them.
        /// </summary>
        internal static string GetShapeInfo(Microsoft.Office.Interop.Excel.Shape shape)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Shape name: " + shape.Name);
                sb.Append("Shape alternative text: " + shape.AlternativeText);
                sb.Append("Shape title: " + shape.Title);
                sb.Append("Shape visible: " + shape.Visible);
                sb.Append("Shape Z Order: " + shape.ZOrderPosition.ToString());
                return sb.ToString();
            }
            catch (Exception ex)
            {
                
                // If a COM property read fails, this returns a message instead of throwing, so
                // logging never interrupts the caller.
                return "Could not access the shapes properties" + Helpers.FormatExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Describes the active workbook's permission settings in one line. Unlike GetShapeInfo,
        /// failures are passed on to the caller.
        /// </summary>
        internal static string GetWorkbookPermissionInfo()
        {
            Workbook activeWb = null;
            Microsoft.Office.Core.Permission wbPermission = null;
            StringBuilder returnText = new StringBuilder();
            try
            {
                activeWb = WorkbookHelpers.GetActiveWorkbook();
                wbPermission = activeWb.Permission;
                returnText.Append("Permissions enabled: " + wbPermission.Enabled.ToString());
                returnText.Append("Enable trusted browser: " + wbPermission.EnableTrustedBrowser.ToString());
                returnText.Append("Permission from policy: " + wbPermission.PermissionFromPolicy.ToString());
                returnText.Append("Policy name: " + wbPermission.PolicyName);
                returnText.Append("Request permission url: " + wbPermission.RequestPermissionURL);
            }
            finally
            {
                Helpers.ReleaseComObject(activeWb);
                Helpers.ReleaseComObject(wbPermission);
            }
            return returnText.ToString();
        }
    }
}
