// Stands in for the Mso* enums of Microsoft.Office.Core (Office shared library), with Office's values.
namespace Microsoft.Office.Core
{
    /// <summary>
    /// Office's MsoTriState also has msoCTrue (1), msoTriStateMixed (-2) and msoTriStateToggle
    /// (-3), which this stub leaves out, so a mixed state has no named member here.
    /// </summary>
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
    }

    public enum MsoAlignCmd
    {
        msoAlignLefts = 0,
        msoAlignRights = 2,
        msoAlignTops = 3,
        msoAlignBottoms = 5
    }

    public enum MsoDistributeCmd
    {
        msoDistributeHorizontally = 0,
        msoDistributeVertically = 1
    }

    public enum MsoAutoShapeType
    {
        msoShapeRectangle = 1,
        msoShapeOval = 9,
        msoShapeRightArrow = 33,
        msoShapeLeftArrow = 34,
        msoShapeUpArrow = 35,
        msoShapeDownArrow = 36
    }

    public enum MsoTextOrientation
    {
        msoTextOrientationHorizontal = 1
    }

    public enum MsoChartElementType
    {
        msoElementChartTitleCenteredOverlay = 3
    }

    public enum MsoArrowheadStyle
    {
        msoArrowheadNone = 1,
        msoArrowheadTriangle = 2,
        msoArrowheadOpen = 3
    }

    public enum MsoThemeColorSchemeIndex
    {
        msoThemeDark1 = 1,
        msoThemeLight1 = 2,
        msoThemeDark2 = 3,
        msoThemeLight2 = 4,
        msoThemeAccent1 = 5,
        msoThemeAccent2 = 6,
        msoThemeAccent3 = 7,
        msoThemeAccent4 = 8,
        msoThemeAccent5 = 9,
        msoThemeAccent6 = 10,
        msoThemeHyperlink = 11,
        msoThemeFollowedHyperlink = 12
    }

    public enum MsoLineDashStyle
    {
        msoLineSolid = 1,
        msoLineSquareDot = 2,
        msoLineRoundDot = 3,
        msoLineDash = 4
    }

    public enum MsoLineStyle
    {
        msoLineSingle = 1,
        msoLineThinThin = 2
    }

    public enum MsoPatternType
    {
        msoPatternMixed = -2,
        msoPatternDarkUpwardDiagonal = 16,
        msoPatternLightUpwardDiagonal = 22,
        msoPatternWideUpwardDiagonal = 26
    }
}
