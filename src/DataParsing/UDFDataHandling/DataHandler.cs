using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RalteTra.DataParsing.UDFDataHandling
{
    /// <summary>
    /// Reads the values a worksheet function gets from the chart names: one column or one row of
    /// data points, passed as a 0-based array. The data runs down a column when the array has at
    /// least as many rows as columns, else along a row; results are given back in the same shape.
    /// </summary>
    public class DataHandler
    {
        /// <summary>
        /// The value that Excel shows as #N/A; chart series leave such points out.
        /// </summary>
        public static readonly object NA = new ErrorWrapper(unchecked((int)0x800A07FA));

        private readonly bool isColumnOriented;

        public int Count { get; }

        public DataHandler(object[,] values)
        {
            isColumnOriented = values.GetLength(0) >= values.GetLength(1);
            Count = isColumnOriented ? values.GetLength(0) : values.GetLength(1);
        }

        /// <summary>
        /// The element at 0-based position <paramref name="index"/> along the data orientation.
        /// </summary>
        public object GetValueAt(object[,] values, int index)
        {
            return isColumnOriented ? values[index, 0] : values[0, index];
        }

        public object[,] TransposeArray(object[,] values)
        {
            var result = new object[values.GetLength(1), values.GetLength(0)];
            for (var i = 0; i < values.GetLength(0); i++)
            {
                for (var j = 0; j < values.GetLength(1); j++)
                {
                    result[j, i] = values[i, j];
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a result array shaped like the data: one column, or one row.
        /// </summary>
        public object[,] CreateResult(IList<object> values)
        {
            var result = isColumnOriented ? new object[values.Count, 1] : new object[1, values.Count];
            for (var i = 0; i < values.Count; i++)
            {
                if (isColumnOriented)
                {
                    result[i, 0] = values[i];
                }
                else
                {
                    result[0, i] = values[i];
                }
            }
            return result;
        }

        /// <summary>
        /// False when a name holds no data column: nothing, an empty array, or a single "#NA"
        /// text or error value (what the data editor leaves when categories are removed).
        /// </summary>
        public static bool IsColumnPresent(object[,] values)
        {
            if (values == null || values.Length == 0)
            {
                return false;
            }
            if (values.Length == 1)
            {
                var value = values[0, 0];
                return value != null && !(value is ErrorWrapper) && !(value is string s && s == "#NA");
            }
            return true;
        }

        /// <summary>
        /// An argument as a 0-based array: arrays are kept, a single value becomes 1x1.
        /// </summary>
        public static object[,] ToArray(object argument)
        {
            if (argument is object[,] array && array.GetLowerBound(0) == 0 && array.GetLowerBound(1) == 0)
            {
                return array;
            }
            if (argument is Array other && other.Rank == 2)
            {
                // Arrays from COM may start at 1; they are copied to start at 0.
                var result = new object[other.GetLength(0), other.GetLength(1)];
                for (var i = 0; i < other.GetLength(0); i++)
                {
                    for (var j = 0; j < other.GetLength(1); j++)
                    {
                        result[i, j] = other.GetValue(other.GetLowerBound(0) + i, other.GetLowerBound(1) + j);
                    }
                }
                return result;
            }
            return new[,] { { argument } };
        }

        /// <summary>
        /// The number in a cell value, or null for blanks, texts and errors.
        /// </summary>
        public static double? ToDouble(object value)
        {
            switch (value)
            {
                case double d:
                    return d;
                case int i:
                    return i;
                case float f:
                    return f;
                case decimal m:
                    return (double)m;
                case DateTime date:
                    return date.ToOADate();
                default:
                    return null;
            }
        }
    }
}
