/*
 * Finds the first data row whose category, trimmed and uppercased, equals the requested category,
 * and falls back to row 0 when none match. The factory picks this class when index is 1 or less.
 */
using RalteTra.DataParsing.UDFDataHandling;

namespace RalteTra.Helpers.DifferenceHighlight
{
  internal class CategoryDifferenceHighlight : DifferenceHighlightHelper
  {
    public CategoryDifferenceHighlight(object[,] categories, string category, DataHandler dh)
    {
      this.categories = categories;
      this.category = category.Trim().ToUpper();
      this.dh = dh;
    }

    public override int GetDifferenceHighlightValueIndex()
    {
      for (var i = 0; i < dh.Count; i++)
      {
        if (CurrentCategoryMatches(i))
        {
          return i;
        }
      }

      return 0;
    }
  }
}
