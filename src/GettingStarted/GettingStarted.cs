/*
 * Tracks which getting-started tutorial steps the user has completed or skipped, and answers
 * whether each step should be shown. Completion flags for most steps round-trip through a
 * "GettingStarted" XML element via the settings constructor and ToXML. Skip flags,
 * SecondChartCompleted and the three Insert… properties live only in memory and reset whenever a
 * new instance is built. Most Complete… methods go through private properties whose setters invoke
 * the ValueChanged callback. Skip… methods and the XML constructor write fields directly and raise
 * no callback. ShouldShow… methods combine these flags, and some also require an earlier step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using RalteTra.Helpers;

namespace RalteTra.GettingStarted
{
    public class GettingStarted
    {
        /// <summary>
        /// Invoked by every private completion property setter except SecondChartCompleted's, on
        /// each assignment, even when the value was already true. Neither constructor checks it for
        /// null, so a null callback makes the first Complete… call that goes through such a setter
        /// throw NullReferenceException.
        /// </summary>
        private readonly GettingStarted.ValueChanged Changed;

        /// <summary>
        /// Each *Completed field except secondChartCompleted is loaded and saved as XML; *Skipped
        /// fields are never persisted, so a skip lasts only for this instance. Eight steps have no
        /// Skipped field (welcome, first chart, time and structure, negative explainer, single
        /// highlight, second chart, export, waterfall break), so only completion can hide them.
        /// </summary>
        private bool welcomeCompleted, firstChartCompleted, absoluteFormatSkipped, absoluteFormatCompleted, chartStylesSkipped,
            chartStylesCompleted, updateChartValuesSkipped, updateChartValuesCompleted, timeAndStructureCompleted, lolipopChartSkipped,
            lolipopChartCompleted, labelDensitySkipped, labelDensityCompleted, scenarioSkipped, scenarioCompleted, partWholeResizeSkipped,
            partWholeResizeCompleted, partWholeSuppressSkipped, partWholeSuppressCompleted, calculateVariancesSkipped, calculateVariancesCompleted,
            relativeVarianceSkipped, relativeVarianceCompleted, negativeExplainerCompleted, negativeIsGoodSkipped, negativeIsGoodCompleted,
            moveChartSkipped, moveChartCompleted, reportSettingsSkipped, reportSettingsCompleted, differenceHighlightSkipped,
            differenceHighlightCompleted, singleHighlightCompleted, scaleSkipped, scaleCompleted, embeddedChartSkipped, embeddedChartCompleted,
            limitOutlierSkipped, limitOutliersCompleted, secondChartCompleted, exportToPowerPointCompleted, waterfallBreakCompleted;

        /// <summary>
        /// Shared pattern for the private completion properties below: the setter stores the field
        /// first and then calls Changed, so the callback already sees the new value. Code that
        /// assigns a backing field directly bypasses the callback.
        /// </summary>
        private bool WelcomeCompleted
        {
            get { return welcomeCompleted; }
            set
            {
                welcomeCompleted = value;
                Changed();
            }
        }

        /// <summary>
        /// Set only by CompleteInsertFirstChart; it lives in memory, is not written by ToXML and
        /// raises no Changed callback.
        /// </summary>
        public bool InsertFirstChartCompleted { get; private set; }

        /// <summary>
        /// Prerequisite for three later steps: the AbsoluteFormat, ChartStyles and
        /// UpdateChartValues ShouldShow methods return false until this is true.
        /// </summary>
        private bool FirstChartCompleted
        {
            get { return firstChartCompleted; }
            set
            {
                firstChartCompleted = value;
                Changed();
            }
        }

        private bool AbsoluteFormatCompleted
        {
            get { return absoluteFormatCompleted; }
            set
            {
                absoluteFormatCompleted = value;
                Changed();
            }
        }

        private bool ChartStylesCompleted
        {
            get { return chartStylesCompleted; }
            set
            {
                chartStylesCompleted = value;
                Changed();
            }
        }

        private bool UpdateChartValuesCompleted
        {
            get { return updateChartValuesCompleted; }
            set
            {
                updateChartValuesCompleted = value;
                Changed();
            }
        }

        private bool TimeAndStructureCompleted
        {
            get { return timeAndStructureCompleted; }
            set
            {
                timeAndStructureCompleted = value;
                Changed();
            }
        }

        private bool LolipopChartCompleted
        {
            get { return lolipopChartCompleted; }
            set
            {
                lolipopChartCompleted = value;
                Changed();
            }
        }

        private bool LabelDensityCompleted
        {
            get { return labelDensityCompleted; }
            set
            {
                labelDensityCompleted = value;
                Changed();
            }
        }

        private bool ScenarioCompleted
        {
            get { return scenarioCompleted; }
            set
            {
                scenarioCompleted = value;
                Changed();
            }
        }

        private bool PartWholeResizeCompleted
        {
            get { return partWholeResizeCompleted; }
            set
            {
                partWholeResizeCompleted = value;
                Changed();
            }
        }

        private bool PartWholeSuppressCompleted
        {
            get { return partWholeSuppressCompleted; }
            set
            {
                partWholeSuppressCompleted = value;
                Changed();
            }
        }

        private bool CalculateVariancesCompleted
        {
            get { return calculateVariancesCompleted; }
            set
            {
                calculateVariancesCompleted = value;
                Changed();
            }
        }

        private bool RelativeVarianceCompleted
        {
            get { return relativeVarianceCompleted; }
            set
            {
                relativeVarianceCompleted = value;
                Changed();
            }
        }

        private bool NegativeExplainerCompleted
        {
            get { return negativeExplainerCompleted; }
            set
            {
                negativeExplainerCompleted = value;
                Changed();
            }
        }

        private bool NegativeIsGoodCompleted
        {
            get { return negativeIsGoodCompleted; }
            set
            {
                negativeIsGoodCompleted = value;
                Changed();
            }
        }

        /// <summary>
        /// In memory only, so on a freshly built instance ShouldShowMoveChartTutorial returns false
        /// until CompleteInsertMoveChartTutorial runs again, even if the move-chart step itself was
        /// never completed.
        /// </summary>
        public bool InsertMoveChartCompleted { get; private set; }

        private bool MoveChartCompleted
        {
            get { return moveChartCompleted; }
            set
            {
                moveChartCompleted = value;
                Changed();
            }
        }

        /// <summary>
        /// Set only by CompleteInsertMultplesTutorial; it is neither persisted nor followed by a
        /// Changed callback, and no ShouldShow method in this class reads it.
        /// </summary>
        public bool InsertMultiplesCompleted { get; private set; }

        private bool ReportSettingsCompleted
        {
            get { return reportSettingsCompleted; }
            set
            {
                reportSettingsCompleted = value;
                Changed();
            }
        }

        private bool DifferenceHighlightCompleted
        {
            get { return differenceHighlightCompleted; }
            set
            {
                differenceHighlightCompleted = value;
                Changed();
            }
        }

        private bool SingleHighlightCompleted
        {
            get { return singleHighlightCompleted; }
            set
            {
                singleHighlightCompleted = value;
                Changed();
            }
        }

        private bool ScaleCompleted
        {
            get { return scaleCompleted; }
            set
            {
                scaleCompleted = value;
                Changed();
            }
        }

        /// <summary>
        /// Also gates the export step: ShouldShowExportToPowerPointTutorial returns false while
        /// this is false.
        /// </summary>
        private bool EmbeddedChartCompleted
        {
            get { return embeddedChartCompleted; }
            set
            {
                embeddedChartCompleted = value;
                Changed();
            }
        }

        private bool LimitOutliersCompleted
        {
            get { return limitOutliersCompleted; }
            set
            {
                limitOutliersCompleted = value;
                Changed();
            }
        }

        /// <summary>
        /// Unlike the other completion properties, the setter stores the value without calling
        /// Changed. The field is also absent from the XML, so each new instance starts with it
        /// false and ShouldShowSecondChartTutorial returns true again.
        /// </summary>
        public bool SecondChartCompleted
        {
            get { return secondChartCompleted; }
            private set
            {
                secondChartCompleted = value;
            }
        }

        private bool ExportToPowerPointCompleted
        {
            get { return exportToPowerPointCompleted; }
            set
            {
                exportToPowerPointCompleted = value;
                Changed();
            }
        }

        private bool WaterfallBreakCompleted
        {
            get { return waterfallBreakCompleted; }
            set
            {
                waterfallBreakCompleted = value;
                Changed();
            }
        }

        /// <summary>
        /// Every flag starts false. That makes each ShouldShow method without a prerequisite return
        /// true, while the FirstChart-gated, MoveChart and Export methods return false.
        /// </summary>
        public GettingStarted(GettingStarted.ValueChanged valueChanged)
        {
            this.Changed = valueChanged;
        }

        /// <summary>
        /// Looks for a child named "GettingStarted" under settings, whereas ToXML returns an
        /// element that already has that name. Its output must therefore sit inside a parent
        /// element before being passed here. Fields are assigned directly, so loading raises no
        /// Changed callback.
        /// </summary>
        public GettingStarted(XElement settings, GettingStarted.ValueChanged valueChanged)
            : this(valueChanged)
        {
            var gettingStarted = settings.Element("GettingStarted");
            welcomeCompleted = gettingStarted.GetBoolValue("WelcomeCompleted", false);
            firstChartCompleted = gettingStarted.GetBoolValue("FirstChartCompleted", false);
            absoluteFormatCompleted = gettingStarted.GetBoolValue("AbsoluteFormatCompleted", false);
            chartStylesCompleted = gettingStarted.GetBoolValue("ChartStylesCompleted", false);
            updateChartValuesCompleted = gettingStarted.GetBoolValue("UpdateChartValuesCompleted", false);
            differenceHighlightCompleted = gettingStarted.GetBoolValue("DifferenceHighlightCompleted", false);
            singleHighlightCompleted = gettingStarted.GetBoolValue("SingleHighlightCompleted", false);
            timeAndStructureCompleted = gettingStarted.GetBoolValue("TimeAndStructureCompleted", false);
            // These element names must match ToXML's strings exactly, including the "Lolipop"
            // spelling; under a different name the saved value is not found and the false default
            // is used, so the step shows again.
            lolipopChartCompleted = gettingStarted.GetBoolValue("LolipopChartCompleted", false);
            labelDensityCompleted = gettingStarted.GetBoolValue("LabelDensityCompleted", false);
            scenarioCompleted = gettingStarted.GetBoolValue("ScenarioCompleted", false);
            partWholeResizeCompleted = gettingStarted.GetBoolValue("PartWholeResizeCompleted", false);
            partWholeSuppressCompleted = gettingStarted.GetBoolValue("PartWholeSuppressCompleted", false);
            calculateVariancesCompleted = gettingStarted.GetBoolValue("CalculateVariancesCompleted", false);
            relativeVarianceCompleted = gettingStarted.GetBoolValue("RelativeVarianceCompleted", false);
            negativeExplainerCompleted = gettingStarted.GetBoolValue("NegativeExplainerCompleted", false);
            negativeIsGoodCompleted = gettingStarted.GetBoolValue("NegativeIsGoodCompleted", false);
            moveChartCompleted = gettingStarted.GetBoolValue("MoveChartCompleted", false);
            reportSettingsCompleted = gettingStarted.GetBoolValue("ReportSettingsCompleted", false);
            scaleCompleted = gettingStarted.GetBoolValue("ScaleCompleted", false);
            embeddedChartCompleted = gettingStarted.GetBoolValue("EmbeddedChartCompleted", false);
            limitOutliersCompleted = gettingStarted.GetBoolValue("LimitOutliersCompleted", false);
            exportToPowerPointCompleted = gettingStarted.GetBoolValue("ExportToPowerPointCompleted", false);
            waterfallBreakCompleted = gettingStarted.GetBoolValue("WaterfallBreakCompleted", false);
        }

        /// <summary>
        /// Writes 24 completion flags as child elements whose text is bool.ToString ("True" or
        /// "False"). The order differs from the constructor's reads, but the reads go by name. Skip
        /// flags, SecondChartCompleted and the Insert… properties are not written.
        /// </summary>
        public XElement ToXML()
        {
            var settings = new XElement("GettingStarted");
            settings.Add(new XElement("WelcomeCompleted") { Value = welcomeCompleted.ToString() });
            settings.Add(new XElement("FirstChartCompleted") { Value = firstChartCompleted.ToString() });
            settings.Add(new XElement("AbsoluteFormatCompleted") { Value = absoluteFormatCompleted.ToString() });
            settings.Add(new XElement("ChartStylesCompleted") { Value = chartStylesCompleted.ToString() });
            settings.Add(new XElement("UpdateChartValuesCompleted") { Value = updateChartValuesCompleted.ToString() });
            settings.Add(new XElement("DifferenceHighlightCompleted") { Value = differenceHighlightCompleted.ToString() });
            settings.Add(new XElement("SingleHighlightCompleted") { Value = singleHighlightCompleted.ToString() });
            settings.Add(new XElement("TimeAndStructureCompleted") { Value = timeAndStructureCompleted.ToString() });
            settings.Add(new XElement("LolipopChartCompleted") { Value = lolipopChartCompleted.ToString() });
            settings.Add(new XElement("LabelDensityCompleted") { Value = labelDensityCompleted.ToString() });
            settings.Add(new XElement("ScenarioCompleted") { Value = scenarioCompleted.ToString() });
            settings.Add(new XElement("PartWholeResizeCompleted") { Value = partWholeResizeCompleted.ToString() });
            settings.Add(new XElement("PartWholeSuppressCompleted") { Value = partWholeSuppressCompleted.ToString() });
            settings.Add(new XElement("RelativeVarianceCompleted") { Value = relativeVarianceCompleted.ToString() });
            settings.Add(new XElement("CalculateVariancesCompleted") { Value = calculateVariancesCompleted.ToString() });
            settings.Add(new XElement("NegativeExplainerCompleted") { Value = negativeExplainerCompleted.ToString() });
            settings.Add(new XElement("NegativeIsGoodCompleted") { Value = negativeIsGoodCompleted.ToString() });
            settings.Add(new XElement("MoveChartCompleted") { Value = moveChartCompleted.ToString() });
            settings.Add(new XElement("ReportSettingsCompleted") { Value = reportSettingsCompleted.ToString() });
            settings.Add(new XElement("ScaleCompleted") { Value = scaleCompleted.ToString() });
            settings.Add(new XElement("EmbeddedChartCompleted") { Value = embeddedChartCompleted.ToString() });
            settings.Add(new XElement("LimitOutliersCompleted") { Value = limitOutliersCompleted.ToString() });
            settings.Add(new XElement("ExportToPowerPointCompleted") { Value = exportToPowerPointCompleted.ToString() });
            settings.Add(new XElement("WaterfallBreakCompleted") { Value = waterfallBreakCompleted.ToString() });
            return settings;
        }

        /// <summary>
        /// Only completion hides the welcome step; there is no skip for it.
        /// </summary>
        public bool ShouldShowWelcomeTutorial()
        {
            return !welcomeCompleted;
        }

        public bool ShouldShowFirstChartTutorial()
        {
            return !firstChartCompleted;
        }

        /// <summary>
        /// Trace: on a fresh instance after CompleteFirstChartTutorial this returns true; after
        /// SkipAbsoluteFormatTutorial it returns false. A new instance loaded from XML returns true
        /// again unless the step was completed, because the skip is not saved.
        /// </summary>
        public bool ShouldShowAbsoluteFormatTutorial()
        {
            return !absoluteFormatCompleted && !absoluteFormatSkipped && firstChartCompleted;
        }

        public bool ShouldShowChartStylesTutorial()
        {
            return !chartStylesCompleted && !chartStylesSkipped && firstChartCompleted;
        }

        public bool ShouldShowUpdateChartValuesTutorial()
        {
            return !updateChartValuesCompleted && !updateChartValuesSkipped && firstChartCompleted;
        }

        /// <summary>
        /// No skip flag is consulted; SkipTimeAndStructureTutorial sets the completed field
        /// instead, so skipping hides this step just as completion does.
        /// </summary>
        public bool ShouldShowTimeAndStructureTutorial()
        {
            return !timeAndStructureCompleted;
        }

        public bool ShouldShowLolipopTutorial()
        {
            return !lolipopChartCompleted && !lolipopChartSkipped;
        }

        public bool ShouldShowLabelDensityTutorial()
        {
            return !labelDensityCompleted && !labelDensitySkipped;
        }

        public bool ShouldShowScenariosTutorial()
        {
            return !scenarioCompleted && !scenarioSkipped;
        }

        public bool ShouldShowPartWholeResizeTutorial()
        {
            return !partWholeResizeSkipped && !partWholeResizeCompleted;
        }

        public bool ShouldShowPartWholeSuppressTutorial()
        {
            return !partWholeSuppressCompleted && !partWholeSuppressSkipped;
        }

        /// <summary>
        /// Needs InsertMoveChartCompleted, which is in-memory only, in addition to the usual
        /// completed and skipped checks.
        /// </summary>
        public bool ShouldShowMoveChartTutorial()
        {
            return !moveChartCompleted && !moveChartSkipped && InsertMoveChartCompleted;
        }

        public bool ShouldShowCalculateVariancesTutorial()
        {
            return !calculateVariancesCompleted && !calculateVariancesSkipped;
        }

        public bool ShouldShowRelativeVarianceTutorial()
        {
            return !relativeVarianceCompleted && !relativeVarianceSkipped;
        }

        /// <summary>
        /// No skip method exists for this explainer, so only CompleteNegativeExplainer makes this
        /// return false.
        /// </summary>
        public bool ShouldShowNegativeExplainer()
        {
            return !negativeExplainerCompleted;
        }

        public bool ShouldShowNegativeIsGoodTutorial()
        {
            return !negativeIsGoodCompleted && !negativeIsGoodSkipped;
        }

        public bool ShouldShowReportSettingsTutorial()
        {
            return !reportSettingsCompleted && !reportSettingsSkipped;
        }

        public bool ShouldShowDifferenceHighlightTutorial()
        {
            return !differenceHighlightCompleted && !differenceHighlightSkipped;
        }

        public bool ShouldShowSingleHighlightTutorial()
        {
            return !singleHighlightCompleted;
        }

        public bool ShouldShowScaleTutorial()
        {
            return !scaleCompleted && !scaleSkipped;
        }

        public bool ShouldShowEmbeddedChartTutorial()
        {
            return !embeddedChartSkipped && !embeddedChartCompleted;
        }

        /// <summary>
        /// Pairs the singular limitOutlierSkipped field with the plural limitOutliersCompleted
        /// field, and SkipLimitOutliersTutorial writes the former.
        /// </summary>
        public bool ShouldShowLimitOutliersTutorial()
        {
            return !limitOutlierSkipped && !limitOutliersCompleted;
        }

        /// <summary>
        /// Depends on secondChartCompleted, which is not saved, so this returns true on every newly
        /// built instance.
        /// </summary>
        public bool ShouldShowSecondChartTutorial()
        {
            return !secondChartCompleted;
        }

        /// <summary>
        /// Has no skip flag and waits on the embedded chart step: while embeddedChartCompleted is
        /// false this returns false, even if the export was never done. Skipping the embedded chart
        /// does not satisfy the prerequisite.
        /// </summary>
        public bool ShouldShowExportToPowerPointTutorial()
        {
            return !exportToPowerPointCompleted && embeddedChartCompleted;
        }
        /// <summary>
        /// Only CompleteWaterfallBreakTutorial can make this return false.
        /// </summary>
        public bool ShouldShowWaterfallBreakTutorial()
        {
            return !waterfallBreakCompleted;
        }

        /// <summary>
        /// Assigns through the property, so Changed fires; calling it again fires Changed again
        /// even though the flag is already true.
        /// </summary>
        public void CompleteWelcomeTutorial()
        {
            WelcomeCompleted = true;
        }

        public void CompleteFirstChartTutorial()
        {
            FirstChartCompleted = true;
        }

        /// <summary>
        /// Sets an auto-property, so no Changed callback runs and nothing is persisted.
        /// </summary>
        public void CompleteInsertFirstChart()
        {
            InsertFirstChartCompleted = true;
        }

        public void CompleteAbsoluteFormatTutorial()
        {
            AbsoluteFormatCompleted = true;
        }

        public void CompleteChartStylesTutorial()
        {
            ChartStylesCompleted = true;
        }

        public void CompleteUpdateChartValuesTutorial()
        {
            UpdateChartValuesCompleted = true;
        }

        public void CompleteTimeAndStructureTutorial()
        {
            TimeAndStructureCompleted = true;
        }

        public void CompleteLolipopTutorial()
        {
            LolipopChartCompleted = true;
        }

        public void CompleteLabelDensityTutorial()
        {
            LabelDensityCompleted = true;
        }

        public void CompleteScenarioTutorial()
        {
            ScenarioCompleted = true;
        }

        public void CompletePartWholeResizeTutorial()
        {
            PartWholeResizeCompleted = true;
        }

        public void CompletePartWholeSuppressTutorial()
        {
            PartWholeSuppressCompleted = true;
        }

        /// <summary>
        /// Auto-property assignment: no callback, and it is what unlocks
        /// ShouldShowMoveChartTutorial for this instance.
        /// </summary>
        public void CompleteInsertMoveChartTutorial()
        {
            InsertMoveChartCompleted = true;
        }

        public void CompleteMoveChartTutorial()
        {
            MoveChartCompleted = true;
        }

        public void CompleteCalculateVariancesTutorial()
        {
            CalculateVariancesCompleted = true;
        }

        public void CompleteRelativeVarianceTutorial()
        {
            RelativeVarianceCompleted = true;
        }

        public void CompleteNegativeExplainer()
        {
            NegativeExplainerCompleted = true;
        }

        public void CompleteNegativeIsGoodTutorial()
        {
            NegativeIsGoodCompleted = true;
        }

        /// <summary>
        /// Auto-property assignment with no callback or persistence.
        /// </summary>
        public void CompleteInsertMultplesTutorial()
        {
            InsertMultiplesCompleted = true;
        }

        public void CompleteReportSettingsTutorial()
        {
            ReportSettingsCompleted = true;
        }

        public void CompleteDifferenceHighlightTutorial()
        {
            DifferenceHighlightCompleted = true;
        }

        public void CompleteSingleHighlightTutorial()
        {
            SingleHighlightCompleted = true;
        }

        public void CompleteScaleTutorial()
        {
            ScaleCompleted = true;
        }

        public void CompleteEmbeddedChartTutorial()
        {
            EmbeddedChartCompleted = true;
        }

        public void CompleteLimitOutliersTutorial()
        {
            LimitOutliersCompleted = true;
        }

        /// <summary>
        /// Goes through SecondChartCompleted, whose setter does not call Changed, so the owner is
        /// not notified.
        /// </summary>
        public void CompleteSecondChartTutorial()
        {
            SecondChartCompleted = true;
        }

        public void CompleteExportToPowerPointTutorial()
        {
            ExportToPowerPointCompleted = true;
        }

        public void CompleteWaterfallBreakTutorial()
        {
            WaterfallBreakCompleted = true;
        }

        /// <summary>
        /// Skip methods set in-memory fields without calling Changed; the effect ends when a new
        /// instance is built, and the step can still be completed later.
        /// </summary>
        public void SkipAbsoluteFormatTutorial()
        {
            absoluteFormatSkipped = true;
        }

        public void SkipChartStylesTutorial()
        {
            chartStylesSkipped = true;
        }

        public void SkipUpdateChartValuesTutorial()
        {
            updateChartValuesSkipped = true;
        }

        /// <summary>
        /// Sets the completed field itself rather than a skip flag. The change therefore appears in
        /// the next ToXML output, but because the property is bypassed, no Changed callback runs.
        /// </summary>
        public void SkipTimeAndStructureTutorial()
        {
            timeAndStructureCompleted = true;
        }

        public void SkipLolipopTutorial()
        {
            lolipopChartSkipped = true;
        }

        public void SkipLabelDensityTutorial()
        {
            labelDensitySkipped = true;
        }

        public void SkipScenarioTutorial()
        {
            scenarioSkipped = true;
        }

        public void SkipPartWholeResizeTutorial()
        {
            partWholeResizeSkipped = true;
        }

        public void SkipPartWholeSuppressTutorial()
        {
            partWholeSuppressSkipped = true;
        }

        public void SkipMoveChartTutorial()
        {
            moveChartSkipped = true;
        }

        public void SkipCalculateVariancesTutorial()
        {
            calculateVariancesSkipped = true;
        }

        public void SkipRelativeVarianceTutorial()
        {
            relativeVarianceSkipped = true;
        }

        public void SkipNegativeIsGoodTutorial()
        {
            negativeIsGoodSkipped = true;
        }

        public void SkipReportSettingsTutorial()
        {
            reportSettingsSkipped = true;
        }

        public void SkipDifferenceHighlightTutorial()
        {
            differenceHighlightSkipped = true;
        }

        public void SkipScaleTutorial()
        {
            scaleSkipped = true;
        }

        /// <summary>
        /// Leaves embeddedChartCompleted false, so ShouldShowExportToPowerPointTutorial keeps
        /// returning false.
        /// </summary>
        public void SkipEmbeddedChartTutorial()
        {
            embeddedChartSkipped = true;
        }

        public void SkipLimitOutliersTutorial()
        {
            limitOutlierSkipped = true;
        }

        /// <summary>
        /// Parameterless, so the callback is not told which flag changed and must read the state
        /// itself, for example through ToXML or the ShouldShow methods.
        /// </summary>
        public delegate void ValueChanged();
    }
}
