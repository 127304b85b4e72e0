/*
 * A form that hands its construction to Module1.InitializeOptionsForm. Its Dispose releases the
 * Components field when disposing, before the base form cleans up. Its parts are held as object
 * fields, and its Menu field hides the inherited Form.Menu.
 */
using System;
using System.Windows.Forms;

public class OptionsForm : Form
{
	public object Components;
	public object Header;
	public object Footer;
	public object Sidebar;
	public object Content;
	public object Toolbar;
	public object Status;
	public new object Menu;
	public object Tooltip;
	public object Tabs;
	public object Preview;
	public object Buttons;
	public object Grid;
	public object Legend;
	public object Caption;
	public object Border;
	public object Scrollbar;
	public object IconStrip;
	public object Label;

	protected override void Dispose(bool disposing)
	{
		if (disposing && Components != null)
		{
			((IDisposable) Components).Dispose();
		}
		base.Dispose(disposing);
	}

	public OptionsForm()
	{
		Module1.InitializeOptionsForm(this);
	}
}
