using Excel = Microsoft.Office.Interop.Excel;
using RalteTra.Logging;

namespace RalteTra.Helpers
{
    static class AxisHelpers
    {
        /// <summary>
        /// Settings applied to the Value Axis by RalteTra. Note that the substraction of Gray scale color is done outside the scope of this module.
        /// </summary>
        /// <param name="deleteMajorGridLines">Determines if MajorGridLines are to be deleted or not</param>
        /// <param name="hasDisplayUnitLabel">Determines whether a unit label should be present on the chart</param>
        /// <param name="deleteTicklabels">Determines if the numbers are to be shown</param>
        /// <param name="setMajorAndMinorUnit">Determines if the major and minor units are to be set</param>
        /// <param name="reversePlotOrder">Determines if the plot order should be reversed on the axis</param>
        public static void SetPrimaryValueAxis(this Excel.Axis axis, bool deleteMajorGridLines = true, bool hasDisplayUnitLabel = false, bool deleteTicklabels = true, bool setMajorAndMinorUnit = true, bool reversePlotOrder = false)
        {
            // Gridlines and tick labels may be absent on some axes; a failed access or delete is
            // ignored and whatever was obtained is still released.
            if (deleteMajorGridLines)
            {
                Excel.Gridlines grid = null;
                try
                {
                    grid = axis.MajorGridlines;
                    grid.Delete();
                }
                catch { }
                finally
                {
                    Helpers.ReleaseComObject(grid);
                }
            }

            // Tick marks are always removed, whatever the flags say.
            axis.MajorTickMark = Excel.XlTickMark.xlTickMarkNone;

            // The display unit label is only ever turned off here, never turned on.
            if (!hasDisplayUnitLabel)
                axis.HasDisplayUnitLabel = false;

            if (deleteTicklabels)
            {
                Excel.TickLabels tlabels = null;
                try
                {
                    tlabels = axis.TickLabels;
                    tlabels.Delete();
                }
                catch { }
                finally
                {
                    Helpers.ReleaseComObject(tlabels);
                }
            }

            if (reversePlotOrder)
                axis.ReversePlotOrder = true;
            // Major and minor units of 0.001 make both step sizes very small on the value axis.
            if (setMajorAndMinorUnit)
            {
                axis.MinorUnit = 0.001;
                axis.MajorUnit = 0.001;
            }
        }
        /// <summary>
        /// Sets the <paramref name="axis"/> param's ReversePlotOrder-property to true
        /// </summary>
        public static void ReversePlotOrder(this Excel.Axis axis)
        {
            axis.ReversePlotOrder = true;
        }
        /// <summary>
        /// Sets the <paramref name="axis"/> param's Minor and Major unit property to 0.001
        /// </summary>
        public static void SetAxisMajorAndMinorUnit(this Excel.Axis axis)
        {
            axis.MinorUnit = 0.001;
            axis.MajorUnit = 0.001;
        }
    }
}
