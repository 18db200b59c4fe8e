/*
 * Finds the row of the index-th occurrence of the category, counting matches from 1. For index 2
 * with matches at rows 1 and 4, row 4 is returned.
 */
using RalteTra.DataParsing.UDFDataHandling;

namespace RalteTra.Helpers.DifferenceHighlight
{
  internal class RepeatingCategoryDifferenceHighlight : DifferenceHighlightHelper
  {
    private readonly int index;

    public RepeatingCategoryDifferenceHighlight(object[,] categories, string category, int index, DataHandler dh)
    {
      this.categories = categories;
      this.category = category.Trim().ToUpper();
      this.index = index;
      this.dh = dh;
    }

    public override int GetDifferenceHighlightValueIndex()
    {
      var matchCounter = 1;
      for (var i = 0; i < dh.Count; i++)
      {
        if (CurrentCategoryMatches(i))
        {
          if (matchCounter == index)
          {
            return i;
          }

          matchCounter++;
        }
      }

      // With fewer than index matches, the result falls back to row 0.
      return 0;
    }


  }
}
