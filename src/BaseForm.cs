/*
 * A form base whose parts are held in object fields; when disposing, a set Resources value is
 * disposed, so it must be IDisposable.
 */
using System;
using System.Windows.Forms;

public class BaseForm : Form
{
	public object Resources;
	public object Header;
	public object Footer;
	public object Sidebar;
	public object Content;
	public object Toolbar;
	public object Status;
	public object Tooltip;

	// Dispose the form
	protected override void Dispose(bool disposing)
	{
		if (disposing && Resources != null) { ((IDisposable) Resources).Dispose(); }
		base.Dispose(disposing);
	}
}
