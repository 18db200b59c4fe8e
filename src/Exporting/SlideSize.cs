namespace RalteTra.Exporting
{
    /// <summary>
    /// The slide size of the presentations the add-in exports to: 4:3 or 16:9.
    /// </summary>
    public enum SlideSize
    {
        Standard,
        Widescreen
    }
}
