namespace RalteTra.Forms
{
    /// <summary>
    /// A point on the screen in pixels, where tutorials and pop-up windows are placed.
    /// </summary>
    public class Position
    {
        public int Left { get; set; }
        public int Top { get; set; }
    }
}
