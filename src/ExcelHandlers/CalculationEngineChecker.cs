/*
 * Makes sure the calculation engine add-in is present and installed in Excel, and shows a dialog
 * with troubleshooting help when it cannot be. Check searches by title the add-ins collection
 * given to the constructor. An entry that is found but not installed is switched on; a missing one
 * is registered from the install directory and searched for again. Each failure path is logged,
 * and exceptions are logged rather than thrown.
 */
using System;
using System.IO;
using RalteTra.Forms;
using RalteTra.Forms.Help;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.Logging;
using Microsoft.Office.Interop.Excel;

namespace RalteTra.ExcelHandlers
{
    public class CalculationEngineChecker
    {
        /// <summary>
        /// Set once the body of Check has run, including after a caught exception, so later calls
        /// on the same instance return at once.
        /// </summary>
        private bool checkDone;
        private readonly AddIns addIns;

        public CalculationEngineChecker(AddIns addIns)
        {
            this.addIns = addIns;
        }

        public void Check()
        {
            if (checkDone) 
                return;

            // Built up front so both failure branches can show the same dialog.
            MessageBoxWithLink message = GenerateMessage();

            try
            {
                AddIn calculationEngineAddIn = GetCalculationEngineAddIn();

                if (calculationEngineAddIn != null)
                {
                    LogHelper.Write(DebugLogger.LogOutput.Events, "CALCULATION ENGINE FOUND: " + calculationEngineAddIn.Title);
                    if (!calculationEngineAddIn.Installed)
                    {
                        LogHelper.Write(DebugLogger.LogOutput.Other, "Calculation engine disabled.");
                        // The flag is read back after it is set, because the assignment alone does
                        // not show whether Excel accepted it.
                        calculationEngineAddIn.Installed = true;
                        if (!calculationEngineAddIn.Installed)
                        {
                            LogHelper.Write(DebugLogger.LogOutput.Other, "Could not enable Calculation engine.");
                            message.ShowDialog();
                        }
                    }
                }
                else
                {
                    LogHelper.Write(DebugLogger.LogOutput.Other, "Calculation engine not found.");
                    // AddCalculationEngineAddIn logs its own exceptions, so success is judged only
                    // by searching again and checking Installed.
                    AddCalculationEngineAddIn();
                    AddIn addedCalculationEngineAddIn = GetCalculationEngineAddIn();
                    if (addedCalculationEngineAddIn == null || !addedCalculationEngineAddIn.Installed)
                    {
                        LogHelper.Write(DebugLogger.LogOutput.Other, "Could not add or enable Calculation engine.");
                        message.ShowDialog();
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Problem with checking for calculation engine.");
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }

            checkDone = true;
        }

        public AddIn GetCalculationEngineAddIn()
        {
            // A null collection yields null, which Check treats the same as an add-in that was not
            // found.
            if(addIns != null)
                foreach (AddIn addIn in addIns)
                {
                    if (AddinIsCalculationEngine(addIn.Title))
                        return addIn;
                }
            return null;
        }

        private static MessageBoxWithLink GenerateMessage()
        {
            return new MessageBoxWithLink(Notifications.CalculationEngineTitle,
                        Notifications.CalculationEngineMessage,
                        "http://support.contoso.example/installation-troubleshooting/", Notifications.CalculationEngineLink)
                        {Topmost = true};
        }

        /// <summary>
        /// Matches any of three titles regardless of case; for example, a title of
        /// "adxloader64.ralteTra" counts as the engine.
        /// </summary>
        private static bool AddinIsCalculationEngine(string addinName)
        {
            return addinName.ToUpperInvariant().Equals("RALTETRA CALCULATION ENGINE",
                                                                          StringComparison.
                                                                              CurrentCultureIgnoreCase) ||
                   addinName.ToUpperInvariant().Equals("ADXLOADER.RALTETRA",
                                                       StringComparison.CurrentCultureIgnoreCase) || addinName.ToUpperInvariant().Equals("ADXLOADER64.RALTETRA",
                                                       StringComparison.CurrentCultureIgnoreCase);
        }

        private static void AddCalculationEngineAddIn()
        {
            try
            {
                // The loader file matches the process bitness: a 64-bit Excel process gets
                // "adxloader64.RalteTra.dll", a 32-bit one "adxloader.RalteTra.dll".
                var adxloaderFileName = Environment.Is64BitProcess ? "adxloader64.RalteTra.dll" : "adxloader.RalteTra.dll";
                var adxloaderFilePath = Path.Combine(FilesystemHelpers.GetInstallDirectoryPath(), adxloaderFileName);
                LogHelper.Write(DebugLogger.LogOutput.Events, "try to add an Calculation engine addIn: " + adxloaderFilePath);
                // The new entry is marked installed right away, so the second search in Check
                // finds it enabled.
                AddinModule.CurrentInstance.ExcelApp.AddIns.Add(adxloaderFilePath, true).Installed = true;
                LogHelper.Write(DebugLogger.LogOutput.Events, "CALCULATION ENGINE ADDED");
            }
            catch(Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }   
        }
    }
}
