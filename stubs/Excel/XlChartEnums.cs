// Stands in for the chart enums of the Excel object model (Microsoft.Office.Interop.Excel), with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Excel also has xlSecondary (2) for the secondary axis group, which this stub leaves out.
    /// </summary>
    public enum XlAxisGroup
    {
        xlPrimary = 1,
    }

    public enum XlAxisType
    {
        xlCategory = 1,
        xlValue = 2,
    }

    public enum XlCategoryType
    {
        xlCategoryScale = 2,
        xlAutomaticScale = -4105
    }

    public enum XlChartItem
    {
        xlChartArea = 2,
        xlSeries = 3,
        xlPlotArea = 19,
        xlNothing = 28
    }

    public enum XlChartType
    {
        xlArea = 1,
        xlLine = 4,
        xlBubble = 15,
        xlColumnStacked = 52,
        xlBarStacked = 58,
        xlLineMarkers = 65,
        xlAreaStacked = 76,
        xlColumnClustered = 51,
        xlBarClustered = 57,
        xlXYScatterLinesNoMarkers = 75,
        xlXYScatter = -4169
    }

    public enum XlDataLabelPosition
    {
        xlLabelPositionCenter = -4108,
        xlLabelPositionAbove = 0,
        xlLabelPositionOutsideEnd = 2,
        xlLabelPositionInsideEnd = 3,
        xlLabelPositionLeft = -4131,
        xlLabelPositionRight = -4152
    }

    public enum XlDataLabelsType
    {
        xlDataLabelsShowNone = -4142,
        xlDataLabelsShowValue = 2,
        xlDataLabelsShowLabel = 4
    }

    public enum XlDisplayBlanksAs
    {
        xlNotPlotted = 1,
        xlZero = 2,
        xlInterpolated = 3
    }

    public enum XlMarkerStyle
    {
        xlMarkerStyleNone = -4142,
        xlMarkerStyleDash = -4115,
        xlMarkerStyleSquare = 1,
        xlMarkerStyleDiamond = 2,
        xlMarkerStyleTriangle = 3,
        xlMarkerStyleCircle = 8
    }

    public enum XlTickLabelPosition
    {
        xlTickLabelPositionNone = -4142,
        xlTickLabelPositionLow = -4134,
        xlTickLabelPositionNextToAxis = 4
    }

    public enum XlTickMark
    {
        xlTickMarkNone = -4142,
        xlTickMarkOutside = 3
    }
}
