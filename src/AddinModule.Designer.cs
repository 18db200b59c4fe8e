namespace RalteTra
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using AddinExpress.MSO;
    using Glossary;
    using Settings;
    using Standards;
    using System.Windows.Forms;
    using VisualizationLogic;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using Localizations;
    using Exporting;
    using Helpers;
    using System.Runtime.InteropServices;
    using ExcelHandlers;
    using Forms;
    using ExcelHandlers.EventHandlers;
    using Logging;
    using LogicNP.CryptoLicensing;
    using Forms.Licence;
    using Forms.VisualizationSettings.CommonForms;
    using GettingStarted;
    using EventHandlers = ExcelHandlers.EventHandlers;
    using Tutorials = GettingStarted.Tutorials;
    using Style = Standards.Style;

    /// <summary>
    /// Add-in Express Add-in Module
    /// </summary>
    [GuidAttribute("27771573-4F24-4DB4-91FD-230BB5E47436"), ProgId("RalteTra.AddinModule"), ComVisible(true)]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        public UserSettings userSettings;
        public bool disableUdfCalculations;
        public Dictionary<int, Chart> visualizations;
        public Dictionary<int, Reporting.Report> reports;
        public int lastSelectedReport = -1;
        public Chart lastNonDeactivatedChart;
        public Forms.ReportSettings.ReportSettingsButtons reportSettingsButtons;
        public bool BeforeClose;
        public Glossary.Glossary Glossary;
        public ObservableCollection<Style> Styles { get; set; }
        public List<string> scenarioAliases;
        public Standards.Style defaultStyle;
        public Style DefaultStyle
        {
            get { return defaultStyle; }
            set
            {
                defaultStyle = value;
                scenarioAliases = StyleHelpers.LoadScenarioAliases();
            }
        }
        public Microsoft.Office.Interop.PowerPoint.Presentation powerPointPresentation;
        public Microsoft.Office.Interop.PowerPoint.Application powerPointApp;

        public bool triggerChartEvents = true;

        public Microsoft.Office.Interop.Excel.Worksheet LastDeactivatedWorksheet;
        public Microsoft.Office.Interop.Excel.Worksheet LastActivatedWorksheet;
        public Microsoft.Office.Interop.Excel.Workbook LastActiveWorkbook;
        
        public bool WorksheetMoved;
        public bool IsNewerDocument { get; set; }
        public bool IsSharePointDocument { get; set; }
        public bool IsStaticExportDocument { get; set; }
        
        public DateTime start;
        public DateTime lastUdfCall;
        public List<Reporting.Ratio> ratios;

        public System.Globalization.NumberFormatInfo CurrentNumberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;

        public int dpiX;
        public int dpiY;
        public double CurrentZoomRatio;
        public bool ProtectedViewDisabled;
        public Helpers.ChartMover ChartMover;
        public Helpers.ReportMover ReportMover;

        public int ExcelVersion;

        private ADXRibbonMenu HelpMenu;
        private ADXRibbonButton GettingStarted;
        private ADXRibbonButton UsersManual;
        private ADXRibbonMenu LanguageMenu;
        private ADXRibbonButton Slovensko;
        public CryptoLicense license;
        private ADXRibbonButton English;
        private ADXRibbonButton Deutsch;
        private ADXBackstageView BackStageEventController;
        private ADXRibbonButton Espanol;
        public bool showNamedRanges = false;
        private ADXRibbonButton AddPage;
        public List<string> MissingStyles;
        public bool showStyleLoadError;
        public bool versionUpdated = false;
        public RalteTra.ExcelHandlers.CalculationEngineChecker calculationEngineChecker;
        public string startupLanguage;
        private ADXRibbonItem PY;
        private ADXRibbonItem ACT;
        private ADXRibbonItem FC;
        private ADXRibbonItem TGT;
        private ADXRibbonItem Delta;
        private ADXRibbonItem Sum;
        private ADXRibbonItem Arrow1;
        private ADXRibbonItem Arrow2;
        private ADXRibbonItem Arrow3;
        private ADXRibbonItem Arrow4;
        private ADXRibbonItem Arrow5;
        private ADXRibbonItem Arrow6;
        private ADXRibbonItem Arrow7;
        private ADXRibbonItem Arrow8;
        private ADXRibbonItem Average;
        private ADXRibbonItem Comment11;
        private ADXRibbonItem Comment12;
        private ADXRibbonItem Dot;
        public ADXTaskPane notificationPane;
        private ADXRibbonMenu SlideSize;
        private ADXRibbonCheckBox Standard;
        private ADXRibbonCheckBox Widescreen;
        private ADXRibbonButton Hrvatski;
        private ADXRibbonMenuSeparator ExportFormatSeparator;
        private ADXRibbonMenuSeparator ExportOptionsSeparator;
        private ADXRibbonButton Portugese;
        private ADXRibbonButton Russian;
        private ADXRibbonMenu Align;
        private ADXRibbonButton Publish;
        private ADXRibbonButton SupportCenter;
        public ADXTaskPane staticExportPane;
        public ADXRibbonGroup TutorialsGroup;
        public ADXRibbonButton tutorialsButton;
        private ADXRibbonButton Polski;
        private ADXRibbonButton ApplyStyle;
        public TutorialController tutorialController;

        public ADXRibbonGroup VisualizeGroup;
        public ADXRibbonTab RalteTraRibbon;
        public ADXRibbonButton Variance;
        public ADXRibbonGroup StyleGroup;
        public ADXRibbonGroup ReportingGroup;
        public ADXRibbonMenuSeparator Horizontal;
        public ADXRibbonButton AlignLeft;
        public ADXRibbonButton AlignRight;
        public ADXRibbonMenuSeparator Vertical;
        public ADXRibbonButton AlignTop;
        public ADXRibbonButton AlignBottom;
        public ADXRibbonButton DistributeHorizontally;
        public ADXRibbonButton DistributeVertically;
        public ADXRibbonButton Time;
        public ADXRibbonButton PartToWhole;
        public ADXRibbonButton Contribution;
        public ADXRibbonButton Correlation;
        public ADXRibbonButton Structure;
        public ADXRibbonGroup InfoGroup;
        public ADXRibbonButton About;
        public ADXRibbonButton Portfolio;
        public ADXExcelAppEvents ExcelEvents;
        public ADXRibbonSplitButton Group;
        public ADXRibbonMenu GroupMenu;
        public ADXRibbonMenuSeparator GroupSeparator;
        public ADXRibbonButton SmallMultiples;
        public ADXRibbonMenuSeparator UngroupSeparator;
        public ADXRibbonButton Ungroup;
        public ADXRibbonButton EditStyle;
        public ADXRibbonButton EditGlossary;
        public ADXRibbonButton SynchronizedGroup;
        public ADXRibbonGroup ShareGroup;
        public ADXRibbonButton Print;
        public ADXRibbonDropDown DefaultStyleCombo;
        public ADXRibbonLabel StyleLabel;
        public ADXRibbonSplitButton Export;
        private ADXRibbonMenu ExportOptions;
        public ADXRibbonButton ExportToPowerPoint;
        public ADXRibbonButton ExportToPdf;
        public ADXRibbonButton ExportToWebPage;
        public ADXRibbonButton ExportToPicture;
        private ADXRibbonButton ExportToExcel;
        private ADXRibbonButton Excel2003Workbook;
        private ADXRibbonButton LanguageSelection;
        private ADXRibbonMenuSeparator DistributeSeparator;
        private System.Windows.Forms.ImageList SmallIcons;
        private System.Windows.Forms.ImageList BigIcons;
        private ADXRibbonLabel adxRibbonLabel1;
        private ADXRibbonButton ApplyGlossary;
        private ADXRibbonButton ExportToPowerPointWithLinks;
        private ADXRibbonGallery Comment;
        private ADXRibbonItem adxRibbonItem1;
        private System.Windows.Forms.ImageList CommentsIcons;
        private ADXRibbonItem Comment1;
        private ADXRibbonItem Comment2;
        private ADXRibbonItem Comment3;
        private ADXRibbonItem Comment4;
        private ADXRibbonItem Comment5;
        private ADXRibbonItem Comment6;
        private ADXRibbonItem Comment7;
        private ADXRibbonItem Comment8;
        private ADXRibbonItem Comment9;
        private ADXRibbonItem Comment10;
        private ADXRibbonButton NewPresentation;
        public ADXRibbonButton FullScreen;
        private ADXKeyboardShortcut adxKeyboardShortcutFullScreen;
        private ADXRibbonButton Chinese;
        public ADXRibbonGroup LicenceGroup;
        public ADXRibbonButton Activate;
        public ADXRibbonButton Buy;
        public ADXRibbonButton RemainingDays;
        private ADXRibbonButton Italian;
        private ADXRibbonButton French;
        public Forms.Export.FullScreenModeToolbar fullScreenToolbar;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The Constructor
        /// </summary>
        public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeComponent();
        }

        /// <summary>
        /// The available CurrentInstance property returns the current add-in instance:
        /// </summary>
        public static AddinModule CurrentInstance
        {
            get { return ADXAddinModule.CurrentInstance as AddinModule; }
        }

        /// <summary>
        /// The ExcelApp property returns the current Excel application instance:
        /// </summary>
        public Microsoft.Office.Interop.Excel._Application ExcelApp
        {
            get { return HostApplication as Microsoft.Office.Interop.Excel._Application; }
        }

        private void AddinModule_AddinStartupComplete(object sender, System.EventArgs e)
        {
            // Called after the add-in has been completely loaded 
            // and initizalized.
            LogHelper.SetLogger(new Logging.FileLogger());
            EventHandleWrapper.HandleEvent(EventHandlers.AfterStartupCompleteHandler.Handle, false, "After startup complete", true);
        }

        public void DisableZebra()
        {
            try
            {
                EnableButtons(false);
                DisableEvents();
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }
        }

        public void DisableEvents()
        {
            ExcelEvents.AfterCalculate -= ExcelEvents_AfterCalculate;
            ExcelEvents.SheetActivate -= ExcelEvents_SheetActivate;
            ExcelEvents.SheetDeactivate -= ExcelEvents_SheetDeactivate;
            if (!IsNewerDocument & !IsStaticExportDocument)
            {
                ExcelEvents.WorkbookActivate -= ExcelEvents_WorkbookActivate;
            }
            ExcelEvents.WorkbookDeactivate -= ExcelEvents_WorkbookDeactivate;
            ExcelEvents.WorkbookOpen -= ExcelEvents_WorkbookOpen;
            ExcelEvents.CommandBarsUpdate -= ExcelEvents_CommandBarsUpdate;
            ExcelEvents.SheetBeforeDelete -= ExcelEvents_SheetBeforeDelete;
        }

        public void EnableZebra()
        {
            try
            {
                EnableButtons(true);
                EnableEvents();
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }
        }

        internal void EnableEvents()
        {
            ExcelEvents.AfterCalculate += ExcelEvents_AfterCalculate;
            ExcelEvents.SheetActivate += ExcelEvents_SheetActivate;
            ExcelEvents.SheetDeactivate += ExcelEvents_SheetDeactivate;
            if (!IsNewerDocument & !IsStaticExportDocument)
            {
                ExcelEvents.WorkbookActivate += ExcelEvents_WorkbookActivate;
            }
            ExcelEvents.WorkbookDeactivate += ExcelEvents_WorkbookDeactivate;
            ExcelEvents.WorkbookOpen += ExcelEvents_WorkbookOpen;
            ExcelEvents.CommandBarsUpdate += ExcelEvents_CommandBarsUpdate;
            ExcelEvents.SheetBeforeDelete += ExcelEvents_SheetBeforeDelete;
        }

        void EnableButtons(bool enable)
        {
            StyleLabel.Enabled = enable;
            Structure.Enabled = enable;
            Time.Enabled = enable;
            PartToWhole.Enabled = enable;
            Variance.Enabled = enable;     
            Contribution.Enabled = enable;
            Group.Enabled = enable;
            AddPage.Enabled = enable;
            Align.Enabled = enable;
            Export.Enabled = enable;
            Publish.Enabled = enable;
            Print.Enabled = enable;
            DefaultStyleCombo.Enabled = enable;
            EditStyle.Enabled = enable;
            LanguageMenu.Enabled = enable;
            EditGlossary.Enabled = enable;
            ApplyGlossary.Enabled = enable;
            Comment.Enabled = enable;
            GettingStarted.Enabled = enable;
            ApplyStyle.Enabled = enable;
            FullScreen.Enabled = enable;
        }

        public void LocalizeRibbon()
        {
            SetCurrentThreadCulture();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddinModule));

            resources.ApplyResources(RalteTraRibbon, "RalteTraRibbon");
            resources.ApplyResources(VisualizeGroup, "VisualizeGroup");
            resources.ApplyResources(Structure, "Structure");
            resources.ApplyResources(Time, "Time");
            resources.ApplyResources(PartToWhole, "PartToWhole");
            resources.ApplyResources(Variance, "Variance");
            resources.ApplyResources(Contribution, "Contribution");
            resources.ApplyResources(Correlation, "Correlation");
            resources.ApplyResources(Portfolio, "Portfolio");

            resources.ApplyResources(ReportingGroup, "ReportingGroup");
            resources.ApplyResources(Group, "Group");
            resources.ApplyResources(GroupMenu, "GroupMenu");
            resources.ApplyResources(GroupSeparator, "GroupSeparator");
            resources.ApplyResources(SmallMultiples, "SmallMultiples");
            resources.ApplyResources(SynchronizedGroup, "SynchronizedGroup");
            resources.ApplyResources(UngroupSeparator, "UngroupSeparator");
            resources.ApplyResources(Ungroup, "Ungroup");
            resources.ApplyResources(Comment, "Comment");
            resources.ApplyResources(AddPage, "AddPage");
            resources.ApplyResources(Align, "Align");
            resources.ApplyResources(Horizontal, "Horizontal");
            resources.ApplyResources(AlignLeft, "AlignLeft");
            resources.ApplyResources(AlignRight, "AlignRight");
            resources.ApplyResources(Vertical, "Vertical");
            resources.ApplyResources(AlignTop, "AlignTop");
            resources.ApplyResources(AlignBottom, "AlignBottom");
            resources.ApplyResources(DistributeHorizontally, "DistributeHorizontally");
            resources.ApplyResources(DistributeVertically, "DistributeVertically");
            resources.ApplyResources(DistributeSeparator, "DistributeSeparator");

            resources.ApplyResources(ShareGroup, "ShareGroup");
            resources.ApplyResources(Export, "Export");
            resources.ApplyResources(ExportFormatSeparator, "ExportFormatSeparator");
            resources.ApplyResources(ExportOptions, "ExportToExcel2003");
            resources.ApplyResources(ExportToPowerPoint, "ExportToPowerPoint");
            resources.ApplyResources(ExportToPowerPointWithLinks, "ExportToPowerPointWithLinks");
            resources.ApplyResources(ExportToPdf, "ExportToPdf");
            resources.ApplyResources(ExportToExcel, "ExportToExcel");
            resources.ApplyResources(ExportOptionsSeparator, "ExportOptionsSeparator");
            resources.ApplyResources(NewPresentation, "NewPresentation");
            resources.ApplyResources(Publish, "Publish");
            resources.ApplyResources(Print, "Print");

            resources.ApplyResources(StyleGroup, "StyleGroup");
            resources.ApplyResources(DefaultStyleCombo, "DefaultStyleCombo");
            resources.ApplyResources(EditStyle, "EditStyle");
            resources.ApplyResources(StyleLabel, "StyleLabel");
            resources.ApplyResources(EditGlossary, "EditGlossary");
            resources.ApplyResources(ApplyGlossary, "ApplyGlossary");

            resources.ApplyResources(InfoGroup, "InfoGroup");
            resources.ApplyResources(HelpMenu, "HelpMenu");
            resources.ApplyResources(UsersManual, "UsersManual");
            resources.ApplyResources(GettingStarted, "GettingStarted");
            resources.ApplyResources(LanguageMenu, "LanguageMenu");
            resources.ApplyResources(About, "About");
            resources.ApplyResources(Activate, "Activate");

            resources.ApplyResources(SlideSize, "SlideSize");
            resources.ApplyResources(Standard, "Standard");
            resources.ApplyResources(Widescreen, "Widescreen");
            resources.ApplyResources(SupportCenter, "SupportCenter");
            resources.ApplyResources(ApplyStyle, "ApplyStyle");
            resources.ApplyResources(FullScreen, "FullScreen");
            resources.ApplyResources(Buy, "Buy");

            EventHandlers.AfterStartupCompleteHandler.SetRibbonLicenceLabels();
        }

        private void SetCurrentThreadCulture()
        {
            startupLanguage = userSettings.Language;
            switch (startupLanguage) 
            {
                case "de-DE":
                    LanguageMenu.Image = 0;
                    break;
                case "sl-SI":
                    LanguageMenu.Image = 2;
                    break;
                case "es-ES":
                    LanguageMenu.Image = 7;
                    break;
                case "hr-HR":
                    LanguageMenu.Image = 8;
                    break;
                case "pt":
                    LanguageMenu.Image = 9;
                    break; 
                case "ru":
                    LanguageMenu.Image = 10;
                    break;
                case "pl-PL":
                    LanguageMenu.Image = 12;
                    break;
                case "zh":
                    LanguageMenu.Image = 17;
                    break;
                case "it-IT":
                    LanguageMenu.Image = 31;
                    break;
                case "fr-FR":
                    LanguageMenu.Image = 32;
                    break;
                default:
                    LanguageMenu.Image = 1;
                    break;
            }
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(userSettings.Language);
        }

        #region Visualize Ribbon

        private void Structure_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            new Forms.ChartInsertion.InsertStructureAnalysis().Show();
        }

        private void Time_OnClick(object sender, IRibbonControl control, bool pressed)
        {           
            if (tutorialController.IsGettingStartedDemoWorkbookOpened)
            {
                Tutorials.InsertSecondChartTutorial insertSecondChartTutorial = tutorialController.GetCurrentTutorial() as Tutorials.InsertSecondChartTutorial;
                if (insertSecondChartTutorial != null)
                {
                    if (insertSecondChartTutorial.IsSecondStep)
                    {
                        insertSecondChartTutorial.NextStep();
                    }
                }
            }
            new Forms.ChartInsertion.InsertTimeAnalysis().Show();
        }

        private void Variance_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (tutorialController.IsGettingStartedDemoWorkbookOpened)
            {
                MultiStepTutorial currentTutorial = tutorialController?.GetCurrentTutorial() as MultiStepTutorial;
                if (currentTutorial is Tutorials.InsertFirstChartTutorial ||
                    currentTutorial is Tutorials.InsertMoveChartTutorial ||
                    currentTutorial is Tutorials.InsertEmbeddedChartTutorial)
                {
                    if (currentTutorial.IsSecondStep)
                    {
                        currentTutorial.NextStep();
                    }
                }
            }

            new Forms.ChartInsertion.InsertVarianceAnalysis().Show();
        }

        private void Contribution_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (tutorialController.IsGettingStartedDemoWorkbookOpened)
            {
                MultiStepTutorial currentTutorial = tutorialController?.GetCurrentTutorial() as MultiStepTutorial;
                if ((currentTutorial is Tutorials.ScaleChartsTutorial ||
                    currentTutorial is Tutorials.InsertMultiplesTutorial ||
                    currentTutorial is Tutorials.WaterfallBreakTutorial) && currentTutorial.IsSecondStep)
                {
                    currentTutorial.NextStep();
                }
                else if (currentTutorial is Tutorials.ScaleChartsTutorial && currentTutorial?.CurrentStep?.Name == "Step6")
                {
                    currentTutorial.NextStep();
                }
            }
            new Forms.ChartInsertion.InsertContributionAnalysis().Show();
        }

        private void PartToWhole_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            new Forms.ChartInsertion.InsertPartToWholeAnalsyis().Show();
        }

        private void Portfolio_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            Controller.Controller.InsertVisualization(ChartTask.Portfolio, ChartShape.Bubble, ChartOrientation.Vertical, true, ChartOptions.None);
        }

        #endregion
                
        #region Reporting Ribbon

        private void ScaledGroup_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Scale charts.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            if (tutorialController.IsGettingStartedDemoWorkbookOpened)
            {
                Tutorials.ScaleChartsTutorial scaleChartsTutorial = tutorialController.GetCurrentTutorial() as Tutorials.ScaleChartsTutorial;
                if (scaleChartsTutorial != null)
                {                
                    if (scaleChartsTutorial.CurrentStep?.Name == "Step11")
                    {
                        scaleChartsTutorial.NextStep();
                    }
                }
            }

            ReportHelpers.GroupObjects(Reporting.ReportType.ScaleGroup, false);
        }

        private void SmallMultiples_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Create small multiples.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            try
            {
                triggerChartEvents = false;
                ReportHelpers.CreateSmallMultiples(false, null)?.Layout();
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }
            finally
            {
                triggerChartEvents = true;
            }
        }

        private void Ungroup_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Ungroup.");
            if (WorkbookHelpers.NoWorkbookOpened()) return; 

            ExcelState excelState = new ExcelState();
            try
            {
                excelState.DisableCalulationsAndScreenUpdating();

                Reporting.Report report = ReportHelpers.GetReportFromChildElement();
                report?.Ungroup();
            }
            catch (Exception exception)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(exception));
            }
            finally
            {
                excelState.RestoreCalculationsAndScreenUpdating();
            }
        }

        private void Comment_OnAction(object sender, IRibbonControl Control, string selectedId, int selectedIndex)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Insert a comment.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            Reporting.Commenting.InsertAComment(selectedIndex);
        }

        private void DefaultStyleCombo_OnAction(object sender, IRibbonControl Control, string selectedId, int selectedIndex)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Change default style.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            DefaultStyle = Styles[DefaultStyleCombo.SelectedItemIndex];
            userSettings.LastStyle = defaultStyle.Name;
        }

        private void AlignLeft_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Align left.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            new Reporting.Layouting.AlignLayouter().Layout(Microsoft.Office.Core.MsoAlignCmd.msoAlignLefts);
        }

        private void AlignRight_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Alight right.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            new Reporting.Layouting.AlignLayouter().Layout(Microsoft.Office.Core.MsoAlignCmd.msoAlignRights);
        }

        private void AlignTop_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Align top.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            new Reporting.Layouting.AlignLayouter().Layout(Microsoft.Office.Core.MsoAlignCmd.msoAlignTops);
        }

        private void AlignBottom_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Align bottom.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            new Reporting.Layouting.AlignLayouter().Layout(Microsoft.Office.Core.MsoAlignCmd.msoAlignBottoms);
        }

        private void DistributeHorizontally_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Distribute horizontally.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            new Reporting.Layouting.DistributeLayouter().Layout(Microsoft.Office.Core.MsoDistributeCmd.msoDistributeHorizontally);
        }

        private void DistributeVertically_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Distribute vertically.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            new Reporting.Layouting.DistributeLayouter().Layout(Microsoft.Office.Core.MsoDistributeCmd.msoDistributeVertically);
        }

        private void FullScreen_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Show full screen");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            ShowFullScreen();
        }

        private void adxKeyboardShortcutFullScreen_Action(object sender)
        {
            if (CurrentInstance.ExcelApp.DisplayFullScreen) return;

            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Show full screen shortcut");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            ShowFullScreen();
        }

        private void ShowFullScreen()
        {
            if (WorksheetHelpers.IsExcelInEditModeCheckViaMenu())
            {
                new Forms.MessageBox(Notifications.ExitEditModeBeforePresenting).ShowDialog();
                return;
            }
            fullScreenToolbar = new Forms.Export.FullScreenModeToolbar();
            fullScreenToolbar.SetFullScreenAndShow();
        }

        #endregion

        #region Export and Publish Ribbon

        private void ExportToPowerPoint_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Export to PowerPoint.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            if (tutorialController.IsGettingStartedDemoWorkbookOpened)
            {
                MultiStepTutorial exportToPowerPointTutorial = tutorialController.GetCurrentTutorial() as MultiStepTutorial;
                if (exportToPowerPointTutorial is Tutorials.ExportToPowerPointTutorial)
                {
                    if (exportToPowerPointTutorial.IsSecondStep)
                    {
                        exportToPowerPointTutorial.NextStep();
                    }
                }
            }
            Exporter.Export(new PowerPointExporter(false, userSettings.SlideSize));

        }

        private void ExporToPowerPointWithLinks_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Export to PowerPoint with links.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            if (tutorialController.IsGettingStartedDemoWorkbookOpened)
            {
                MultiStepTutorial exportToPowerPointTutorial = tutorialController.GetCurrentTutorial() as MultiStepTutorial;
                if (exportToPowerPointTutorial is Tutorials.ExportToPowerPointTutorial)
                {
                    if (exportToPowerPointTutorial.IsSecondStep)
                    {
                        exportToPowerPointTutorial.NextStep();
                    }
                }
            }
            Exporter.Export(new PowerPointExporter(true, userSettings.SlideSize));           
        }

        private void ExportToPdf_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Export to PDF.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            Exporter.Export(new PDFExporter());
        }

        private void SharePointPublish_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Publish to SharePoint.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            if (RalteTra.SharePoint.SharePointImporter.IsSharePointDocument())
            {
                new Forms.MessageBox(Notifications.OpeningPublishedDocument).ShowDialog();
            }
            else
            {
                new Forms.SharePoint.SharePointPublish().ShowDialog();
            }
        }

        private void ExportToExcel_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Export to static Excel.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            StaticExcelExporter.Export();
        }

        private void NewPresentation_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Start new presentation.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            powerPointPresentation = null;
            powerPointApp = null;

            new Forms.MessageBox(Notifications.StartNewPresentation).ShowDialog();
        }

        private void Standard_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set presentation size to standard.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            SlideSizeValueChanged(Exporting.SlideSize.Standard);
        }

        private void Widescreen_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set presentation size to widescreen.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            SlideSizeValueChanged(Exporting.SlideSize.Widescreen);
        }

        void SlideSizeValueChanged(SlideSize slideSize)
        {
            userSettings.SlideSize = slideSize;
            SetSlideSizeValues();
        }

        public void SetSlideSizeValues()
        {
            Standard.Pressed = false;
            Widescreen.Pressed = false;

            switch (userSettings.SlideSize)
            {
                case Exporting.SlideSize.Standard:
                    Standard.Pressed = true;
                    break;
                case Exporting.SlideSize.Widescreen:
                    Widescreen.Pressed = true;
                    break;
                default:
                    Standard.Pressed = true;
                    break;
            }
        }

        private void Print_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Print.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            try
            {
                ExcelApp.Dialogs[Microsoft.Office.Interop.Excel.XlBuiltInDialog.xlDialogPrint].Show(Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch (Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Problem with printing." + Helpers.Helpers.FormatExceptionMessage(ex));
            }
        }

        #endregion

        #region Style group

        void Style_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Edit styles.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            HideWindows();
            ChartMover.CancelMove();

            new Forms.Standards.Style().ShowDialog();

            userSettings.LastStyle = defaultStyle.Name;
            EventHandlerHelpers.LoadStyleCombo();
        }

        private void ApplyStyle_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Apply Style.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;
            new Forms.Standards.ApplyStyle().ShowDialog();
        }

        private void AddPage_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Add page.");
            if (WorkbookHelpers.NoWorkbookOpened()) return;

            new AddPage().Add();
        }

        private static void HideWindows()
        {
            ChartSettingsButtons activeChartSettingsButtons = ChartHelpers.GetActiveChart()?.chartSettingsButtons;
            if (activeChartSettingsButtons != null)
            {
                activeChartSettingsButtons.HideAllWindows();
                activeChartSettingsButtons.ClearButtonBackgrounds();
            }
        }

        #endregion

        #region Glossary Group

        private void ApplyGlossary_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            new Forms.Glossary.DynamicGlossary(false).ShowDialog();
        }

        private void Glossary_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            new Forms.Glossary.DynamicGlossary(true).ShowDialog();
        }

        #endregion

        #region Info Tab

        private void About_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "About.");
            new Forms.Help.About().ShowDialog();
        }

        private void UsersManual_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Users manual.");
            System.Diagnostics.Process.Start("http://support.vendor.example/manual/?currentVersion=" + Helpers.Helpers.GetVersion());
        }

        private void SupportCenter_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Support center.");
            System.Diagnostics.Process.Start("http://support.vendor.example/");
        }

        private void GettingStarted_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Getting started.");
            if (this.userSettings != null)
            {
                this.userSettings.ResetGettingStarted();
                this.tutorialController.SetGettingStarted(this.userSettings.gettingStarted);
            }
            string path = System.IO.Path.Combine(Helpers.FilesystemHelpers.GetInstallDirectoryPath(), "Tutorials\\RalteTra_GettingStarted.xlsx");

            if (System.IO.File.Exists(path))
            {
                try
                {
                    this.ExcelApp.Workbooks.Open(path);
                }
                catch (Exception ex)
                {
                    LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Could not open demo workbook " + path);
                    LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
                }
            }
            else
            {
                new Forms.MessageBox(Notifications.DemoFileMissing).ShowDialog();
            }
        }

        private void tutorialsButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (this.userSettings != null)
            {
                this.userSettings.ResetGettingStarted();
                this.tutorialController.SetGettingStarted(this.userSettings.gettingStarted);
            }
            string path = System.IO.Path.Combine(Helpers.FilesystemHelpers.GetInstallDirectoryPath(), "Tutorials\\RalteTra_GettingStarted.xlsx");

            if (System.IO.File.Exists(path))
            {
                try
                {
                    this.ExcelApp.Workbooks.Open(path);
                }
                catch (Exception ex)
                {
                    LogHelper.Write(DebugLogger.LogOutput.Exceptions, "Could not open demo workbook " + path);
                    LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
                }
            }
            else
            {
                new Forms.MessageBox(Notifications.DemoFileMissing).ShowDialog();
            }
        }

        private void Slovensko_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language sl-SI.");
            SetLanguage("sl-SI");
        }
        
        private void English_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language en-US.");
            SetLanguage("en-US");
        }

        private void Deutch_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language de-DE.");
            SetLanguage("de-DE");
        }

        private void Espanol_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language es-ES.");
            SetLanguage("es-ES");
        }

        private void Hrvatski_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language hr-HR.");
            SetLanguage("hr-HR");
        }

        private void Portugese_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language pt.");
            SetLanguage("pt");
        }

        private void Russian_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language ru.");
            SetLanguage("ru");
        }

        private void Polski_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language pl-PL.");
            SetLanguage("pl-PL");
        }

        private void Chinese_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language zh.");
            SetLanguage("zh");
        }

        private void Italian_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language it-IT.");
            SetLanguage("it-IT");
        }

        private void French_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Set language fr-FR.");
            SetLanguage("fr-FR");
        }

        private void SetLanguage(string languageCode)
        {
            Helpers.Helpers.SetLanguage(languageCode);
            LocalizeRibbon();
        }

        private void Activate_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Activate.");
            AddinModule.StartActivation();
        }

        public static void StartActivation()
        {
            WelcomeScreenSwitcher SignIn = new WelcomeScreenSwitcher();
            SignIn.Navigate(new Activate(), true);
            SignIn.ShowDialog();
        }

        private void Buy_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            LogHelper.Write(DebugLogger.LogOutput.RibbonAction, "Buy.");
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://shop.vendor.example/buy"));
        }

        private void RemainingDays_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            new Forms.Help.MessageBoxWithLink("RalteTra " + LicenceGroup.Caption, RemainingDays.Caption, "mailto:support@vendor.example", "support@vendor.example").ShowDialog();
        }

        #endregion

        #region Event Handling        

        void ExcelEvents_CommandBarsUpdate(object sender, System.EventArgs e)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.CommandbarsOnUpdateHandler.Handle, true, "Commandbars on update", false);
        }

        void ExcelEvents_WorkbookOpen(object sender, object hostObj)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.WorkbookOpenHandler.Handle, true, "Workbook open " + WorkbookHelpers.GetActiveWorkbookName(), true);
        }

        void ExcelEvents_WorkbookActivate(object sender, object hostObj)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.WorkbookActivateHandler.Handle, true, "Workbook activate " + WorkbookHelpers.GetActiveWorkbookName(), true);
        }

        void ExcelEvents_SheetActivate(object sender, object hostObj)
        {
            if (!BeforeClose)
            {
                Helpers.Helpers.ReleaseComObject(LastActivatedWorksheet);
                LastActivatedWorksheet = hostObj as Microsoft.Office.Interop.Excel.Worksheet;               
            }
            EventHandleWrapper.HandleEvent(EventHandlers.SheetActivateHandler.Handle, true, "Sheet activate: " + WorksheetHelpers.GetActiveWorksheetName(), true);
        }

        void ExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            try
            {
                Helpers.Helpers.ReleaseComObject(LastDeactivatedWorksheet);
                LastDeactivatedWorksheet = hostObj as Microsoft.Office.Interop.Excel.Worksheet;
                EventHandleWrapper.HandleEvent(EventHandlers.SheetDeactivateHandler.Handle, true, "Sheet deactivate: " + LastDeactivatedWorksheet?.Name, true);
            }
            catch(Exception ex)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.Helpers.FormatExceptionMessage(ex));
            }
        }

        void ExcelEvents_SheetBeforeDelete(object sender, object sheet)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.SheetBeforeDeleteHandler.Handle, true, "Sheet before delete:" + WorksheetHelpers.GetActiveWorksheetName(), true);
        }

        void ExcelEvents_WorkbookDeactivate(object sender, object hostObj)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.WorkbookDeactivateHandler.Handle, true, "Workbook deactivate " + WorkbookHelpers.GetActiveWorkbookName(), true);
        }

        void ExcelEvents_AfterCalculate(object sender, System.EventArgs e)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.AfterCalculateHandler.Handle, true, "After calculate", false);
        }

        void ExcelEvents_SheetSelectionChange(object sender, object sheet, object range)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.SheetSelectionChangeHandler.Handle, true, "Selection change", true);
        }

        void ExcelEvents_WorkbookBeforeClose(object sender, AddinExpress.MSO.ADXHostBeforeActionEventArgs e)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.WorkbookBeforeCloseHandler.Handle, true, "Workbook before close: " + WorkbookHelpers.GetActiveWorkbookName(), true);
            IfNeededShowTutorialClosing(e);
        }

        private void IfNeededShowTutorialClosing(AddinExpress.MSO.ADXHostBeforeActionEventArgs e)
        {
            if (e.HostObject is Microsoft.Office.Interop.Excel.Workbook & Helpers.Helpers.IsTutorialStarted(tutorialController) && tutorialController.ShouldShowTutorialClosing)
            {
                new Forms.GettingStarted.TutorialClosing().ShowDialog();
                tutorialController.ShouldShowTutorialClosing = false;
            }
        }

        void AddinModule_AddinFinalize(object sender, System.EventArgs e)
        {
            EventHandleWrapper.HandleEvent(src.ExcelHandlers.EventHandlers.AddinFinalizeHandler.Handle, false, "Addin finalize", true);
        }

        void BackStage_OnShow(object sender, object context)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.BackStageOnShowHandler.Handle, true, "Backstage on show", true);
        }

        void BackStage_OnHide(object sender, object context)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.BackstageOnHideHandler.Handle, true, "Backstage on hide", true);
        }

        void ExcelEvents_ProtectedViewWindowBeforeClose(object sender, AddinExpress.MSO.ADXExcelProtectedViewWindowBeforeCloseEventArgs e)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.ProtectedViewBeforeCloseHandler.Handle, true, "Protected view before close", true);
        }

        private void AddinModule_AddinBeginShutdown(object sender, System.EventArgs e)
        {
            EventHandleWrapper.HandleEvent(EventHandlers.AddinBeginShutdownHandler.Handle, true, "Begin shutdown", true);
        }

        #endregion

        public void InsertChart(ChartTask task, ChartShape shape, ChartOrientation orientation, bool absolute, ChartOptions options = ChartOptions.None)
        {
            Controller.Controller.InsertVisualization(task, shape, orientation, absolute, options);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.RalteTraRibbon = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.VisualizeGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.Structure = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.BigIcons = new System.Windows.Forms.ImageList(this.components);
            this.Time = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.PartToWhole = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Variance = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Contribution = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Correlation = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Portfolio = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.SmallIcons = new System.Windows.Forms.ImageList(this.components);
            this.ReportingGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.AddPage = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Group = new AddinExpress.MSO.ADXRibbonSplitButton(this.components);
            this.GroupMenu = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.GroupSeparator = new AddinExpress.MSO.ADXRibbonMenuSeparator(this.components);
            this.SmallMultiples = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.SynchronizedGroup = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.UngroupSeparator = new AddinExpress.MSO.ADXRibbonMenuSeparator(this.components);
            this.Ungroup = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Align = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.Horizontal = new AddinExpress.MSO.ADXRibbonMenuSeparator(this.components);
            this.AlignLeft = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.AlignRight = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Vertical = new AddinExpress.MSO.ADXRibbonMenuSeparator(this.components);
            this.AlignTop = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.AlignBottom = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.DistributeSeparator = new AddinExpress.MSO.ADXRibbonMenuSeparator(this.components);
            this.DistributeVertically = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.DistributeHorizontally = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ApplyGlossary = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Comment = new AddinExpress.MSO.ADXRibbonGallery(this.components);
            this.Comment1 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.CommentsIcons = new System.Windows.Forms.ImageList(this.components);
            this.Comment2 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Comment3 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Comment4 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Comment5 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Comment6 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Comment7 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Comment8 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Comment9 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Comment10 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Comment11 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Comment12 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.PY = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.ACT = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.FC = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.TGT = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Delta = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Sum = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Average = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Dot = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Arrow1 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Arrow2 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Arrow3 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Arrow4 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Arrow5 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Arrow6 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Arrow7 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.Arrow8 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.ShareGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.FullScreen = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Export = new AddinExpress.MSO.ADXRibbonSplitButton(this.components);
            this.ExportOptions = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.ExportFormatSeparator = new AddinExpress.MSO.ADXRibbonMenuSeparator(this.components);
            this.ExportToPowerPoint = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ExportToPowerPointWithLinks = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ExportToPdf = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ExportToWebPage = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ExportToPicture = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ExportToExcel = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ExportOptionsSeparator = new AddinExpress.MSO.ADXRibbonMenuSeparator(this.components);
            this.Excel2003Workbook = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.NewPresentation = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.SlideSize = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.Standard = new AddinExpress.MSO.ADXRibbonCheckBox(this.components);
            this.Widescreen = new AddinExpress.MSO.ADXRibbonCheckBox(this.components);
            this.Publish = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Print = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.StyleGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.StyleLabel = new AddinExpress.MSO.ADXRibbonLabel(this.components);
            this.DefaultStyleCombo = new AddinExpress.MSO.ADXRibbonDropDown(this.components);
            this.ApplyStyle = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.EditStyle = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.EditGlossary = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.TutorialsGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.tutorialsButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.InfoGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.HelpMenu = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.GettingStarted = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.SupportCenter = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.UsersManual = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.LanguageMenu = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.Slovensko = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.English = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Deutsch = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Espanol = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Hrvatski = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Portugese = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Russian = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Polski = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Chinese = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Italian = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.French = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.About = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.LicenceGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.RemainingDays = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Buy = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.Activate = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.ExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
            this.LanguageSelection = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonLabel1 = new AddinExpress.MSO.ADXRibbonLabel(this.components);
            this.adxRibbonItem1 = new AddinExpress.MSO.ADXRibbonItem(this.components);
            this.notificationPane = new AddinExpress.MSO.ADXTaskPane(this.components);
            this.BackStageEventController = new AddinExpress.MSO.ADXBackstageView(this.components);
            this.staticExportPane = new AddinExpress.MSO.ADXTaskPane(this.components);
            this.adxKeyboardShortcutFullScreen = new AddinExpress.MSO.ADXKeyboardShortcut(this.components);
            // 
            // RalteTraRibbon
            // 
            resources.ApplyResources(this.RalteTraRibbon, "RalteTraRibbon");
            this.RalteTraRibbon.Controls.Add(this.VisualizeGroup);
            this.RalteTraRibbon.Controls.Add(this.ReportingGroup);
            this.RalteTraRibbon.Controls.Add(this.ShareGroup);
            this.RalteTraRibbon.Controls.Add(this.StyleGroup);
            this.RalteTraRibbon.Controls.Add(this.TutorialsGroup);
            this.RalteTraRibbon.Controls.Add(this.InfoGroup);
            this.RalteTraRibbon.Controls.Add(this.LicenceGroup);
            this.RalteTraRibbon.Id = "adxRibbonTab_25d4fef27c8147268f01f889c085ad89";
            this.RalteTraRibbon.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // VisualizeGroup
            // 
            resources.ApplyResources(this.VisualizeGroup, "VisualizeGroup");
            this.VisualizeGroup.Controls.Add(this.Structure);
            this.VisualizeGroup.Controls.Add(this.Time);
            this.VisualizeGroup.Controls.Add(this.PartToWhole);
            this.VisualizeGroup.Controls.Add(this.Variance);
            this.VisualizeGroup.Controls.Add(this.Contribution);
            this.VisualizeGroup.Controls.Add(this.Correlation);
            this.VisualizeGroup.Controls.Add(this.Portfolio);
            this.VisualizeGroup.Id = "adxRibbonGroup_ab6d607af93a471b8c1a63befec90ace";
            this.VisualizeGroup.Image = 16;
            this.VisualizeGroup.ImageList = this.SmallIcons;
            this.VisualizeGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.VisualizeGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // Structure
            // 
            resources.ApplyResources(this.Structure, "Structure");
            this.Structure.Id = "adxRibbonButton_dd5708fe11f4438a98d107a75b58d5b7";
            this.Structure.Image = 1;
            this.Structure.ImageList = this.BigIcons;
            this.Structure.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Structure.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Structure.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Structure.ToggleButton = true;
            this.Structure.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Structure_OnClick);
            // 
            // BigIcons
            // 
            this.BigIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("BigIcons.ImageStream")));
            this.BigIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.BigIcons.Images.SetKeyName(0, "Ikone Excel 07-05.png");
            this.BigIcons.Images.SetKeyName(1, "1 Structure.png");
            this.BigIcons.Images.SetKeyName(2, "1 Time.png");
            this.BigIcons.Images.SetKeyName(3, "1 PartWhole.png");
            this.BigIcons.Images.SetKeyName(4, "1 Variance.png");
            this.BigIcons.Images.SetKeyName(5, "1 Contribution.png");
            this.BigIcons.Images.SetKeyName(6, "Ikone Excel 07-12.png");
            this.BigIcons.Images.SetKeyName(7, "Ikone Excel 07-13.png");
            this.BigIcons.Images.SetKeyName(8, "4 EditStyle.png");
            this.BigIcons.Images.SetKeyName(9, "2 Scale2.png");
            this.BigIcons.Images.SetKeyName(10, "Ikone Excel 07-17.png");
            this.BigIcons.Images.SetKeyName(11, "2 Align.png");
            this.BigIcons.Images.SetKeyName(12, "5 Key.png");
            this.BigIcons.Images.SetKeyName(13, "2 Comment.png");
            this.BigIcons.Images.SetKeyName(14, "2 AddPage.png");
            this.BigIcons.Images.SetKeyName(15, "3 Publish.png");
            this.BigIcons.Images.SetKeyName(16, "3 Present2.png");
            // 
            // Time
            // 
            resources.ApplyResources(this.Time, "Time");
            this.Time.Id = "adxRibbonButton_6984f0ed19fe40c294479ef983a2bdbc";
            this.Time.Image = 2;
            this.Time.ImageList = this.BigIcons;
            this.Time.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Time.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Time.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Time.ToggleButton = true;
            this.Time.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Time_OnClick);
            // 
            // PartToWhole
            // 
            resources.ApplyResources(this.PartToWhole, "PartToWhole");
            this.PartToWhole.Id = "adxRibbonButton_b5453083886443138ea71f7be0520c55";
            this.PartToWhole.Image = 3;
            this.PartToWhole.ImageList = this.BigIcons;
            this.PartToWhole.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.PartToWhole.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.PartToWhole.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.PartToWhole.ToggleButton = true;
            this.PartToWhole.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.PartToWhole_OnClick);
            // 
            // Variance
            // 
            resources.ApplyResources(this.Variance, "Variance");
            this.Variance.Id = "adxRibbonButton_f6284a87019c4fda9b9dc6342237c3f8";
            this.Variance.Image = 4;
            this.Variance.ImageList = this.BigIcons;
            this.Variance.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Variance.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Variance.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Variance.ToggleButton = true;
            this.Variance.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Variance_OnClick);
            // 
            // Contribution
            // 
            resources.ApplyResources(this.Contribution, "Contribution");
            this.Contribution.Id = "adxRibbonButton_4a1ea4a194144748a1ab97266abdf0ee";
            this.Contribution.Image = 5;
            this.Contribution.ImageList = this.BigIcons;
            this.Contribution.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Contribution.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Contribution.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Contribution.ToggleButton = true;
            this.Contribution.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Contribution_OnClick);
            // 
            // Correlation
            // 
            resources.ApplyResources(this.Correlation, "Correlation");
            this.Correlation.Enabled = false;
            this.Correlation.Id = "adxRibbonButton_1a833f5c83ba4dfbbec171bab59c3f01";
            this.Correlation.Image = 7;
            this.Correlation.ImageList = this.BigIcons;
            this.Correlation.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Correlation.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Correlation.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Correlation.Visible = false;
            // 
            // Portfolio
            // 
            resources.ApplyResources(this.Portfolio, "Portfolio");
            this.Portfolio.Enabled = false;
            this.Portfolio.Id = "adxRibbonButton_b2411788774847b092aab103de520608";
            this.Portfolio.Image = 6;
            this.Portfolio.ImageList = this.BigIcons;
            this.Portfolio.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Portfolio.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Portfolio.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Portfolio.Visible = false;
            this.Portfolio.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Portfolio_OnClick);
            // 
            // SmallIcons
            // 
            this.SmallIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SmallIcons.ImageStream")));
            this.SmallIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.SmallIcons.Images.SetKeyName(0, "5 Language-DE.png");
            this.SmallIcons.Images.SetKeyName(1, "5 Language-EN.png");
            this.SmallIcons.Images.SetKeyName(2, "5 Language-SL.png");
            this.SmallIcons.Images.SetKeyName(3, "5 About.png");
            this.SmallIcons.Images.SetKeyName(4, "5 Help2.png");
            this.SmallIcons.Images.SetKeyName(5, "5 HelpGettingStarted.png");
            this.SmallIcons.Images.SetKeyName(6, "UserManual.png");
            this.SmallIcons.Images.SetKeyName(7, "5 Language-ES.png");
            this.SmallIcons.Images.SetKeyName(8, "5 Language-HR.png");
            this.SmallIcons.Images.SetKeyName(9, "5 Language-PT.png");
            this.SmallIcons.Images.SetKeyName(10, "5 Language-RU.png");
            this.SmallIcons.Images.SetKeyName(11, "5 HelpSupportCenter.png");
            this.SmallIcons.Images.SetKeyName(12, "5 Language-PL.png");
            this.SmallIcons.Images.SetKeyName(13, "Group-Info.png");
            this.SmallIcons.Images.SetKeyName(14, "Group-2Report.png");
            this.SmallIcons.Images.SetKeyName(15, "Group-Standards.png");
            this.SmallIcons.Images.SetKeyName(16, "Group-1Visualize.png");
            this.SmallIcons.Images.SetKeyName(17, "5 Language-ZH.png");
            this.SmallIcons.Images.SetKeyName(18, "2 ScaleScaledGroup2.png");
            this.SmallIcons.Images.SetKeyName(19, "2 ScaleSmallMultiples.png");
            this.SmallIcons.Images.SetKeyName(20, "2 ScaleUngroup.png");
            this.SmallIcons.Images.SetKeyName(21, "3 ExportToPDF2.png");
            this.SmallIcons.Images.SetKeyName(22, "3 ExportToPPT.png");
            this.SmallIcons.Images.SetKeyName(23, "3 ExportToPPTLinks2.png");
            this.SmallIcons.Images.SetKeyName(24, "6 Progress1.png");
            this.SmallIcons.Images.SetKeyName(25, "6 Progress2.png");
            this.SmallIcons.Images.SetKeyName(26, "6 Progress3.png");
            this.SmallIcons.Images.SetKeyName(27, "6 Progress4.png");
            this.SmallIcons.Images.SetKeyName(28, "6 Progress5.png");
            this.SmallIcons.Images.SetKeyName(29, "6 ShoppingCart.png");
            this.SmallIcons.Images.SetKeyName(30, "5 Key 16x16.png");
            this.SmallIcons.Images.SetKeyName(31, "5 Language-IT.png");
            this.SmallIcons.Images.SetKeyName(32, "5 Language-FR.png");
            // 
            // ReportingGroup
            // 
            resources.ApplyResources(this.ReportingGroup, "ReportingGroup");
            this.ReportingGroup.Controls.Add(this.AddPage);
            this.ReportingGroup.Controls.Add(this.Group);
            this.ReportingGroup.Controls.Add(this.Align);
            this.ReportingGroup.Controls.Add(this.ApplyGlossary);
            this.ReportingGroup.Controls.Add(this.Comment);
            this.ReportingGroup.Id = "adxRibbonGroup_2bff97cad74d4096ba9ffb45ec7d839e";
            this.ReportingGroup.Image = 14;
            this.ReportingGroup.ImageList = this.SmallIcons;
            this.ReportingGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ReportingGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // AddPage
            // 
            resources.ApplyResources(this.AddPage, "AddPage");
            this.AddPage.Id = "adxRibbonButton_9027ad3184f74acdab860fe02ad47f59";
            this.AddPage.Image = 14;
            this.AddPage.ImageList = this.BigIcons;
            this.AddPage.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.AddPage.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.AddPage.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.AddPage.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.AddPage_OnClick);
            // 
            // Group
            // 
            resources.ApplyResources(this.Group, "Group");
            this.Group.Controls.Add(this.GroupMenu);
            this.Group.Id = "adxRibbonSplitButton_e0e540f6bba44458991256b2922ac3eb";
            this.Group.Image = 9;
            this.Group.ImageList = this.BigIcons;
            this.Group.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Group.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Group.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Group.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ScaledGroup_OnClick);
            // 
            // GroupMenu
            // 
            resources.ApplyResources(this.GroupMenu, "GroupMenu");
            this.GroupMenu.Controls.Add(this.GroupSeparator);
            this.GroupMenu.Controls.Add(this.SmallMultiples);
            this.GroupMenu.Controls.Add(this.SynchronizedGroup);
            this.GroupMenu.Controls.Add(this.UngroupSeparator);
            this.GroupMenu.Controls.Add(this.Ungroup);
            this.GroupMenu.Id = "adxRibbonMenu_96ffbe35363a4f758a6fea0a6c7e4b4a";
            this.GroupMenu.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.GroupMenu.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // GroupSeparator
            // 
            resources.ApplyResources(this.GroupSeparator, "GroupSeparator");
            this.GroupSeparator.Id = "adxRibbonMenuSeparator_0add6277181147b88e1c4494883fff9e";
            this.GroupSeparator.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // SmallMultiples
            // 
            resources.ApplyResources(this.SmallMultiples, "SmallMultiples");
            this.SmallMultiples.Id = "adxRibbonButton_424569cb6dfa4d2190b26c7a7754daf0";
            this.SmallMultiples.Image = 19;
            this.SmallMultiples.ImageList = this.SmallIcons;
            this.SmallMultiples.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.SmallMultiples.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.SmallMultiples.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.SmallMultiples_OnClick);
            // 
            // SynchronizedGroup
            // 
            resources.ApplyResources(this.SynchronizedGroup, "SynchronizedGroup");
            this.SynchronizedGroup.Id = "adxRibbonButton_b03ef44f6e0349e2a2f2d760b1f709f2";
            this.SynchronizedGroup.Image = 18;
            this.SynchronizedGroup.ImageList = this.SmallIcons;
            this.SynchronizedGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.SynchronizedGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.SynchronizedGroup.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ScaledGroup_OnClick);
            // 
            // UngroupSeparator
            // 
            resources.ApplyResources(this.UngroupSeparator, "UngroupSeparator");
            this.UngroupSeparator.Id = "adxRibbonMenuSeparator_128d1562de2a4fb588b0d4b90c1fc0b5";
            this.UngroupSeparator.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // Ungroup
            // 
            resources.ApplyResources(this.Ungroup, "Ungroup");
            this.Ungroup.Id = "adxRibbonButton_95a4ee4bc9de4e7d82e62246d8855e65";
            this.Ungroup.Image = 20;
            this.Ungroup.ImageList = this.SmallIcons;
            this.Ungroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Ungroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Ungroup.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Ungroup_OnClick);
            // 
            // Align
            // 
            resources.ApplyResources(this.Align, "Align");
            this.Align.Controls.Add(this.Horizontal);
            this.Align.Controls.Add(this.AlignLeft);
            this.Align.Controls.Add(this.AlignRight);
            this.Align.Controls.Add(this.Vertical);
            this.Align.Controls.Add(this.AlignTop);
            this.Align.Controls.Add(this.AlignBottom);
            this.Align.Controls.Add(this.DistributeSeparator);
            this.Align.Controls.Add(this.DistributeVertically);
            this.Align.Controls.Add(this.DistributeHorizontally);
            this.Align.Id = "adxRibbonMenu_f67215a7a11543e48011deb1c524ffa1";
            this.Align.Image = 11;
            this.Align.ImageList = this.BigIcons;
            this.Align.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Align.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Align.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            // 
            // Horizontal
            // 
            resources.ApplyResources(this.Horizontal, "Horizontal");
            this.Horizontal.Id = "adxRibbonMenuSeparator_fb5026a1bfd64f128bf1da3a82245649";
            this.Horizontal.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // AlignLeft
            // 
            resources.ApplyResources(this.AlignLeft, "AlignLeft");
            this.AlignLeft.Id = "adxRibbonButton_78209f3c72e344f380f9423b69d727dd";
            this.AlignLeft.ImageMso = "ObjectsAlignLeft";
            this.AlignLeft.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.AlignLeft.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.AlignLeft.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.AlignLeft_OnClick);
            // 
            // AlignRight
            // 
            resources.ApplyResources(this.AlignRight, "AlignRight");
            this.AlignRight.Id = "adxRibbonButton_451be92b56694b5d89fccc0d4e078a52";
            this.AlignRight.ImageMso = "ObjectsAlignRight";
            this.AlignRight.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.AlignRight.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.AlignRight.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.AlignRight_OnClick);
            // 
            // Vertical
            // 
            resources.ApplyResources(this.Vertical, "Vertical");
            this.Vertical.Id = "adxRibbonMenuSeparator_5e4d16e58e2a45519829877f81bc9126";
            this.Vertical.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // AlignTop
            // 
            resources.ApplyResources(this.AlignTop, "AlignTop");
            this.AlignTop.Id = "adxRibbonButton_4d3ca9c7a9d1428e9d75290b7913ad0e";
            this.AlignTop.ImageMso = "ObjectsAlignTop";
            this.AlignTop.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.AlignTop.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.AlignTop.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.AlignTop_OnClick);
            // 
            // AlignBottom
            // 
            resources.ApplyResources(this.AlignBottom, "AlignBottom");
            this.AlignBottom.Id = "adxRibbonButton_606a3142def44e92a3526d3281e47d58";
            this.AlignBottom.ImageMso = "ObjectsAlignBottom";
            this.AlignBottom.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.AlignBottom.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.AlignBottom.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.AlignBottom_OnClick);
            // 
            // DistributeSeparator
            // 
            resources.ApplyResources(this.DistributeSeparator, "DistributeSeparator");
            this.DistributeSeparator.Id = "adxRibbonMenuSeparator_adbc50ea89894f6d94fd1b20c3f2f7db";
            this.DistributeSeparator.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // DistributeVertically
            // 
            resources.ApplyResources(this.DistributeVertically, "DistributeVertically");
            this.DistributeVertically.Id = "adxRibbonButton_3e866b5d3f7b4c5c9319a44ed0d9b94b";
            this.DistributeVertically.ImageMso = "AlignDistributeVerticallyClassic";
            this.DistributeVertically.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.DistributeVertically.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.DistributeVertically.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.DistributeVertically_OnClick);
            // 
            // DistributeHorizontally
            // 
            resources.ApplyResources(this.DistributeHorizontally, "DistributeHorizontally");
            this.DistributeHorizontally.Id = "adxRibbonButton_2d27bf49e31d4162b1e3e7f25d612044";
            this.DistributeHorizontally.ImageMso = "AlignDistributeHorizontallyClassic";
            this.DistributeHorizontally.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.DistributeHorizontally.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.DistributeHorizontally.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.DistributeHorizontally_OnClick);
            // 
            // ApplyGlossary
            // 
            resources.ApplyResources(this.ApplyGlossary, "ApplyGlossary");
            this.ApplyGlossary.Id = "adxRibbonButton_d127f34c396145efbb2c91a5960bff49";
            this.ApplyGlossary.Image = 10;
            this.ApplyGlossary.ImageList = this.BigIcons;
            this.ApplyGlossary.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ApplyGlossary.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.ApplyGlossary.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.ApplyGlossary.Visible = false;
            this.ApplyGlossary.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ApplyGlossary_OnClick);
            // 
            // Comment
            // 
            resources.ApplyResources(this.Comment, "Comment");
            this.Comment.Columns = 4;
            this.Comment.Id = "adxRibbonGallery_171d96c7d6ed4b4da7a05e4db4f53147";
            this.Comment.Image = 13;
            this.Comment.ImageList = this.BigIcons;
            this.Comment.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Comment.ItemHeight = 32;
            this.Comment.Items.Add(this.Comment1);
            this.Comment.Items.Add(this.Comment2);
            this.Comment.Items.Add(this.Comment3);
            this.Comment.Items.Add(this.Comment4);
            this.Comment.Items.Add(this.Comment5);
            this.Comment.Items.Add(this.Comment6);
            this.Comment.Items.Add(this.Comment7);
            this.Comment.Items.Add(this.Comment8);
            this.Comment.Items.Add(this.Comment9);
            this.Comment.Items.Add(this.Comment10);
            this.Comment.Items.Add(this.Comment11);
            this.Comment.Items.Add(this.Comment12);
            this.Comment.Items.Add(this.PY);
            this.Comment.Items.Add(this.ACT);
            this.Comment.Items.Add(this.FC);
            this.Comment.Items.Add(this.TGT);
            this.Comment.Items.Add(this.Delta);
            this.Comment.Items.Add(this.Sum);
            this.Comment.Items.Add(this.Average);
            this.Comment.Items.Add(this.Dot);
            this.Comment.Items.Add(this.Arrow1);
            this.Comment.Items.Add(this.Arrow2);
            this.Comment.Items.Add(this.Arrow3);
            this.Comment.Items.Add(this.Arrow4);
            this.Comment.Items.Add(this.Arrow5);
            this.Comment.Items.Add(this.Arrow6);
            this.Comment.Items.Add(this.Arrow7);
            this.Comment.Items.Add(this.Arrow8);
            this.Comment.ItemWidth = 32;
            this.Comment.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Comment.Rows = 7;
            this.Comment.ShowItemCaption = false;
            this.Comment.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Comment.OnAction += new AddinExpress.MSO.ADXRibbonOnActionSelected_EventHandler(this.Comment_OnAction);
            // 
            // Comment1
            // 
            resources.ApplyResources(this.Comment1, "Comment1");
            this.Comment1.Id = "adxRibbonItem_eaf8351e126a4f4fb886e43e25bd9280";
            this.Comment1.Image = 0;
            this.Comment1.ImageList = this.CommentsIcons;
            this.Comment1.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // CommentsIcons
            // 
            this.CommentsIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("CommentsIcons.ImageStream")));
            this.CommentsIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.CommentsIcons.Images.SetKeyName(0, "Comment1.png");
            this.CommentsIcons.Images.SetKeyName(1, "Comment2.png");
            this.CommentsIcons.Images.SetKeyName(2, "Comment3.png");
            this.CommentsIcons.Images.SetKeyName(3, "Comment4.png");
            this.CommentsIcons.Images.SetKeyName(4, "Comment5.png");
            this.CommentsIcons.Images.SetKeyName(5, "Comment6.png");
            this.CommentsIcons.Images.SetKeyName(6, "Comment7.png");
            this.CommentsIcons.Images.SetKeyName(7, "Comment8.png");
            this.CommentsIcons.Images.SetKeyName(8, "Comment9.png");
            this.CommentsIcons.Images.SetKeyName(9, "Comment10.png");
            this.CommentsIcons.Images.SetKeyName(10, "Oval.png");
            this.CommentsIcons.Images.SetKeyName(11, "Textbox.png");
            this.CommentsIcons.Images.SetKeyName(12, "ArrowLeft.png");
            this.CommentsIcons.Images.SetKeyName(13, "ArrowUp.png");
            this.CommentsIcons.Images.SetKeyName(14, "ArrowRight.png");
            this.CommentsIcons.Images.SetKeyName(15, "ArrowDown.png");
            this.CommentsIcons.Images.SetKeyName(16, "ArrowTopLeft.png");
            this.CommentsIcons.Images.SetKeyName(17, "ArrowTopRight.png");
            this.CommentsIcons.Images.SetKeyName(18, "ArrowBottomRight.png");
            this.CommentsIcons.Images.SetKeyName(19, "ArrowBottomLeft.png");
            this.CommentsIcons.Images.SetKeyName(20, "SymbolDelta.png");
            this.CommentsIcons.Images.SetKeyName(21, "SymbolSum.png");
            this.CommentsIcons.Images.SetKeyName(22, "SymbolAverage.png");
            this.CommentsIcons.Images.SetKeyName(23, "SymbolDot.png");
            this.CommentsIcons.Images.SetKeyName(24, "ScenarioAC.png");
            this.CommentsIcons.Images.SetKeyName(25, "ScenarioFC.png");
            this.CommentsIcons.Images.SetKeyName(26, "ScenarioPY.png");
            this.CommentsIcons.Images.SetKeyName(27, "ScenarioBU.png");
            // 
            // Comment2
            // 
            resources.ApplyResources(this.Comment2, "Comment2");
            this.Comment2.Id = "adxRibbonItem_3f6444278a764a43959498044e9df31e";
            this.Comment2.Image = 1;
            this.Comment2.ImageList = this.CommentsIcons;
            this.Comment2.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Comment3
            // 
            resources.ApplyResources(this.Comment3, "Comment3");
            this.Comment3.Id = "adxRibbonItem_d270514033964796b56311aef1731cd4";
            this.Comment3.Image = 2;
            this.Comment3.ImageList = this.CommentsIcons;
            this.Comment3.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Comment4
            // 
            resources.ApplyResources(this.Comment4, "Comment4");
            this.Comment4.Id = "adxRibbonItem_7c88956ef21c42849529254bcc1db52b";
            this.Comment4.Image = 3;
            this.Comment4.ImageList = this.CommentsIcons;
            this.Comment4.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Comment5
            // 
            resources.ApplyResources(this.Comment5, "Comment5");
            this.Comment5.Id = "adxRibbonItem_e1b3a9a3df3840fd83a4b1da1f9c5acd";
            this.Comment5.Image = 4;
            this.Comment5.ImageList = this.CommentsIcons;
            this.Comment5.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Comment6
            // 
            resources.ApplyResources(this.Comment6, "Comment6");
            this.Comment6.Id = "adxRibbonItem_26b94e59f6694946bdc9b1a00d751677";
            this.Comment6.Image = 5;
            this.Comment6.ImageList = this.CommentsIcons;
            this.Comment6.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Comment7
            // 
            resources.ApplyResources(this.Comment7, "Comment7");
            this.Comment7.Id = "adxRibbonItem_768e3fe17ebb4cedbfe7aba5fb6b1afd";
            this.Comment7.Image = 6;
            this.Comment7.ImageList = this.CommentsIcons;
            this.Comment7.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Comment8
            // 
            resources.ApplyResources(this.Comment8, "Comment8");
            this.Comment8.Id = "adxRibbonItem_be74743b642544fea782c775cfc63236";
            this.Comment8.Image = 7;
            this.Comment8.ImageList = this.CommentsIcons;
            this.Comment8.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Comment9
            // 
            resources.ApplyResources(this.Comment9, "Comment9");
            this.Comment9.Id = "adxRibbonItem_f554638c084841be85873930d64b8149";
            this.Comment9.Image = 8;
            this.Comment9.ImageList = this.CommentsIcons;
            this.Comment9.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Comment10
            // 
            resources.ApplyResources(this.Comment10, "Comment10");
            this.Comment10.Id = "adxRibbonItem_54ff2e2d87bd41e6b1a4331fed502856";
            this.Comment10.Image = 9;
            this.Comment10.ImageList = this.CommentsIcons;
            this.Comment10.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Comment11
            // 
            resources.ApplyResources(this.Comment11, "Comment11");
            this.Comment11.Id = "adxRibbonItem_157383a88a17411cb892070452482693";
            this.Comment11.Image = 10;
            this.Comment11.ImageList = this.CommentsIcons;
            this.Comment11.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Comment12
            // 
            resources.ApplyResources(this.Comment12, "Comment12");
            this.Comment12.Id = "adxRibbonItem_eb435b8f95ea43ab90d88cddb93c731c";
            this.Comment12.Image = 11;
            this.Comment12.ImageList = this.CommentsIcons;
            this.Comment12.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // PY
            // 
            resources.ApplyResources(this.PY, "PY");
            this.PY.Id = "adxRibbonItem_6a67dbb9870646b38a647907473fef6c";
            this.PY.Image = 26;
            this.PY.ImageList = this.CommentsIcons;
            this.PY.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // ACT
            // 
            resources.ApplyResources(this.ACT, "ACT");
            this.ACT.Id = "adxRibbonItem_173274316c9c414f8f8ef35855b8fa67";
            this.ACT.Image = 24;
            this.ACT.ImageList = this.CommentsIcons;
            this.ACT.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // FC
            // 
            resources.ApplyResources(this.FC, "FC");
            this.FC.Id = "adxRibbonItem_18df8f811ce44ae1bbcc919a34b58ee0";
            this.FC.Image = 25;
            this.FC.ImageList = this.CommentsIcons;
            this.FC.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // TGT
            // 
            resources.ApplyResources(this.TGT, "TGT");
            this.TGT.Id = "adxRibbonItem_d0a86f2c350c4d6c87f32a27818657e0";
            this.TGT.Image = 27;
            this.TGT.ImageList = this.CommentsIcons;
            this.TGT.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Delta
            // 
            resources.ApplyResources(this.Delta, "Delta");
            this.Delta.Id = "adxRibbonItem_fcec34ca53d94cb9934efbcbd47b5ab4";
            this.Delta.Image = 20;
            this.Delta.ImageList = this.CommentsIcons;
            this.Delta.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Sum
            // 
            resources.ApplyResources(this.Sum, "Sum");
            this.Sum.Id = "adxRibbonItem_4be7f77b8baa47e2af2e12891902c502";
            this.Sum.Image = 21;
            this.Sum.ImageList = this.CommentsIcons;
            this.Sum.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Average
            // 
            resources.ApplyResources(this.Average, "Average");
            this.Average.Id = "adxRibbonItem_dcb781b62bb045e3991bb85ce385b566";
            this.Average.Image = 22;
            this.Average.ImageList = this.CommentsIcons;
            this.Average.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Dot
            // 
            resources.ApplyResources(this.Dot, "Dot");
            this.Dot.Id = "adxRibbonItem_14c93ae0454542ebab0d2be60672b364";
            this.Dot.Image = 23;
            this.Dot.ImageList = this.CommentsIcons;
            this.Dot.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Arrow1
            // 
            resources.ApplyResources(this.Arrow1, "Arrow1");
            this.Arrow1.Id = "adxRibbonItem_59f783fc18404cc8bf1d831019260339";
            this.Arrow1.Image = 12;
            this.Arrow1.ImageList = this.CommentsIcons;
            this.Arrow1.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Arrow2
            // 
            resources.ApplyResources(this.Arrow2, "Arrow2");
            this.Arrow2.Id = "adxRibbonItem_53707c040a034558a4b6c6e21835e42b";
            this.Arrow2.Image = 13;
            this.Arrow2.ImageList = this.CommentsIcons;
            this.Arrow2.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Arrow3
            // 
            resources.ApplyResources(this.Arrow3, "Arrow3");
            this.Arrow3.Id = "adxRibbonItem_934b04fe639841d7a98772a27e67a82e";
            this.Arrow3.Image = 14;
            this.Arrow3.ImageList = this.CommentsIcons;
            this.Arrow3.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Arrow4
            // 
            resources.ApplyResources(this.Arrow4, "Arrow4");
            this.Arrow4.Id = "adxRibbonItem_1ebce9b4c41f4c4c8a21c6fafad055d0";
            this.Arrow4.Image = 15;
            this.Arrow4.ImageList = this.CommentsIcons;
            this.Arrow4.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Arrow5
            // 
            resources.ApplyResources(this.Arrow5, "Arrow5");
            this.Arrow5.Id = "adxRibbonItem_d62efbc1f8f04943a27ec93642a3d940";
            this.Arrow5.Image = 16;
            this.Arrow5.ImageList = this.CommentsIcons;
            this.Arrow5.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Arrow6
            // 
            resources.ApplyResources(this.Arrow6, "Arrow6");
            this.Arrow6.Id = "adxRibbonItem_e484a741c3054df6b9d8770ab17a25af";
            this.Arrow6.Image = 17;
            this.Arrow6.ImageList = this.CommentsIcons;
            this.Arrow6.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Arrow7
            // 
            resources.ApplyResources(this.Arrow7, "Arrow7");
            this.Arrow7.Id = "adxRibbonItem_5bdfa61e45024203b174906eabe97394";
            this.Arrow7.Image = 18;
            this.Arrow7.ImageList = this.CommentsIcons;
            this.Arrow7.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // Arrow8
            // 
            resources.ApplyResources(this.Arrow8, "Arrow8");
            this.Arrow8.Id = "adxRibbonItem_6ac5f937ded94fe4a83d57a222507737";
            this.Arrow8.Image = 19;
            this.Arrow8.ImageList = this.CommentsIcons;
            this.Arrow8.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // ShareGroup
            // 
            resources.ApplyResources(this.ShareGroup, "ShareGroup");
            this.ShareGroup.Controls.Add(this.FullScreen);
            this.ShareGroup.Controls.Add(this.Export);
            this.ShareGroup.Controls.Add(this.Publish);
            this.ShareGroup.Controls.Add(this.Print);
            this.ShareGroup.Id = "adxRibbonGroup_cf8cb0ed1e6541e8809f72eef1424df6";
            this.ShareGroup.ImageMso = "SlideShowFromCurrent";
            this.ShareGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ShareGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // FullScreen
            // 
            resources.ApplyResources(this.FullScreen, "FullScreen");
            this.FullScreen.Id = "adxRibbonButton_973f445312844e2da7db2280cbdf4a7c";
            this.FullScreen.Image = 16;
            this.FullScreen.ImageList = this.BigIcons;
            this.FullScreen.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.FullScreen.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.FullScreen.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.FullScreen.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.FullScreen_OnClick);
            // 
            // Export
            // 
            resources.ApplyResources(this.Export, "Export");
            this.Export.Controls.Add(this.ExportOptions);
            this.Export.Id = "adxRibbonSplitButton_975777a2bf2f4971a3bede3c5bc53b8f";
            this.Export.ImageMso = "SlideShowFromCurrent";
            this.Export.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Export.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Export.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Export.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ExportToPowerPoint_OnClick);
            // 
            // ExportOptions
            // 
            this.ExportOptions.Controls.Add(this.ExportFormatSeparator);
            this.ExportOptions.Controls.Add(this.ExportToPowerPoint);
            this.ExportOptions.Controls.Add(this.ExportToPowerPointWithLinks);
            this.ExportOptions.Controls.Add(this.ExportToPdf);
            this.ExportOptions.Controls.Add(this.ExportToWebPage);
            this.ExportOptions.Controls.Add(this.ExportToPicture);
            this.ExportOptions.Controls.Add(this.ExportToExcel);
            this.ExportOptions.Controls.Add(this.ExportOptionsSeparator);
            this.ExportOptions.Controls.Add(this.Excel2003Workbook);
            this.ExportOptions.Controls.Add(this.NewPresentation);
            this.ExportOptions.Controls.Add(this.SlideSize);
            this.ExportOptions.Id = "adxRibbonMenu_688c3eead01c4fb5a781e8e51d47002f";
            this.ExportOptions.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportOptions.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // ExportFormatSeparator
            // 
            resources.ApplyResources(this.ExportFormatSeparator, "ExportFormatSeparator");
            this.ExportFormatSeparator.Id = "adxRibbonMenuSeparator_40227e5563724694ad5a2c4095ecf734";
            this.ExportFormatSeparator.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // ExportToPowerPoint
            // 
            resources.ApplyResources(this.ExportToPowerPoint, "ExportToPowerPoint");
            this.ExportToPowerPoint.Id = "adxRibbonButton_c631ea0261de455997380c63e167d9c1";
            this.ExportToPowerPoint.Image = 22;
            this.ExportToPowerPoint.ImageList = this.SmallIcons;
            this.ExportToPowerPoint.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportToPowerPoint.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.ExportToPowerPoint.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ExportToPowerPoint_OnClick);
            // 
            // ExportToPowerPointWithLinks
            // 
            resources.ApplyResources(this.ExportToPowerPointWithLinks, "ExportToPowerPointWithLinks");
            this.ExportToPowerPointWithLinks.Id = "adxRibbonButton_178b528444b24534b45ee6aa92748957";
            this.ExportToPowerPointWithLinks.Image = 23;
            this.ExportToPowerPointWithLinks.ImageList = this.SmallIcons;
            this.ExportToPowerPointWithLinks.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportToPowerPointWithLinks.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.ExportToPowerPointWithLinks.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ExporToPowerPointWithLinks_OnClick);
            // 
            // ExportToPdf
            // 
            resources.ApplyResources(this.ExportToPdf, "ExportToPdf");
            this.ExportToPdf.Id = "adxRibbonButton_6b1b3f727a7c4e6880960afc3c3c1e8c";
            this.ExportToPdf.Image = 21;
            this.ExportToPdf.ImageList = this.SmallIcons;
            this.ExportToPdf.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportToPdf.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.ExportToPdf.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ExportToPdf_OnClick);
            // 
            // ExportToWebPage
            // 
            resources.ApplyResources(this.ExportToWebPage, "ExportToWebPage");
            this.ExportToWebPage.Enabled = false;
            this.ExportToWebPage.Id = "adxRibbonButton_5afa293501fc45b992f85cfcbde09596";
            this.ExportToWebPage.ImageMso = "ExportHtmlDocument";
            this.ExportToWebPage.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportToWebPage.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.ExportToWebPage.Visible = false;
            // 
            // ExportToPicture
            // 
            resources.ApplyResources(this.ExportToPicture, "ExportToPicture");
            this.ExportToPicture.Enabled = false;
            this.ExportToPicture.Id = "adxRibbonButton_ff85ea16b6c34e939fa6405c579a46ce";
            this.ExportToPicture.ImageMso = "PictureInsertFromFilePowerPoint";
            this.ExportToPicture.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportToPicture.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.ExportToPicture.Visible = false;
            // 
            // ExportToExcel
            // 
            resources.ApplyResources(this.ExportToExcel, "ExportToExcel");
            this.ExportToExcel.Id = "adxRibbonButton_170925aefac848d4aaaf5eed044ebf56";
            this.ExportToExcel.ImageMso = "ExportExcel";
            this.ExportToExcel.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ExportToExcel.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.ExportToExcel.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ExportToExcel_OnClick);
            // 
            // ExportOptionsSeparator
            // 
            resources.ApplyResources(this.ExportOptionsSeparator, "ExportOptionsSeparator");
            this.ExportOptionsSeparator.Id = "adxRibbonMenuSeparator_86ca366b040741e784fd79c02c2a45a8";
            this.ExportOptionsSeparator.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // Excel2003Workbook
            // 
            resources.ApplyResources(this.Excel2003Workbook, "Excel2003Workbook");
            this.Excel2003Workbook.Enabled = false;
            this.Excel2003Workbook.Id = "adxRibbonButton_b2ce0407edef4fa39d1a79e600d9c9dd";
            this.Excel2003Workbook.ImageMso = "ExportExcel";
            this.Excel2003Workbook.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Excel2003Workbook.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Excel2003Workbook.Visible = false;
            // 
            // NewPresentation
            // 
            resources.ApplyResources(this.NewPresentation, "NewPresentation");
            this.NewPresentation.Id = "adxRibbonButton_2b48d23253374acb9003b995e7cc7a4c";
            this.NewPresentation.ImageMso = "SlideShowFromCurrent";
            this.NewPresentation.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.NewPresentation.Pressed = true;
            this.NewPresentation.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.NewPresentation.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.NewPresentation_OnClick);
            // 
            // SlideSize
            // 
            resources.ApplyResources(this.SlideSize, "SlideSize");
            this.SlideSize.Controls.Add(this.Standard);
            this.SlideSize.Controls.Add(this.Widescreen);
            this.SlideSize.Id = "adxRibbonMenu_ddf485f3bd774faa95fcee0ee648d4b8";
            this.SlideSize.ImageMso = "PowerPointPageSetup";
            this.SlideSize.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.SlideSize.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // Standard
            // 
            resources.ApplyResources(this.Standard, "Standard");
            this.Standard.Id = "adxRibbonCheckBox_4eab2430a71f4b2c8bd576565d364b6f";
            this.Standard.Pressed = true;
            this.Standard.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Standard.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Standard_OnClick);
            // 
            // Widescreen
            // 
            resources.ApplyResources(this.Widescreen, "Widescreen");
            this.Widescreen.Id = "adxRibbonCheckBox_0fc87ed52e824a7ea10ca2d7721b1235";
            this.Widescreen.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Widescreen.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Widescreen_OnClick);
            // 
            // Publish
            // 
            resources.ApplyResources(this.Publish, "Publish");
            this.Publish.Id = "adxRibbonButton_508fec4c4a084eaf8971d058033c4f77";
            this.Publish.Image = 15;
            this.Publish.ImageList = this.BigIcons;
            this.Publish.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Publish.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Publish.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Publish.Visible = false;
            this.Publish.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.SharePointPublish_OnClick);
            // 
            // Print
            // 
            resources.ApplyResources(this.Print, "Print");
            this.Print.Id = "adxRibbonButton_90da1e2617e348bd8f2b376db87635b6";
            this.Print.ImageMso = "FilePrint";
            this.Print.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Print.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Print.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.Print.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Print_OnClick);
            // 
            // StyleGroup
            // 
            resources.ApplyResources(this.StyleGroup, "StyleGroup");
            this.StyleGroup.Controls.Add(this.StyleLabel);
            this.StyleGroup.Controls.Add(this.DefaultStyleCombo);
            this.StyleGroup.Controls.Add(this.ApplyStyle);
            this.StyleGroup.Controls.Add(this.EditStyle);
            this.StyleGroup.Controls.Add(this.EditGlossary);
            this.StyleGroup.Id = "adxRibbonGroup_d59b6cdfa920401a87f6937a4ff06ede";
            this.StyleGroup.Image = 15;
            this.StyleGroup.ImageList = this.SmallIcons;
            this.StyleGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.StyleGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // StyleLabel
            // 
            resources.ApplyResources(this.StyleLabel, "StyleLabel");
            this.StyleLabel.Id = "adxRibbonLabel_380703ba90014cf1af3e49b1ac807a05";
            this.StyleLabel.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // DefaultStyleCombo
            // 
            resources.ApplyResources(this.DefaultStyleCombo, "DefaultStyleCombo");
            this.DefaultStyleCombo.Id = "adxRibbonDropDown_f947e34997c345f0ac6ebd51f0e73d98";
            this.DefaultStyleCombo.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.DefaultStyleCombo.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.DefaultStyleCombo.SelectedItemIndex = 0;
            this.DefaultStyleCombo.ShowCaption = false;
            this.DefaultStyleCombo.OnAction += new AddinExpress.MSO.ADXRibbonOnActionSelected_EventHandler(this.DefaultStyleCombo_OnAction);
            // 
            // ApplyStyle
            // 
            resources.ApplyResources(this.ApplyStyle, "ApplyStyle");
            this.ApplyStyle.Id = "adxRibbonButton_80909ee69815448bb7430137aa205f54";
            this.ApplyStyle.Image = 15;
            this.ApplyStyle.ImageList = this.SmallIcons;
            this.ApplyStyle.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ApplyStyle.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.ApplyStyle.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ApplyStyle_OnClick);
            // 
            // EditStyle
            // 
            resources.ApplyResources(this.EditStyle, "EditStyle");
            this.EditStyle.Id = "adxRibbonButton_5a75b0d69abc42a8a1c4324521de90b8";
            this.EditStyle.Image = 8;
            this.EditStyle.ImageList = this.BigIcons;
            this.EditStyle.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.EditStyle.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.EditStyle.ShowCaption = false;
            this.EditStyle.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.EditStyle.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Style_OnClick);
            // 
            // EditGlossary
            // 
            resources.ApplyResources(this.EditGlossary, "EditGlossary");
            this.EditGlossary.Id = "adxRibbonButton_ad2297028c164422be3532d15b667bc5";
            this.EditGlossary.Image = 10;
            this.EditGlossary.ImageList = this.BigIcons;
            this.EditGlossary.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.EditGlossary.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.EditGlossary.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.EditGlossary.Visible = false;
            this.EditGlossary.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Glossary_OnClick);
            // 
            // TutorialsGroup
            // 
            resources.ApplyResources(this.TutorialsGroup, "TutorialsGroup");
            this.TutorialsGroup.Controls.Add(this.tutorialsButton);
            this.TutorialsGroup.Id = "adxRibbonGroup_a9c4928ed23d491db211b456269e3c45";
            this.TutorialsGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.TutorialsGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.TutorialsGroup.Visible = false;
            // 
            // tutorialsButton
            // 
            resources.ApplyResources(this.tutorialsButton, "tutorialsButton");
            this.tutorialsButton.Id = "adxRibbonButton_e899dca576174d0690fd17d647d055ae";
            this.tutorialsButton.Image = 0;
            this.tutorialsButton.ImageList = this.BigIcons;
            this.tutorialsButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tutorialsButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.tutorialsButton.ShowCaption = false;
            this.tutorialsButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.tutorialsButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.tutorialsButton_OnClick);
            // 
            // InfoGroup
            // 
            resources.ApplyResources(this.InfoGroup, "InfoGroup");
            this.InfoGroup.Controls.Add(this.HelpMenu);
            this.InfoGroup.Controls.Add(this.LanguageMenu);
            this.InfoGroup.Controls.Add(this.About);
            this.InfoGroup.Id = "adxRibbonGroup_1a4bd76021a2499a9fbb05eea18813da";
            this.InfoGroup.Image = 13;
            this.InfoGroup.ImageList = this.SmallIcons;
            this.InfoGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.InfoGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // HelpMenu
            // 
            resources.ApplyResources(this.HelpMenu, "HelpMenu");
            this.HelpMenu.Controls.Add(this.GettingStarted);
            this.HelpMenu.Controls.Add(this.SupportCenter);
            this.HelpMenu.Controls.Add(this.UsersManual);
            this.HelpMenu.Id = "adxRibbonMenu_ddd084d9e4d2468d8c5870cedda8ab95";
            this.HelpMenu.Image = 4;
            this.HelpMenu.ImageList = this.SmallIcons;
            this.HelpMenu.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.HelpMenu.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // GettingStarted
            // 
            resources.ApplyResources(this.GettingStarted, "GettingStarted");
            this.GettingStarted.Id = "adxRibbonButton_6bdf4c09e3fa4206ad2ecf7b771e4f1a";
            this.GettingStarted.Image = 5;
            this.GettingStarted.ImageList = this.SmallIcons;
            this.GettingStarted.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.GettingStarted.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.GettingStarted.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.GettingStarted_OnClick);
            // 
            // SupportCenter
            // 
            resources.ApplyResources(this.SupportCenter, "SupportCenter");
            this.SupportCenter.Id = "adxRibbonButton_aa46eba2dcdd4456acec611968fc95c5";
            this.SupportCenter.Image = 11;
            this.SupportCenter.ImageList = this.SmallIcons;
            this.SupportCenter.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.SupportCenter.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.SupportCenter.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.SupportCenter_OnClick);
            // 
            // UsersManual
            // 
            resources.ApplyResources(this.UsersManual, "UsersManual");
            this.UsersManual.Id = "adxRibbonButton_7a86ad11f4ac4411a16e4b1ed853e46f";
            this.UsersManual.Image = 6;
            this.UsersManual.ImageList = this.SmallIcons;
            this.UsersManual.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.UsersManual.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.UsersManual.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.UsersManual_OnClick);
            // 
            // LanguageMenu
            // 
            resources.ApplyResources(this.LanguageMenu, "LanguageMenu");
            this.LanguageMenu.Controls.Add(this.Slovensko);
            this.LanguageMenu.Controls.Add(this.English);
            this.LanguageMenu.Controls.Add(this.Deutsch);
            this.LanguageMenu.Controls.Add(this.Espanol);
            this.LanguageMenu.Controls.Add(this.Hrvatski);
            this.LanguageMenu.Controls.Add(this.Portugese);
            this.LanguageMenu.Controls.Add(this.Russian);
            this.LanguageMenu.Controls.Add(this.Polski);
            this.LanguageMenu.Controls.Add(this.Chinese);
            this.LanguageMenu.Controls.Add(this.Italian);
            this.LanguageMenu.Controls.Add(this.French);
            this.LanguageMenu.Id = "adxRibbonMenu_2ee3ccdaf29d49f7bb8f5de58fb08cc3";
            this.LanguageMenu.Image = 0;
            this.LanguageMenu.ImageList = this.SmallIcons;
            this.LanguageMenu.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.LanguageMenu.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // Slovensko
            // 
            resources.ApplyResources(this.Slovensko, "Slovensko");
            this.Slovensko.Id = "adxRibbonButton_a690b62b1d4c444b8c70db2146d00284";
            this.Slovensko.Image = 2;
            this.Slovensko.ImageList = this.SmallIcons;
            this.Slovensko.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Slovensko.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Slovensko.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Slovensko_OnClick);
            // 
            // English
            // 
            resources.ApplyResources(this.English, "English");
            this.English.Id = "adxRibbonButton_5da3e03e2dc3456c97525e6f506b4cd5";
            this.English.Image = 1;
            this.English.ImageList = this.SmallIcons;
            this.English.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.English.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.English.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.English_OnClick);
            // 
            // Deutsch
            // 
            resources.ApplyResources(this.Deutsch, "Deutsch");
            this.Deutsch.Id = "adxRibbonButton_afbf16ca18994b4a8cf7fe070bd5fe8f";
            this.Deutsch.Image = 0;
            this.Deutsch.ImageList = this.SmallIcons;
            this.Deutsch.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Deutsch.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Deutsch.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Deutch_OnClick);
            // 
            // Espanol
            // 
            resources.ApplyResources(this.Espanol, "Espanol");
            this.Espanol.Id = "adxRibbonButton_f17ea4781e98485f9b33a61caa0f3bb4";
            this.Espanol.Image = 7;
            this.Espanol.ImageList = this.SmallIcons;
            this.Espanol.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Espanol.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Espanol.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Espanol_OnClick);
            // 
            // Hrvatski
            // 
            resources.ApplyResources(this.Hrvatski, "Hrvatski");
            this.Hrvatski.Id = "adxRibbonButton_fc657dd93c6545309f149ca719b54d9a";
            this.Hrvatski.Image = 8;
            this.Hrvatski.ImageList = this.SmallIcons;
            this.Hrvatski.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Hrvatski.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Hrvatski.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Hrvatski_OnClick);
            // 
            // Portugese
            // 
            resources.ApplyResources(this.Portugese, "Portugese");
            this.Portugese.Id = "adxRibbonButton_7d00991cc68240e4a85387dee542a040";
            this.Portugese.Image = 9;
            this.Portugese.ImageList = this.SmallIcons;
            this.Portugese.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Portugese.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Portugese.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Portugese_OnClick);
            // 
            // Russian
            // 
            resources.ApplyResources(this.Russian, "Russian");
            this.Russian.Id = "adxRibbonButton_7f254f228fef44acabcf72bd55dddd80";
            this.Russian.Image = 10;
            this.Russian.ImageList = this.SmallIcons;
            this.Russian.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Russian.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Russian.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Russian_OnClick);
            // 
            // Polski
            // 
            resources.ApplyResources(this.Polski, "Polski");
            this.Polski.Id = "adxRibbonButton_4bd14bfec441498c8dda515437cfa73d";
            this.Polski.Image = 12;
            this.Polski.ImageList = this.SmallIcons;
            this.Polski.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Polski.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Polski.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Polski_OnClick);
            // 
            // Chinese
            // 
            resources.ApplyResources(this.Chinese, "Chinese");
            this.Chinese.Id = "adxRibbonButton_807a702232424dbcb8b99a9c3471a0bc";
            this.Chinese.Image = 17;
            this.Chinese.ImageList = this.SmallIcons;
            this.Chinese.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Chinese.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Chinese.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Chinese_OnClick);
            // 
            // Italian
            // 
            resources.ApplyResources(this.Italian, "Italian");
            this.Italian.Id = "adxRibbonButton_3361e39908e441fda59fbde032a5404c";
            this.Italian.Image = 31;
            this.Italian.ImageList = this.SmallIcons;
            this.Italian.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Italian.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Italian.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Italian_OnClick);
            // 
            // French
            // 
            resources.ApplyResources(this.French, "French");
            this.French.Id = "adxRibbonButton_deaa40a5c3b74cd48f48399c07390d79";
            this.French.Image = 32;
            this.French.ImageList = this.SmallIcons;
            this.French.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.French.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.French.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.French_OnClick);
            // 
            // About
            // 
            resources.ApplyResources(this.About, "About");
            this.About.Id = "adxRibbonButton_9056a4a6c40d4a66b8a9a416ffa47701";
            this.About.Image = 3;
            this.About.ImageList = this.SmallIcons;
            this.About.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.About.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.About.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.About_OnClick);
            // 
            // LicenceGroup
            // 
            resources.ApplyResources(this.LicenceGroup, "LicenceGroup");
            this.LicenceGroup.Controls.Add(this.RemainingDays);
            this.LicenceGroup.Controls.Add(this.Buy);
            this.LicenceGroup.Controls.Add(this.Activate);
            this.LicenceGroup.Id = "adxRibbonGroup_dfd6b7ac23d24938bcc6bdcdcee81119";
            this.LicenceGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.LicenceGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // RemainingDays
            // 
            resources.ApplyResources(this.RemainingDays, "RemainingDays");
            this.RemainingDays.Id = "adxRibbonButton_d2a78809ae5b40af8533b83dfd52eaab";
            this.RemainingDays.Image = 24;
            this.RemainingDays.ImageList = this.SmallIcons;
            this.RemainingDays.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.RemainingDays.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.RemainingDays.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.RemainingDays_OnClick);
            // 
            // Buy
            // 
            resources.ApplyResources(this.Buy, "Buy");
            this.Buy.Id = "adxRibbonButton_f6a85d3a8da9452d8a878a8bbe964167";
            this.Buy.Image = 29;
            this.Buy.ImageList = this.SmallIcons;
            this.Buy.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Buy.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Buy.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Buy_OnClick);
            // 
            // Activate
            // 
            resources.ApplyResources(this.Activate, "Activate");
            this.Activate.Id = "adxRibbonButton_5356530665ca40fd8da77b1920a56554";
            this.Activate.Image = 30;
            this.Activate.ImageList = this.SmallIcons;
            this.Activate.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.Activate.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.Activate.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.Activate_OnClick);
            // 
            // ExcelEvents
            // 
            this.ExcelEvents.SheetSelectionChange += new AddinExpress.MSO.ADXExcelSheet_EventHandler(this.ExcelEvents_SheetSelectionChange);
            this.ExcelEvents.SheetActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_SheetActivate);
            this.ExcelEvents.SheetDeactivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_SheetDeactivate);
            this.ExcelEvents.WorkbookOpen += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_WorkbookOpen);
            this.ExcelEvents.WorkbookActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_WorkbookActivate);
            this.ExcelEvents.WorkbookDeactivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.ExcelEvents_WorkbookDeactivate);
            this.ExcelEvents.WorkbookBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.ExcelEvents_WorkbookBeforeClose);
            this.ExcelEvents.AfterCalculate += new System.EventHandler(this.ExcelEvents_AfterCalculate);
            this.ExcelEvents.ProtectedViewWindowBeforeClose += new AddinExpress.MSO.ADXExcelProtectedViewWindowBeforeClose_EventHandler(this.ExcelEvents_ProtectedViewWindowBeforeClose);
            this.ExcelEvents.SheetBeforeDelete += new AddinExpress.MSO.ADXExcelSheetBeforeDelete_EventHandler(this.ExcelEvents_SheetBeforeDelete);
            this.ExcelEvents.CommandBarsUpdate += new System.EventHandler(this.ExcelEvents_CommandBarsUpdate);
            // 
            // LanguageSelection
            // 
            this.LanguageSelection.Id = "adxRibbonButton_41b034e0dfa44fcf94e062379b5daa9a";
            this.LanguageSelection.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.LanguageSelection.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonLabel1
            // 
            this.adxRibbonLabel1.Id = "adxRibbonLabel_0a7b6885d33c4cdb97d0502ce8e3af13";
            this.adxRibbonLabel1.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // adxRibbonItem1
            // 
            this.adxRibbonItem1.Id = "adxRibbonItem_bcc16639bea145cd9b15089194c7fa3b";
            this.adxRibbonItem1.ImageList = this.BigIcons;
            this.adxRibbonItem1.ImageTransparentColor = System.Drawing.Color.Transparent;
            // 
            // notificationPane
            // 
            this.notificationPane.ControlProgID = "RalteTra.Forms.Notification";
            this.notificationPane.DockPosition = AddinExpress.MSO.ADXCTPDockPosition.ctpDockPositionTop;
            this.notificationPane.DockPositionRestrict = AddinExpress.MSO.ADXCTPDockPositionRestrict.ctpDockPositionRestrictNoChange;
            this.notificationPane.Height = 58;
            this.notificationPane.OutlookWindows = AddinExpress.MSO.ADXCTPOutlookWindow.None;
            this.notificationPane.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            resources.ApplyResources(this.notificationPane, "notificationPane");
            this.notificationPane.Visible = false;
            this.notificationPane.Width = 300;
            // 
            // BackStageEventController
            // 
            this.BackStageEventController.Id = "adxBackstageView_423cd0ccf8274c9582c201051b07f10d";
            this.BackStageEventController.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.BackStageEventController.OnShow += new AddinExpress.MSO.ADXBackstage_EventHandler(this.BackStage_OnShow);
            this.BackStageEventController.OnHide += new AddinExpress.MSO.ADXBackstage_EventHandler(this.BackStage_OnHide);
            // 
            // staticExportPane
            // 
            this.staticExportPane.ControlProgID = "RalteTra.Forms.Export.StaticExportDocument";
            this.staticExportPane.DockPosition = AddinExpress.MSO.ADXCTPDockPosition.ctpDockPositionTop;
            this.staticExportPane.DockPositionRestrict = AddinExpress.MSO.ADXCTPDockPositionRestrict.ctpDockPositionRestrictNoChange;
            this.staticExportPane.Height = 58;
            this.staticExportPane.OutlookWindows = AddinExpress.MSO.ADXCTPOutlookWindow.None;
            this.staticExportPane.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            resources.ApplyResources(this.staticExportPane, "staticExportPane");
            this.staticExportPane.Visible = false;
            this.staticExportPane.Width = 300;
            // 
            // adxKeyboardShortcutFullScreen
            // 
            resources.ApplyResources(this.adxKeyboardShortcutFullScreen, "adxKeyboardShortcutFullScreen");
            this.adxKeyboardShortcutFullScreen.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.adxKeyboardShortcutFullScreen.Action += new AddinExpress.MSO.ADXAction_EventHandler(this.adxKeyboardShortcutFullScreen_Action);
            // 
            // AddinModule
            // 
            resources.ApplyResources(this, "$this");
            this.HandleShortcuts = true;
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.TaskPanes.Add(this.notificationPane);
            this.TaskPanes.Add(this.staticExportPane);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinFinalize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
        }

        #endregion

        //This method is required by Add-in Express - do not modify
        //it or move it into a different file
        public override IContainer GetContainer()
        {
            if (components == null)
                components = new Container();
            return components;
        }

        [ComRegisterFunction()]
        //This method is required by Add-in Express - do not modify
        //it or move it into a different file
        public static void AddinRegister(System.Type t)
        {
            ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunction()]
        //This method is required by Add-in Express - do not modify
        //it or move it into a different file
        public static void AddinUnregister(System.Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }
    }
}
