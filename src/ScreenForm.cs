/*
 * A form that hands its construction to Module1.InitializeScreenForm. It carries four string
 * constants, child parts stored as object fields, two static Func<Screen, int> selectors, and a
 * nested enum of fifty-one sequential members.
 */
using System;
using System.Windows.Forms;

public class ScreenForm : Form
{
	public const string EncodedTitleKey = "29_04_12_14_21_04_17_18_08_14_13";
	public const string EncodedLabelKey = "33_19_08_18_29_04_12_14";
	public const string EncodedFooterKey = "39_13_11_49_05_14_17_29_04_12_14";
	public const string EncodedHeaderKey = "33_00_12_29_30_37_39";

	public object Layout;
	public object Panel;
	public object ToolbarPanel;
	public object Overlay;
	public object HintTooltip;
	public object StatusBar;

	public static Func<Screen, int> ScreenWidthSelector;
	public static Func<Screen, int> ScreenHeightSelector;

	public ScreenForm()
	{
		Module1.InitializeScreenForm(this);
	}

	protected override void Dispose(bool disposing)
	{
		// Only Panel is released here, and only when disposing, before the base form disposes.
		if (disposing && Panel != null) { ((IDisposable) Panel).Dispose(); }
		base.Dispose(disposing);
	}

	public enum GetItemHeight
	{
		Symbol0, Symbol1, Symbol2, Symbol3, Symbol4, Symbol5, Symbol6, Symbol7, Symbol8, Symbol9,
		Symbol10, Symbol11, Symbol12, Symbol13, Symbol14, Symbol15, Symbol16, Symbol17, Symbol18, Symbol19,
		Symbol20, Symbol21, Symbol22, Symbol23, Symbol24, Symbol25, Symbol26, Symbol27, Symbol28, Symbol29,
		Symbol30, Symbol31, Symbol32, Symbol33, Symbol34, Symbol35, Symbol36, Symbol37, Symbol38, Symbol39,
		Symbol40, Symbol41, Symbol42, Symbol43, Symbol44, Symbol45, Symbol46, Symbol47, Symbol48, Symbol49,
		Symbol50
	}
}
