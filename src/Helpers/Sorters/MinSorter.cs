/*
 * Returns the smallest numeric entry in column 1 of rows start to end inclusive, ignoring nulls
 * and strings; if none qualify, double.MaxValue comes back unchanged.
 */
namespace RalteTra.Helpers.Sorters
{
  internal class MinSorter : Sorter
  {
    public override double GetValue(dynamic values, int start, int end)
    {
      var currentValue = double.MaxValue;
      for (var i = start; i <= end; i++)
      {
        var value = values[i, 1];
        if (value == null || (value is string))
        {
          continue;
        }

        var newValue = (double)value;
        if (currentValue > newValue)
        {
          currentValue = newValue;
        }
      }

      return currentValue;
    }
  }
}
