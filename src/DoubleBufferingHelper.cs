/*
 * Sets a control's non-public DoubleBuffered property through reflection, switching its double
 * buffering on or off.
 */
using System.Reflection;
using System.Windows.Forms;

public class DoubleBufferingHelper : BaseForm
{
	public static void SetDoubleBuffered(Control control, bool enabled)
	{
		typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, enabled, null);
	}
}
