/*
 * Reduces rows start to end of a value array to a single score.
 */
namespace RalteTra.Helpers.Sorters
{
  public abstract class Sorter
  {
    public abstract double GetValue(dynamic values, int start, int end);
  }
}
