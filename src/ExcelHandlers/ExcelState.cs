using Microsoft.Office.Interop.Excel;

namespace RalteTra.ExcelHandlers
{
    /// <summary>
    /// Remembers Excel's calculation mode and screen updating, switches them off for a batch of
    /// changes and puts them back as they were. A Restore without a Disable before it does nothing.
    /// </summary>
    public class ExcelState
    {
        private XlCalculation? calculation;
        private bool? screenUpdating;

        public void DisableCalulationsAndScreenUpdating()
        {
            DisableScreenUpdating();
            var excelApp = AddinModule.CurrentInstance.ExcelApp;
            if (calculation == null)
            {
                calculation = excelApp.Calculation;
            }
            excelApp.Calculation = XlCalculation.xlCalculationManual;
        }

        public void RestoreCalculationsAndScreenUpdating()
        {
            if (calculation != null)
            {
                AddinModule.CurrentInstance.ExcelApp.Calculation = calculation.Value;
                calculation = null;
            }
            RestoreScreenUpdating();
        }

        public void DisableScreenUpdating()
        {
            var excelApp = AddinModule.CurrentInstance.ExcelApp;
            if (screenUpdating == null)
            {
                screenUpdating = excelApp.ScreenUpdating;
            }
            excelApp.ScreenUpdating = false;
        }

        public void RestoreScreenUpdating()
        {
            if (screenUpdating != null)
            {
                AddinModule.CurrentInstance.ExcelApp.ScreenUpdating = screenUpdating.Value;
                screenUpdating = null;
            }
        }
    }
}
