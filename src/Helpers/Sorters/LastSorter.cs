namespace RalteTra.Helpers.Sorters
{
  /// <summary>
  /// Ranks a series by its last numeric cell.
  /// </summary>
  internal class LastSorter : Sorter
  {
    /// <summary>
    /// The last numeric value from row end up to row start of column 1; empty and text cells are
    /// skipped, and with no numbers the result is 0.
    /// </summary>
    public override double GetValue(dynamic values, int start, int end)
    {
      for (var i = end; i >= start; i--)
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
