/*
 * Builds the module that publishes the worksheet functions. Both constructors run
 * InitializeComponent, which creates every category and descriptor inside one component container;
 * GetContainer hands that container out and Dispose releases it.
 */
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
            // Adding this instance to the caller's container means disposing that container also
            // disposes this module.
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
            PlusMinusPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusPositive" };
            PlusMinusNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusNegative" };
            AreaBlanksUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaBlanks" };
            AreaPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaPositive" };
            AreaNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaNegative" };
            VarianceACTSeriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTSeries" };
            PartToWholeMaxUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeMax" };
            PartToWholeLegendUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeLegend" };
            PartToWholeMinUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeMin" };
            PartToWholeSumUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeSum" };
            ContributionFixUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionFix" };
            ContributionPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionPositive" };
            ContributionNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionNegative" };
            ContributionCumulativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionCumulative" };
            ContributionReversedPositiveUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionReversedPositive" };
            ContributionReversedNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionReversedNegative" };
            ContributionOffsetUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionOffset" };
            MaxFromScenariosUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MaxFromScenarios" };
            MinFromScenariosUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MinFromScenarios" };
            LabelOffsetUDf = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "LabelOffset" };
            FixedValueSeriesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "FixedValueSeries" };
            VarianceACTPositiveUDf = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTPositive" };
            VarianceACTNegativeUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTNegative" };
            AreaPlusMinusUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "AreaPlusMinus" };
            TimeAndStructureMinMaxUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureMinMax" };
            TimeAndStructureDotYValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureDotYValues" };
            ContributionDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "ContributionDifferenceY" };
            MaxInvUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MaxInv" };
            MinInvUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "MinInv" };
            DifferenceXUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DifferenceX" };
            DifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DifferenceY" };
            DifferenceLabelYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DifferenceLabelY" };
            DifferenceLabelUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "DifferenceLabel" };
            VarianceACTHSeriesMaxUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceACTHSeriesMax" };
            VarianceActHDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceActHDifferenceY" };
            PlusMinusOutliersUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusOutliers" };
            PlusMinusDotYValuesUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusDotYValues" };
            PlusMinusDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PlusMinusDifferenceY" };
            VarianceAreaDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "VarianceAreaDifferenceY" };
            PartToWholeDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "PartToWholeDifferenceY" };
            TimeAndStructurePointUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructurePoint" };
            TimeAndStructurePointBaseUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructurePointBase" };
            TimeAndStructureDifferenceYUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "TimeAndStructureDifferenceY" };
            HighlightsUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(components) { FunctionName = "Highlights" };
            VarianceACT.FunctionDescriptors.AddRange(new[]
            {
                VarianceACTSeriesUDF,
                VarianceACTPositiveUDf,
                VarianceACTNegativeUDF,
                VarianceACTHSeriesMaxUDF,
                VarianceActHDifferenceYUDF
            });
            PlusMinus.FunctionDescriptors.AddRange(new[]
            {
                PlusMinusPositiveUDF,
                PlusMinusNegativeUDF,
                PlusMinusOutliersUDF,
                PlusMinusDotYValuesUDF,
                PlusMinusDifferenceYUDF
            });
            VarianceArea.FunctionDescriptors.AddRange(new[]
            {
                AreaBlanksUDF,
                AreaPositiveUDF,
                AreaNegativeUDF,
                AreaPlusMinusUDF,
                VarianceAreaDifferenceYUDF
            });
            PartToWhole.FunctionDescriptors.AddRange(new[]
            {
                PartToWholeMaxUDF,
                PartToWholeLegendUDF,
                PartToWholeMinUDF,
                PartToWholeSumUDF,
                PartToWholeDifferenceYUDF
            });
            TimeAndStructure.FunctionDescriptors.AddRange(new[]
            {
                TimeAndStructureMinMaxUDF,
                TimeAndStructureDotYValuesUDF,
                TimeAndStructurePointUDF,
                TimeAndStructurePointBaseUDF,
                TimeAndStructureDifferenceYUDF
            });
            Contribution.FunctionDescriptors.AddRange(new[]
            {
                ContributionFixUDF,
                ContributionPositiveUDF,
                ContributionNegativeUDF,
                ContributionCumulativeUDF,
                ContributionReversedPositiveUDF,
                ContributionReversedNegativeUDF,
                ContributionOffsetUDF,
                ContributionDifferenceYUDF
            });
            CommonUDFs.FunctionDescriptors.AddRange(new[]
            {
                MaxFromScenariosUDF,
                MinFromScenariosUDF,
                LabelOffsetUDf,
                FixedValueSeriesUDF,
                MaxInvUDF,
                MinInvUDF,
                DifferenceXUDF,
                DifferenceYUDF,
                DifferenceLabelYUDF,
                DifferenceLabelUDF,
                HighlightsUDF
            });
        }

        public override IContainer GetContainer()
        {
            if (components == null)
            {
                // Creates a container on demand, so callers never get null.
                components = new Container();
            }
            return components;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the container disposes every category and descriptor created with it.
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
