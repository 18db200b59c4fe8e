namespace RalteTra.Helpers.Sorters
{
  /// <summary>
  /// Ranks a series by its first numeric cell.
  /// </summary>
  internal class FirstSorter : Sorter
  {
    /// <summary>
    /// The first numeric value from row start down to row end of column 1; empty and text cells are
    /// skipped, and with no numbers the result is 0.
    /// </summary>
    public override double GetValue(dynamic values, int start, int end)
    {
      for (var i = start; i <= end; i++)
      {
        var value = values[i, 1];
        if (value != null && !(value is string))
        {
          return (double)value;
        }
      }

      return 0;
    }
  }
}
