namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The rectangle a chart object takes on its worksheet, in points.
	/// </summary>
	public class BoundingBox {
		public int Left { get; set; }
		public int Top { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
	}
}
