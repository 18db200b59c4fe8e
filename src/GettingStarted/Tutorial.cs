/*
 * Defines the common base for guided tutorials and the helpers that find demo workbooks and read
 * which tutorials a worksheet asks for. Each tutorial keeps the GettingStarted object it was built
 * with. The controller calls its start, eligibility, stop, skip and complete hooks. The helpers
 * read hidden workbook names and worksheet custom properties.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.CSharp.RuntimeBinder;
using System.Linq;
using System.Windows;
using RalteTra.Helpers;
using RalteTra.Localizations;
using RalteTra.VisualizationLogic;
using Window = System.Windows.Window;

 namespace RalteTra.GettingStarted
{
    public abstract class Tutorial
    {
        /// <summary>
        /// Set once at construction, so a later TutorialController.SetGettingStarted call does not
        /// reach tutorials that already exist.
        /// </summary>
        protected readonly GettingStarted gettingStarted;

        #region Abstract Methods

        public abstract void StartTutorial(Window settingsWindow, TutorialController tutorialController);

        public abstract bool ShouldPerform();

        public abstract bool ShouldPerformOnWorkbookActivate();

        public abstract void Stop();

        public abstract void Skip();

        public abstract void Complete();

        #endregion

        #region Constructor

        protected Tutorial(GettingStarted gettingStarted)
        {
            this.gettingStarted = gettingStarted;
        }

        #endregion

        /// <summary>
        /// True only when the active chart is a PartToWholeChart; a null active chart fails the is
        /// test and gives false.
        /// </summary>
        protected bool PartWholeChart()
        {
            return ChartHelpers.GetActiveChart() is PartToWholeChart;
        }
    }

    internal class TutorialHelpers
    {
        #region Methods

        /// <summary>
        /// Reads properties named RALTETRADEMO_&lt;name&gt;, in any case, and returns the
        /// upper-cased names ordered by each property's integer value. For example,
        /// RALTETRADEMO_Styles=2 and RALTETRADEMO_Welcome=1 give WELCOME, then STYLES. A host
        /// object that is not a Worksheet gives an empty list.
        /// </summary>
        public static IEnumerable<string> LoadTutorialsToPerform(object hostObj)
        {
            Excel.Worksheet worksheet = hostObj as Excel.Worksheet;
            Dictionary<string, int> tutorialList = new Dictionary<string, int>();
            if (worksheet == null) return new List<string>();
            foreach (Excel.CustomProperty customProperty in worksheet.CustomProperties)
            {
                string propertyName = customProperty.Name.ToUpperInvariant();
                if (propertyName.Contains("_"))
                {
                    // Only the second part is kept, so RALTETRADEMO_A_B yields A.
                    string[] nameParts = propertyName.Split('_');
                    if (nameParts[0].Equals("RALTETRADEMO", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Add throws when two properties share the same name part, and int.Parse
                        // throws when the value is not an integer.
                        tutorialList.Add(nameParts[1], int.Parse(customProperty.Value));
                    }
                }
            }
            return tutorialList.OrderBy(hs => hs.Value).Select(hs => hs.Key);
        }

        /// <summary>
        /// Any hidden name that starts with RALTETRADEMO, compared ignoring case, marks a demo;
        /// visible names are skipped.
        /// </summary>
        public static bool IsDemoWorkbook(Excel.Workbook activeWorkbook)
        {
            foreach (Excel.Name name in activeWorkbook.Names)
            {
                if (!name.Visible && name.Name.ToUpperInvariant().StartsWith("RALTETRADEMO", StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stricter than IsDemoWorkbook: it needs a hidden name that equals
        /// RALTETRADEMO_GETTINGSTARTED exactly, ignoring case.
        /// </summary>
        public static bool IsGettingStartedDemoWorkbook(Excel.Workbook activeWorkbook)
        {
            foreach (Excel.Name name in activeWorkbook.Names)
            {
                if (!name.Visible && name.Name.ToUpperInvariant().Equals("RALTETRADEMO_GETTINGSTARTED", StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Constructor

        public TutorialHelpers()
        {

        }

        #endregion
    }
}
