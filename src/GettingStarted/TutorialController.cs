/*
 * Keeps the tutorials that the active demo worksheet asks for and decides which one runs.
 * CheckIfDemoWorkbook turns sheet-activation handling on or off. Each activation stops the running
 * tutorial, rebuilds the tutorial map from the sheet's custom properties and may start a tutorial
 * at once. The Start methods walk the map and run the first tutorial whose eligibility check
 * passes. NextStep, CompleteTutorial and HideHighlight pass user actions on to the current
 * tutorial. One tutorial is tracked as current, and each start stops the previous one first.
 */
using System;
using System.Collections.Generic;
using AddinExpress.MSO;
using RalteTra.Forms.ReportSettings;
using RalteTra.Forms.VisualizationSettings.CommonForms;
using RalteTra.GettingStarted.Interfaces;
using RalteTra.GettingStarted.Tutorials;
using RalteTra.Helpers;
using RalteTra.VisualizationLogic;
using Excel = Microsoft.Office.Interop.Excel;

namespace RalteTra.GettingStarted
{
    public class TutorialController
    {
        /// <summary>
        /// Handed to every tutorial that LoadTutorials creates; replacing it through
        /// SetGettingStarted affects only tutorials built afterwards.
        /// </summary>
        private GettingStarted gettingStarted;

        #region Fields

        public bool DemoWorkbookOpened;
        public bool IsGettingStartedDemoWorkbookOpened;
        private Dictionary<string, Tutorial> tutorials;
        /// <summary>
        /// The tutorial last started or advanced; Stop and HideHighlight calls go to it.
        /// </summary>
        private Tutorial tutorial;
        /// <summary>
        /// Set to true when a demo workbook is detected during a workbook open; nothing here sets
        /// it back to false.
        /// </summary>
        public bool ShouldShowTutorialClosing;

        #endregion

        #region Constructor

        public TutorialController(GettingStarted gettingStarted)
        {
            this.gettingStarted = gettingStarted;
            tutorials = new Dictionary<string, Tutorial>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// For a demo workbook, the handler is removed before it is added, so repeated calls leave
        /// a single subscription. It is then run once by hand for the given worksheet, because no
        /// activation event fires for the sheet already showing. For any other workbook, the map is
        /// emptied and the handler removed, so later sheet changes start nothing.
        /// </summary>
        public void CheckIfDemoWorkbook(Excel.Workbook workbook, Excel._Worksheet worksheet, AddinExpress.MSO.ADXExcelAppEvents excelEvents, bool fromWorkbookOpen)
        {
            DemoWorkbookOpened = TutorialHelpers.IsDemoWorkbook(workbook);
            if (DemoWorkbookOpened)
            {
                IsGettingStartedDemoWorkbookOpened = TutorialHelpers.IsGettingStartedDemoWorkbook(workbook);
                excelEvents.SheetActivate -= ExcelEventsOnSheetActivate;
                excelEvents.SheetActivate += ExcelEventsOnSheetActivate;
                ExcelEventsOnSheetActivate(excelEvents, worksheet);
                if (fromWorkbookOpen)
                {
                    ShouldShowTutorialClosing = true;
                }
            }
            else
            {
                tutorials = new Dictionary<string, Tutorial>();
                excelEvents.SheetActivate -= ExcelEventsOnSheetActivate;
            }
        }

        private void ExcelEventsOnSheetActivate(object sender, object hostObj)
        {
            // With no active workbook, the current tutorial and the map are left as they are.
            if (WorkbookHelpers.GetActiveWorkbook() == null)
            {
                return;
            }

            // The running tutorial is stopped, closing its windows, before the reference to it is
            // dropped and the map replaced.
            CancelCurrentTutorial();
            
            tutorial = null;

            LoadTutorials(hostObj);

            // A tutorial starts at once only when the add-in's shared controller reports that a
            // tutorial has started; the start goes through that shared instance, not this one.
            if (Helpers.Helpers.IsTutorialStarted(AddinModule.CurrentInstance.tutorialController))
            {
                AddinModule.CurrentInstance.tutorialController.StartTutorialOnWorksheetActivate();
            }
        }

        /// <summary>
        /// Rebuilds the map for the activated sheet, adding entries in property-value order and
        /// ignoring unknown names. In the getting-started demo workbook, several cases first add an
        /// insert tutorial ahead of the main one. For example, FIRSTCHART adds INSERTFIRSTCHART and
        /// then FIRSTCHART.
        /// </summary>
        private void LoadTutorials(object hostObj)
        {
            tutorials = new Dictionary<string, Tutorial>();
            IEnumerable<string> tutorialsToPerform = TutorialHelpers.LoadTutorialsToPerform(hostObj);

            foreach (string tutorialName in tutorialsToPerform)
            {
                switch (tutorialName)
                {
                    case "WELCOME":
                        tutorials.Add(tutorialName, new WelcomeTutorial(gettingStarted));
                        break;
                    case "FIRSTCHART":
                        if (IsGettingStartedDemoWorkbookOpened)
                        {
                            tutorials.Add("INSERTFIRSTCHART", new InsertFirstChartTutorial(gettingStarted));
                        }
                        tutorials.Add(tutorialName, new FirstChartTutorial(gettingStarted));
                        break;
                    case "ABSOLUTEFORMAT":
                        tutorials.Add(tutorialName, new AbsoluteFormatTutorial(gettingStarted));
                        break;
                    case "STYLES":
                        tutorials.Add(tutorialName, new ChartStylesTutorial(gettingStarted));
                        break;
                    case "UPDATEVALUES":
                        tutorials.Add(tutorialName, new UpdateChartValuesTutorial(gettingStarted));
                        break;
                    case "DIFFERENCEHIGHLIGHT":
                        if (IsGettingStartedDemoWorkbookOpened)
                        {
                            tutorials.Add("INSERTTIMECHART", new InsertSecondChartTutorial(gettingStarted));
                        }
                        tutorials.Add(tutorialName, new DifferenceHighlightTutorial(gettingStarted));
                        break;
                    case "SINGLEHIGHLIGHT":
                        tutorials.Add(tutorialName, new SingleHighlightTutorial(gettingStarted));
                        break;
                    case "LOLIPOP":
                        tutorials.Add(tutorialName, new LolipopChartTutorial(gettingStarted));
                        break;
                    case "MOVECHART":
                        if (IsGettingStartedDemoWorkbookOpened)
                        {
                            tutorials.Add("INSERTMOVECHART", new InsertMoveChartTutorial(gettingStarted));
                        }
                        tutorials.Add(tutorialName, new MoveChartTutorial(gettingStarted));
                        break;
                    case "INSERTEMBEDDEDCHART":
                        if (IsGettingStartedDemoWorkbookOpened)
                        {
                            // The indexer is used because the INSERTEMBEDDEDCHART key is also
                            // written by the RELATIVEVARIANCE and EXPORTTOPOWERPOINT cases; a
                            // repeat overwrites the entry instead of throwing as Add would.
                            tutorials["INSERTEMBEDDEDCHART"] = new InsertEmbeddedChartTutorial(gettingStarted);
                        }
                        break;
                    case "RELATIVEVARIANCE":
                        if (IsGettingStartedDemoWorkbookOpened)
                        {
                            tutorials["INSERTEMBEDDEDCHART"] = new InsertEmbeddedChartTutorial(gettingStarted);
                        }
                        // RELATIVEVARIANCE itself gets no entry and adds two tutorials under other
                        // keys. EXPORTTOPOWERPOINT goes through the indexer, so a sheet that lists
                        // both names keeps one entry.
                        tutorials.Add("LIMITOUTLIERS", new LimitOutliersTutorial(gettingStarted));
                        tutorials["EXPORTTOPOWERPOINT"] = new ExportToPowerPointTutorial(gettingStarted);
                        break;
                    case "EXPORTTOPOWERPOINT":
                        if (IsGettingStartedDemoWorkbookOpened)
                        {
                            tutorials["INSERTEMBEDDEDCHART"] = new InsertEmbeddedChartTutorial(gettingStarted);
                        }
                        tutorials[tutorialName] = new ExportToPowerPointTutorial(gettingStarted);
                        break;
                    case "MULTIPLES":
                        if (IsGettingStartedDemoWorkbookOpened)
                        {
                            tutorials.Add("INSERTMULTIPLES", new InsertMultiplesTutorial(gettingStarted));
                        }
                        tutorials.Add(tutorialName, new ReportSettingsTutorial(gettingStarted));
                        break;
                    case "SCALECHARTS":
                        tutorials.Add(tutorialName, new ScaleChartsTutorial(gettingStarted));
                        break;
                    case "WATERFALLBREAK":
                        tutorials.Add(tutorialName, new WaterfallBreakTutorial(gettingStarted));
                        break;
                }
            }
        }

        /// <summary>
        /// Stops the current tutorial and starts the first eligible one, passing the chart's
        /// settings-buttons window, which is null when chart is null. If nothing is eligible, the
        /// stopped tutorial is still referenced as current.
        /// </summary>
        public void StartChartTutorial(Chart chart)
        {
            CancelCurrentTutorial();

            ChartSettingsButtons settingsButtons = chart?.chartSettingsButtons;

            foreach (Tutorial tutorial in tutorials.Values)
            {
                if (tutorial.ShouldPerform())
                {
                    this.tutorial = tutorial;
                    tutorial.StartTutorial(settingsButtons, this);
                    return;
                }
            }
        }

        /// <summary>
        /// Same selection as StartChartTutorial, but the tutorial is anchored to the report
        /// settings buttons window.
        /// </summary>
        public void StartReportTutorial(ReportSettingsButtons reportSettingsButtons)
        {
            CancelCurrentTutorial();

            foreach (Tutorial tutorial in tutorials.Values)
            {
                if (tutorial.ShouldPerform())
                {
                    this.tutorial = tutorial;
                    tutorial.StartTutorial(reportSettingsButtons, this);
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the activation-specific check. The current tutorial is stopped only once a
        /// candidate is found, so with no candidate the running one keeps going. No window is
        /// passed.
        /// </summary>
        public void StartTutorialOnWorksheetActivate()
        {
            foreach (Tutorial tutorial in tutorials.Values)
            {
                if (tutorial.ShouldPerformOnWorkbookActivate())
                {
                    CancelCurrentTutorial();
                    this.tutorial = tutorial;
                    tutorial.StartTutorial(null, this);
                    return;
                }
            }
        }

        /// <summary>
        /// Skips the current tutorial even if it is still eligible. For example, with WELCOME
        /// current and STYLES the only other eligible entry, STYLES starts.
        /// </summary>
        public void StartNextTutorial()
        {
            foreach (Tutorial tutorial in tutorials.Values)
            {
                if (tutorial.ShouldPerform() && tutorial != this.tutorial)
                {
                    CancelCurrentTutorial();
                    this.tutorial = tutorial;
                    tutorial.StartTutorial(null, this);
                    return;
                }
            }
        }

        /// <summary>
        /// Same effect as StopTutorial; used internally before switching tutorials.
        /// </summary>
        private void CancelCurrentTutorial()
        {
            tutorial?.Stop();
        }

        public void StopTutorial()
        {
            tutorial?.Stop();
        }

        #region Operations with tutorial steps

        /// <summary>
        /// Stops the current tutorial and makes the two-step tutorial that matches the opened
        /// window current, then shows its second step. If none matches, current becomes null and
        /// nothing is shown.
        /// </summary>
        public void NextStep(IReturnPosition window)
        {
            StopTutorial();
            TwoStepTutorial nextTutorial = GetTwoStepTutorialForWindow(window);
            tutorial = nextTutorial;
            nextTutorial?.NextStep(window, this);
        }

        /// <summary>
        /// Returns the first two-step tutorial that claims the window and is still eligible;
        /// tutorials of any other kind are never picked here.
        /// </summary>
        private TwoStepTutorial GetTwoStepTutorialForWindow(IReturnPosition window)
        {
            foreach (Tutorial tutorial in tutorials.Values)
            {
                if (tutorial is TwoStepTutorial)
                {
                    TwoStepTutorial twoStepTutorial = tutorial as TwoStepTutorial;
                    if (twoStepTutorial.IsCorrectTutorialForClickedWindow(window) && twoStepTutorial.ShouldPerform())
                    {
                        return twoStepTutorial;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Completes the first tutorial of type T, but leaves it alone while its ShouldPerform is
        /// false.
        /// </summary>
        public void CompleteTutorial<T>()
        {
            Tutorial tutorial = GetTutorial<T>();
            if (tutorial != null && tutorial.ShouldPerform())
            {
                tutorial.Complete();
            }
        }

        /// <summary>
        /// Matching uses is, so T may be a base type or an interface, and the first matching entry
        /// wins.
        /// </summary>
        private Tutorial GetTutorial<T>()
        {
            foreach (Tutorial tutorial in tutorials.Values)
            {
                if (tutorial is T)
                {
                    return tutorial;
                }
            }
            return null;
        }

        #endregion

        public void SetGettingStarted(GettingStarted newGettingStarted)
        {
            gettingStarted = newGettingStarted;
        }

        /// <summary>
        /// Passes the call to whichever kind the current tutorial is; a null current or any other
        /// kind ignores it. Only two-step tutorials use the sender.
        /// </summary>
        public void HideHighlight<T>(Object sender)
        {
            (tutorial as TwoStepTutorial)?.HideHighlight<T>(sender);
            (tutorial as MultiStepTutorial)?.HideHighlight<T>();
        }

        public Tutorial GetCurrentTutorial()
        {
            return tutorial;
        }

        #endregion

    }
}
