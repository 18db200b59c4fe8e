/*
 * Ignores categories and treats the given position as 1-based, so index 3 selects row 2.
 */
namespace RalteTra.Helpers.DifferenceHighlight
{
  internal class IndexDifferenceHighlight : DifferenceHighlightHelper
  {
    private int index;

    public IndexDifferenceHighlight(int index)
    {
      this.index = index;
    }

    public override int GetDifferenceHighlightValueIndex()
    {
      return index - 1;
    }
  }
}
