using AddinExpress.MSO;

namespace RalteTra.Helpers
{
    /// <summary>
    /// Tells the worksheet functions whether to return placeholder values instead of calculating,
    /// which they do while the add-in has switched their calculation off (the first calculation of
    /// a workbook).
    /// </summary>
    public static class UDFHelpers
    {
        public static bool ShouldReturnStaticValues()
        {
            // Excel can calculate the worksheet functions before the add-in module has started.
            return ADXAddinModule.CurrentInstance != null && AreUdfCalculationsDisabled();
        }

        /// <summary>
        /// A method of its own, so the AddinModule class is only loaded once the add-in module
        /// exists.
        /// </summary>
        private static bool AreUdfCalculationsDisabled()
        {
            return AddinModule.CurrentInstance.disableUdfCalculations;
        }
    }
}
