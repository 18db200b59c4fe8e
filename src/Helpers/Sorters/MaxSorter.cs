/*
 * Returns the largest numeric entry in column 1 of rows start to end inclusive, skipping nulls and
 * strings; if there are none, double.MinValue results.
 */
namespace RalteTra.Helpers.Sorters
{
  internal class MaxSorter : Sorter
  {
    public override double GetValue(dynamic values, int start, int end)
    {
      var currentValue = double.MinValue;
      for (var i = start; i <= end; i++)
      {
        var value = values[i, 1];

        if (value != null && !(value is string) && (double)value > currentValue)
        {
          currentValue = (double)value;
        }
      }

      return currentValue;
    }
  }
}
