/*
 * Chooses how to find the value row to highlight: by plain position when there are no usable
 * categories, by the first matching category, or by the Nth repeat of a category when index
 * exceeds 1. Subclasses share the category array, the normalized category and the DataHandler, and
 * test rows with CurrentCategoryMatches.
 */
using RalteTra.DataParsing.UDFDataHandling;

namespace RalteTra.Helpers.DifferenceHighlight
{
  public abstract class DifferenceHighlightHelper
  {
    protected string category;
    protected DataHandler dh;
    protected object[,] categories;

    public static DifferenceHighlightHelper GetDifferenceHighlightHelper(object[,] categories, object[,] values, string category, int index, DataHandler dh)
    {
      if (NoCategories(categories))
      {
        return new IndexDifferenceHighlight(index);
      }

      // Example: values 10x1 and categories 1x10 differ in column count, so categories are
      // transposed before matching.
      if (CategoriesHaveDifferentOrientation(categories, values))
      {
        categories = dh.TransposeArray(categories);
      }

      if (index > 1)
      {
        return new RepeatingCategoryDifferenceHighlight(categories, category, index, dh);
      }

      return new CategoryDifferenceHighlight(categories, category, dh);
    }

    private static bool NoCategories(object[,] categories)
    {
      return !DataHandler.IsColumnPresent(categories) || OnlySingleFixedCategory(categories);
    }

    private static bool OnlySingleFixedCategory(object[,] categories)
    {
      try
      {
        if (categories[0, 0]?.ToString() != "1")
        {
          return false;
        }

        return categories.GetLength(1) == 1 && categories.GetLength(0) == 1;
      }
      catch
      {
        // Any read failure, such as an empty array, counts as no categories.
        return true;
      }
    }

    private static bool CategoriesHaveDifferentOrientation
      (object[,] categories, object[,] values)
    {
      return categories.GetLength(1) != values.GetLength(1);
    }

    protected bool CurrentCategoryMatches(int index)
    {
      var cat = dh.GetValueAt(categories, index);
      cat = cat?.ToString().Trim().ToUpper();
      // A blank cell matches an empty category.
      return (string)cat == category || (cat == null && category == string.Empty);
    }

    public abstract int GetDifferenceHighlightValueIndex();
  }
}
