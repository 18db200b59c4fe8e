/*
 * Maps a metric name to its Sorter by exact, case-sensitive match. Any other name, including null
 * or "max", falls back to MaxSorter.
 */
namespace RalteTra.Helpers.Sorters
{
  internal class SorterFactory
  {
    public static Sorter CreateSorter(string sortMetric)
    {
      switch (sortMetric)
      {
        case "Max":
          return new MaxSorter();
        case "Min":
          return new MinSorter();
        case "Average":
          return new AverageSorter();
        case "First":
          return new FirstSorter();
        case "Last":
          return new LastSorter();
        case "Trend":
          return new TrendSorter();
        default:
          return new MaxSorter();
      }
    }
  }
}
