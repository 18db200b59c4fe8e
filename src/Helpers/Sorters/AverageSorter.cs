namespace RalteTra.Helpers.Sorters
{
  /// <summary>
  /// Ranks a series by the mean of its numeric cells.
  /// </summary>
  internal class AverageSorter : Sorter
  {
    /// <summary>
    /// Averages the numeric values in rows start to end inclusive of column 1; empty and text cells
    /// are skipped, and with no numbers the result is 0.
    /// </summary>
    public override double GetValue(dynamic values, int start, int end)
    {
      var sum = 0.0;
      var count = 0;
      for (var i = start; i <= end; i++)
      {
        var value = values[i, 1];
        if (value == null || (value is string))
        {
          continue;
        }

        sum += (double)value;
        count++;
      }

      return count == 0 ? 0 : sum / count;
    }
  }
}
