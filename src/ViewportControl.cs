/*
 * A user control that runs Module1.InitializeViewport and then sets its view mode to On, which
 * turns AutoScroll off and redoes the layout.
 */
using System.Windows.Forms;

public class ViewportControl : UserControl
{
	public object Host;
	public ToggleState ViewMode;

	public ViewportControl()
	{
		Module1.InitializeViewport(this);
		Module1.SetViewMode(this, ToggleState.On);
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
	}
}
