using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using RalteTra.GettingStarted;
using RalteTra.Helpers;
using RalteTra.Licensing;
using RalteTra.Localizations;
using RalteTra.Settings;

namespace RalteTra.ExcelHandlers.EventHandlers
{
    /// <summary>
    /// Handles the end of the add-in's start-up: loads the user's settings, styles and glossary,
    /// sets up the state the other handlers rely on, localizes the ribbon and checks the licence.
    /// Only a valid licence leaves the ribbon and the Excel events on.
    /// </summary>
    internal class AfterStartupCompleteHandler
    {
        /// <summary>
        /// Whether this build shows the welcome screen with the trial on a first run.
        /// </summary>
        private const bool IsNormalRelease = true;

        public static void Handle()
        {
            AddinModule addin = AddinModule.CurrentInstance;

            // The licence check runs whatever fails before it, so a damaged settings, style or
            // glossary file can't leave the ribbon enabled without a licence.
            try
            {
                addin.userSettings = new UserSettings();
                addin.LocalizeRibbon();
                addin.SetSlideSizeValues();

                addin.tutorialController = new TutorialController(addin.userSettings.gettingStarted);
                addin.calculationEngineChecker = new CalculationEngineChecker(addin.ExcelApp.AddIns);
                addin.ChartMover = new ChartMover();
                addin.ReportMover = new ReportMover();
                addin.visualizations = new Dictionary<int, VisualizationLogic.Chart>();
                addin.reports = new Dictionary<int, Reporting.Report>();
                addin.MissingStyles = new List<string>();

                using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    addin.dpiX = (int)graphics.DpiX;
                    addin.dpiY = (int)graphics.DpiY;
                }

                EventHandlerHelpers.LoadStyles();
                addin.scenarioAliases = StyleHelpers.LoadScenarioAliases();
                EventHandlerHelpers.LoadGlossary();

                SetVersionAndTabCaption();
            }
            finally
            {
                if (LicenseHandler.IsFirstTimeRun())
                {
                    LicenseHandler.HandleFirstRun(IsNormalRelease);
                }
                addin.license = LicenseHandler.GetActiveLicense();
                LicenseHandler.CheckLicenseStatus();
                SetRibbonLicenceLabels();
            }
        }

        /// <summary>
        /// Shows the kind of licence on the licence group and the days it has left on the
        /// Remaining days button. Nothing is shown before the licence is loaded.
        /// </summary>
        public static void SetRibbonLicenceLabels()
        {
            AddinModule addin = AddinModule.CurrentInstance;
            if (addin.license == null)
                return;

            addin.LicenceGroup.Caption = LicenseHandler.IsTrialLicense() ? Notifications.TrialLicence : Notifications.FullLicence;
            addin.RemainingDays.Caption = string.Format(Notifications.RemainingDaysLabel, LicenseHandler.RemainingDays());
        }

        /// <summary>
        /// Reads Excel's version (15 is Excel 2013) and shows the add-in's version on the ribbon
        /// tab after its name, e.g. "RalteTra 1.2.0".
        /// </summary>
        public static void SetVersionAndTabCaption()
        {
            AddinModule addin = AddinModule.CurrentInstance;
            addin.ExcelVersion = (int)double.Parse(addin.ExcelApp.Version, CultureInfo.InvariantCulture);

            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddinModule));
            addin.RalteTraRibbon.Caption = resources.GetString("RalteTraRibbon.Caption") + " " + Helpers.Helpers.GetVersion();
        }
    }
}
