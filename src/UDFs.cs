using System.ComponentModel;

namespace RalteTra
{
    /// <summary>
    /// The calculation engine: an XLL module whose public static methods are the worksheet
    /// functions that the charts' worksheet names call. This part sets up the module and the
    /// descriptors that publish each function to Excel, grouped by chart family.
    /// </summary>
    public partial class UDFs
    {
        public UDFs()
        {
            InitializeComponent();
        }

        public UDFs(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Creates the function categories and one descriptor per worksheet function; a
        /// descriptor's FunctionName is the name of the static method it publishes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            VarianceACT = new AddinExpress.MSO.ADXExcelFunctionCategory(components) { CategoryName = "RalteTra VarianceACT" };
            PlusMinus = new AddinExpress.MSO.ADXExcelFunctionCategory(components) { CategoryName = "RalteTra PlusMinus" };
            VarianceArea = new AddinExpress.MSO.ADXExcelFunctionCategory(components) { CategoryName = "RalteTra VarianceArea" };
            PartToWhole = new AddinExpress.MSO.ADXExcelFunctionCategory(components) { CategoryName = "RalteTra PartToWhole" };
            TimeAndStructure = new AddinExpress.MSO.ADXExcelFunctionCategory(components) { CategoryName = "RalteTra TimeAndStructure" };
            Contribution = new AddinExpress.MSO.ADXExcelFunctionCategory(components) { CategoryName = "RalteTra Contribution" };
            CommonUDFs = new AddinExpress.MSO.ADXExcelFunctionCategory(components) { CategoryName = "RalteTra Common" };
            Butterfly = new AddinExpress.MSO.ADXExcelFunctionCategory(components) { CategoryName = "RalteTra Butterfly" };
            VarianceActOffsetUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceActOffset" };
            PlusMinusPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusPositive" };
            PlusMinusNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusNegative" };
            PlusMinusZerosUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusZeros" };
            PlusMinusLabelsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusLabels" };
            AreaBlanksUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaBlanks" };
            AreaXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaXValues" };
            AreaPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaPositive" };
            AreaNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaNegative" };
            AreaLabelsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaLabels" };
            AreaLabelsXValuesBaseUpperUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaLabelsXValuesBaseUpper" };
            AreaLabelsXValuesBaseLowerUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaLabelsXValuesBaseLower" };
            AreaLabelsXValuesComparisonUpperUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaLabelsXValuesComparisonUpper" };
            AreaLabelsXValuesComparisonLowerUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaLabelsXValuesComparisonLower" };
            VarianceACTSeriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTSeries" };
            PartToWholeMaxUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeMax" };
            PartToWholeLegendUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeLegend" };
            PartToWholeMinUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeMin" };
            PartToWholeSumUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeSum" };
            PartToWholeZerosUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeZeros" };
            PartToWholeSumPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeSumPositive" };
            PartToWholeLegendXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeLegendXValues" };
            TimeAndStructureSeriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureSeries" };
            ContributionFixUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionFix" };
            ContributionLabelsFixPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionLabelsFixPositive" };
            ContributionAxisOffsetUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionAxisOffset" };
            ContributionPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionPositive" };
            ContributionNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionNegative" };
            ContributionCumulativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionCumulative" };
            ContributionReversedPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionReversedPositive" };
            ContributionAxisUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionAxis" };
            ContributionReversedNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionReversedNegative" };
            ContributionLabelsValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionLabelsValues" };
            ContributionOffsetUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionOffset" };
            ContributionLinesValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionLinesValues" };
            ContributionLabelsFixNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionLabelsFixNegative" };
            ContributionAxisOffsetSeriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionAxisOffsetSeries" };
            ContributionFirstCumulativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionFirstCumulative" };
            ContributionLinesXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionLinesXValues" };
            TimeAndStructureLabelsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureLabels" };
            PlusMinusPositiveLabelsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusPositiveLabels" };
            DelimiterValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DelimiterValues" };
            DelimiterXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DelimiterXValues" };
            CategoriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "Categories" };
            MultilevelCategoriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MultilevelCategories" };
            MaxFromSeriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MaxFromSeries" };
            MinFromSeriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MinFromSeries" };
            VisibleMaxUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VisibleMax" };
            VisibleMinUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VisibleMin" };
            MaxFromScenariosUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MaxFromScenarios" };
            MinFromScenariosUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MinFromScenarios" };
            LabelOffsetUDf = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "LabelOffset" };
            FixedValueSeriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "FixedValueSeries" };
            TimeAndStructureBaseSeriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureBaseSeries" };
            VarianceACTPositiveUDf = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTPositive" };
            VarianceACTNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTNegative" };
            VarianceACTDeviationLabelsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTDeviationLabels" };
            VarianceACTDeviationLabelsXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTDeviationLabelsXValues" };
            VarianceACTHighlightsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTHighlights" };
            PlusMinusNegativeLabelsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusNegativeLabels" };
            AreaPlusMinusUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaPlusMinus" };
            AreaXValuesLinesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaXValuesLines" };
            ContributionLabelsPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionLabelsPositive" };
            ContributionLabelsNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionLabelsNegative" };
            TimeAndStructureMinMaxUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureMinMax" };
            TimeAndStructureLabelsMultipleUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureLabelsMultiple" };
            TimeAndStructureDotYValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureDotYValues" };
            TimeAndStructureLineXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureLineXValues" };
            TimeAndStructureDelimiterXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureDelimiterXValues" };
            TimeAndStructureDelimiterValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureDelimiterValues" };
            ContributionDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionDifferenceY" };
            ContributionDifferenceLabelUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionDifferenceLabel" };
            ContributionMaxAllowedBreakUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionMaxAllowedBreak" };
            DelimiterFromClassXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DelimiterFromClassXValues" };
            SemanticAxisXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "SemanticAxisXValues" };
            SemanticAxisUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "SemanticAxis" };
            MaxFromSeriesWithBreakUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MaxFromSeriesWithBreak" };
            MaxInvUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MaxInv" };
            MinInvUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MinInv" };
            MinLimitUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MinLimit" };
            DifferenceXUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DifferenceX" };
            DifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DifferenceY" };
            DifferenceLabelYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DifferenceLabelY" };
            DifferenceLabelUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DifferenceLabel" };
            AxisUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "Axis" };
            VarianceACTHSeriesMaxUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTHSeriesMax" };
            VarianceACTHSeriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTHSeries" };
            VarianceACTHHighlightsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTHHighlights" };
            VarianceACTHOffsetUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTHOffset" };
            VarianceACTHDeviationOffsetUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTHDeviationOffset" };
            VarianceACTHDeviationLabelsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTHDeviationLabels" };
            VarianceACTHDeviationLabelsXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTHDeviationLabelsXValues" };
            VarianceActHAxisUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceActHAxis" };
            VarianceActHAxisXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceActHAxisXValues" };
            VarianceActHDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceActHDifferenceY" };
            PlusMinusOutliersUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusOutliers" };
            PlusMinusOutlierLabelUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusOutlierLabel" };
            PlusMinusOutlierLabelNameUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusOutlierLabelName" };
            PlusMinusDotYValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusDotYValues" };
            PlusMinusDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusDifferenceY" };
            VarianceAreaHighlightsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceAreaHighlights" };
            VarianceAreaDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceAreaDifferenceY" };
            PartToWholeVerticalLegendUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeVerticalLegend" };
            PartToWholeVerticalLegendXValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeVerticalLegendXValues" };
            PartWholeYValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartWholeYValues" };
            PartToWholeDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeDifferenceY" };
            TimeAndStructurePointUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructurePoint" };
            TimeAndStructurePointBaseUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructurePointBase" };
            TimeAndStructureDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureDifferenceY" };
            ButterflyLegendUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ButterflyLegend" };
            HighlightsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "Highlights" };
            AreaLabelsXValuesUpperBaseUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaLabelsXValuesUpperBase" };
            AreaLabelsXValuesLowerBaseUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaLabelsXValuesLowerBase" };
            VarianceACT.FunctionDescriptors.AddRange(new[]
            {
                VarianceActOffsetUDF,
                VarianceACTSeriesUDF,
                VarianceACTPositiveUDf,
                VarianceACTNegativeUDF,
                VarianceACTDeviationLabelsUDF,
                VarianceACTDeviationLabelsXValuesUDF,
                VarianceACTHighlightsUDF,
                VarianceACTHSeriesMaxUDF,
                VarianceACTHSeriesUDF,
                VarianceACTHHighlightsUDF,
                VarianceACTHOffsetUDF,
                VarianceACTHDeviationOffsetUDF,
                VarianceACTHDeviationLabelsUDF,
                VarianceACTHDeviationLabelsXValuesUDF,
                VarianceActHAxisUDF,
                VarianceActHAxisXValuesUDF,
                VarianceActHDifferenceYUDF
            });
            PlusMinus.FunctionDescriptors.AddRange(new[]
            {
                PlusMinusPositiveUDF,
                PlusMinusNegativeUDF,
                PlusMinusZerosUDF,
                PlusMinusLabelsUDF,
                PlusMinusPositiveLabelsUDF,
                PlusMinusNegativeLabelsUDF,
                PlusMinusOutliersUDF,
                PlusMinusOutlierLabelUDF,
                PlusMinusOutlierLabelNameUDF,
                PlusMinusDotYValuesUDF,
                PlusMinusDifferenceYUDF
            });
            VarianceArea.FunctionDescriptors.AddRange(new[]
            {
                AreaBlanksUDF,
                AreaXValuesUDF,
                AreaPositiveUDF,
                AreaNegativeUDF,
                AreaLabelsUDF,
                AreaLabelsXValuesBaseUpperUDF,
                AreaLabelsXValuesBaseLowerUDF,
                AreaLabelsXValuesComparisonUpperUDF,
                AreaLabelsXValuesComparisonLowerUDF,
                AreaPlusMinusUDF,
                AreaXValuesLinesUDF,
                VarianceAreaHighlightsUDF,
                VarianceAreaDifferenceYUDF,
                AreaLabelsXValuesUpperBaseUDF,
                AreaLabelsXValuesLowerBaseUDF
            });
            PartToWhole.FunctionDescriptors.AddRange(new[]
            {
                PartToWholeMaxUDF,
                PartToWholeLegendUDF,
                PartToWholeMinUDF,
                PartToWholeSumUDF,
                PartToWholeZerosUDF,
                PartToWholeSumPositiveUDF,
                PartToWholeLegendXValuesUDF,
                PartToWholeVerticalLegendUDF,
                PartToWholeVerticalLegendXValuesUDF,
                PartWholeYValuesUDF,
                PartToWholeDifferenceYUDF
            });
            TimeAndStructure.FunctionDescriptors.AddRange(new[]
            {
                TimeAndStructureSeriesUDF,
                TimeAndStructureLabelsUDF,
                TimeAndStructureBaseSeriesUDF,
                TimeAndStructureMinMaxUDF,
                TimeAndStructureLabelsMultipleUDF,
                TimeAndStructureDotYValuesUDF,
                TimeAndStructureLineXValuesUDF,
                TimeAndStructureDelimiterXValuesUDF,
                TimeAndStructureDelimiterValuesUDF,
                TimeAndStructurePointUDF,
                TimeAndStructurePointBaseUDF,
                TimeAndStructureDifferenceYUDF
            });
            Contribution.FunctionDescriptors.AddRange(new[]
            {
                ContributionFixUDF,
                ContributionLabelsFixPositiveUDF,
                ContributionAxisOffsetUDF,
                ContributionPositiveUDF,
                ContributionNegativeUDF,
                ContributionCumulativeUDF,
                ContributionReversedPositiveUDF,
                ContributionAxisUDF,
                ContributionReversedNegativeUDF,
                ContributionLabelsValuesUDF,
                ContributionOffsetUDF,
                ContributionLinesValuesUDF,
                ContributionLabelsFixNegativeUDF,
                ContributionAxisOffsetSeriesUDF,
                ContributionFirstCumulativeUDF,
                ContributionLinesXValuesUDF,
                ContributionLabelsPositiveUDF,
                ContributionLabelsNegativeUDF,
                ContributionDifferenceYUDF,
                ContributionDifferenceLabelUDF,
                ContributionMaxAllowedBreakUDF
            });
            CommonUDFs.FunctionDescriptors.AddRange(new[]
            {
                DelimiterValuesUDF,
                DelimiterXValuesUDF,
                CategoriesUDF,
                MultilevelCategoriesUDF,
                MaxFromSeriesUDF,
                MinFromSeriesUDF,
                VisibleMaxUDF,
                VisibleMinUDF,
                MaxFromScenariosUDF,
                MinFromScenariosUDF,
                LabelOffsetUDf,
                FixedValueSeriesUDF,
                DelimiterFromClassXValuesUDF,
                SemanticAxisXValuesUDF,
                SemanticAxisUDF,
                MaxFromSeriesWithBreakUDF,
                MaxInvUDF,
                MinInvUDF,
                MinLimitUDF,
                DifferenceXUDF,
                DifferenceYUDF,
                DifferenceLabelYUDF,
                DifferenceLabelUDF,
                AxisUDF,
                HighlightsUDF
            });
            Butterfly.FunctionDescriptors.AddRange(new[]
            {
                ButterflyLegendUDF
            });
        }

        public override IContainer GetContainer()
        {
            if (components == null)
            {
                components = new Container();
            }
            return components;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
