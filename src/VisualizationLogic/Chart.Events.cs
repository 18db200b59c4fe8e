using Microsoft.Office.Interop.Excel;

namespace RalteTra.VisualizationLogic {
	/// <summary>
	/// The Excel chart events a chart reacts to: a click shows its settings buttons, moving the
	/// mouse over a bar offers the highlight icon, and a resize recomputes the label offsets.
	/// </summary>
	public abstract partial class Chart {
		internal void HookEvents() {
			chart.MouseDown += new ChartEvents_MouseDownEventHandler(ChartOnMouseDown);
			chart.MouseMove += new ChartEvents_MouseMoveEventHandler(ChartOnMouseMove);
			chart.Resize += new ChartEvents_ResizeEventHandler(ChartOnResize);
		}

		internal void UnhookEvents() {
			chart.MouseDown -= new ChartEvents_MouseDownEventHandler(ChartOnMouseDown);
			chart.MouseMove -= new ChartEvents_MouseMoveEventHandler(ChartOnMouseMove);
			chart.Resize -= new ChartEvents_ResizeEventHandler(ChartOnResize);
		}
	}
}
