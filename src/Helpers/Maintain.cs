namespace RalteTra.Helpers
{
    /// <summary>
    /// Which size a moved chart or report keeps: none (it takes the selection's size), its width, its height, or both (it only moves).
    /// </summary>
    public enum Maintain
    {
        None,
        Width,
        Height,
        Both
    }
}
