using System;
using RalteTra.Forms;
using RalteTra.Localizations;
using RalteTra.Logging;
using System.Windows.Forms;

namespace RalteTra.Helpers
{
    /// <summary>
    /// Wrapper for every UDF called by RalteTra reports.
    /// This wrapper will catch internal errors raised in the custom functions, log them and report a static value back to Excel.
    /// More advanced error handling can be added to the <see cref="UDFs"/> so that it will be returned to the user,
    /// but as of right now, if one of the UDFs results in an error, that error should principlially never occur.
    /// </summary>
    class UDFWrapper
    {
        /// <summary>
        /// The value returned by this wrapper in the case of an internal error.
        /// </summary>
        public static readonly object[,] StaticArray = new object[,] { { 1 } };

        /// <summary>
        /// This function runs the wrapped function, but returns a static array in the case that the 
        /// workbook is calculated for the first time
        /// </summary>
        /// <param name="udf">The UDF to run</param>
        /// <param name="functionCanReturnStaticValues">If the  given UDF may return static values </param>
        /// <returns>Returns the result of calling <paramref name="udf"/>. If static values should be returned and <paramref name="functionCanReturnStaticValues"/> argument is <c>true</c>
        /// then the return value will be <see cref="StaticArray"/></returns>
        internal static object[,] SafelyRunUdf(Func<object[,]> udf, bool functionCanReturnStaticValues = true)
        {
            // Exceptions never reach Excel; any failure becomes the same placeholder value.
            try
            {
                // The static-value check runs first, so the wrapped function is not called at all
                // while static values are requested and the caller allows them.
                if (UDFHelpers.ShouldReturnStaticValues() && functionCanReturnStaticValues)
                    return StaticArray;
                else
                    return udf();
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.FormatExceptionMessage(e));
                // A 1x1 array holding 1 is returned instead of an error value, so a failure shows
                // as a value in the cell.
                return StaticArray;
            }
        }


        /// <summary>
        /// Implementation of the other overload for UDFs returning a single value
        /// </summary>
        /// <param name="udf">The UDF to run</param>
        /// <param name="functionCanReturnStaticValues">If the  given UDF may return static values </param>
        /// <returns>The result of <paramref name="udf"/>, or 1 if static values should be returned or an error occurred</returns>
        internal static object SafelyRunUdf(Func<object> udf, bool functionCanReturnStaticValues = true)
        {
            try
            {
                // Same rule as the array overload, with a scalar 1 as the placeholder.
                if (UDFHelpers.ShouldReturnStaticValues() && functionCanReturnStaticValues)
                    return 1;
                return udf();
            }
            catch (Exception e)
            {
                LogHelper.Write(DebugLogger.LogOutput.Exceptions, Helpers.FormatExceptionMessage(e));
                // Returns 1 on error to match the array overload's single placeholder value.
                return 1;
            }
        }
    }
}
