// Stands in for Microsoft.Office.Interop.Excel.WorksheetFunction (Excel object model): Excel's worksheet functions callable from code.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for the worksheet functions the add-in calls.</summary>
    public interface WorksheetFunction
    {
        dynamic LinEst(object Arg1, object Arg2 = null, object Arg3 = null, object Arg4 = null);
    }

    /// <summary>The in-memory worksheet functions.</summary>
    public class WorksheetFunctionClass : WorksheetFunction
    {
        /// <summary>LINEST for one x: the least-squares line y = m·x + b through the known y's
        /// (known x's default to 1, 2, 3, ...; Arg3 false forces b = 0). Returns a 1-based object[1,2] like Excel: [1,1] = m, [1,2] = b.</summary>
        public dynamic LinEst(object Arg1, object Arg2 = null, object Arg3 = null, object Arg4 = null)
        {
            List<double> ys = Numbers(Arg1);
            List<double> xs = Arg2 == null || Arg2 == Type.Missing ? null : Numbers(Arg2);
            if (xs == null)
            {
                xs = new List<double>();
                for (int i = 1; i <= ys.Count; i++) xs.Add(i);
            }
            if (ys.Count == 0 || xs.Count != ys.Count)
            {
                throw new COMException("Unable to get the LinEst property of the WorksheetFunction class");
            }
            bool withIntercept = !(Arg3 is bool b && !b);
            double slope, intercept;
            if (withIntercept)
            {
                double meanX = 0, meanY = 0;
                for (int i = 0; i < xs.Count; i++)
                {
                    meanX += xs[i];
                    meanY += ys[i];
                }
                meanX /= xs.Count;
                meanY /= ys.Count;
                double sxy = 0, sxx = 0;
                for (int i = 0; i < xs.Count; i++)
                {
                    sxy += (xs[i] - meanX) * (ys[i] - meanY);
                    sxx += (xs[i] - meanX) * (xs[i] - meanX);
                }
                slope = sxx == 0 ? 0 : sxy / sxx;
                intercept = meanY - slope * meanX;
            }
            else
            {
                double sxy = 0, sxx = 0;
                for (int i = 0; i < xs.Count; i++)
                {
                    sxy += xs[i] * ys[i];
                    sxx += xs[i] * xs[i];
                }
                slope = sxx == 0 ? 0 : sxy / sxx;
                intercept = 0;
            }
            // Only m and b come back, whatever Arg4 says. Excel returns a five-row array of
            // regression statistics when Arg4 is true.
            var result = ExcelReference.NewArray(1, 2);
            result[1, 1] = slope;
            result[1, 2] = intercept;
            return result;
        }

        private static List<double> Numbers(object argument)
        {
            if (argument is Range range)
            {
                argument = range.Value2;
            }
            var numbers = new List<double>();
            if (argument is Array array)
            {
                foreach (object item in array)
                {
                    if (item == null || item is string) throw new COMException("Unable to get the LinEst property of the WorksheetFunction class");
                    numbers.Add(Convert.ToDouble(item));
                }
            }
            else if (argument != null)
            {
                numbers.Add(Convert.ToDouble(argument));
            }
            return numbers;
        }
    }
}
