using System;
using System.Collections.Generic;

namespace RalteTra.Helpers.Sorters
{
  internal class TrendSorter : Sorter
  {
    /// <summary>
    /// Collects only numeric cells, so gaps are closed up and x becomes the position among numbers,
    /// not the row.
    /// </summary>
    public override double GetValue(dynamic values, int start, int end)
    {
      var valueList = new List<object>();
      for (var i = start; i <= end; i++)
      {
        var value = values[i, 1];

        if (value != null && !(value is string))
          valueList.Add(value);
      }

      // LinEst returns a one-row 2-D array, slope then intercept; the slope (first element) is
      // taken as the score.
      var result = (Array)AddinModule.CurrentInstance.ExcelApp.WorksheetFunction.LinEst(valueList.ToArray(), Type.Missing, Type.Missing, Type.Missing);
      return (double)result.GetValue(result.GetLowerBound(0), result.GetLowerBound(1));
    }
  }
}
