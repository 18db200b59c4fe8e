/*
 * Appends log lines to Debug.log in the add-in's local app data folder. At construction, it
 * deletes the file once it exceeds about 5 MB, so the log starts over. Exceptions always pass
 * ShouldWrite; any other category passes only when user settings exist, DebugLogging is on and the
 * category is in the fixed list. File errors during construction and writing are swallowed, so
 * they do not reach callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RalteTra.Helpers;

namespace RalteTra.Logging
{
    class FileLogger : ILogger
    {
        private static readonly List<DebugLogger.LogOutput> CurrentLogOutputs = new List<DebugLogger.LogOutput>()
        {
            DebugLogger.LogOutput.Events
            , DebugLogger.LogOutput.Exceptions
            , DebugLogger.LogOutput.Other
            , DebugLogger.LogOutput.Single
            , DebugLogger.LogOutput.Licensing
            , DebugLogger.LogOutput.RibbonAction
            , DebugLogger.LogOutput.ChartSettingAction
            , DebugLogger.LogOutput.ReportSettingAction
            , DebugLogger.LogOutput.InsertionException
        };

        private static readonly List<DebugLogger.LogOutput> AlwaysLoggedOutputs = new List<DebugLogger.LogOutput>()
        {
              DebugLogger.LogOutput.Exceptions
        };

        private const string logFilename = "Debug.log";

        private readonly string logFile;
        /// <summary>
        /// The size limit is in bytes and is checked only when a logger is constructed, so the file
        /// can grow past it during one session.
        /// </summary>
        private const int MAX_FILESIZE = 5000000;

        public static string GetLogFileFullName()
        {
            return Path.Combine(FilesystemHelpers.GetLocalAppDataFolderForAddin(), logFilename);
        }

        public FileLogger()
        {
            try
            {
                // If finding the folder throws, logFile stays null and each later WriteLine fails
                // inside its own catch.
                logFile = Path.Combine(FilesystemHelpers.GetLocalAppDataFolderForAddin(), logFilename);
                if (File.Exists(logFile))
                {
                    if (new FileInfo(logFile).Length > MAX_FILESIZE)
                    {
                        File.Delete(logFile);
                    }
                }
            }
            catch (Exception) { }
        }

        public void WriteLine(string message)
        {
            try
            {
                File.AppendAllText(logFile, message + Environment.NewLine);
            }
            catch (Exception) { }
        
        }

        public bool ShouldWrite(DebugLogger.LogOutput output)
        {
            if (AlwaysLoggedOutputs.Contains(output))
            {
                return true;
            }

            // This check comes before DebugLogging is read, so every category except Exceptions is
            // dropped until user settings are loaded.
            if (AddinModule.CurrentInstance.userSettings == null)
                return false;

            return AddinModule.CurrentInstance.userSettings.DebugLogging && CurrentLogOutputs.Contains(output);
        }
    }
}
