/*
 * A form that hands its construction to Module1.InitializeMainForm and whose Dispose releases
 * Components. Most program-wide state sits in its static fields: the active form and screen,
 * images, timeline, graphics, bounds, step size, text position and speed. Module1 reads and writes
 * these fields through typed getters and setters. Controls are stored as object and cast to
 * ToolStripItem or other types where they are used. The static BackgroundImage and RestoreBounds
 * hide the inherited Form members of the same names, so Form code reading those members does not
 * see these values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public class MainForm : Form
{
	public const int DefaultWidth = 150;
	/// <summary>
	/// The amount by which Module1.IncreaseSpeed and DecreaseSpeed change Speed.
	/// </summary>
	public const int StepAmount = 10;
	public const float ScaleFactor = 3.5f;

	public static bool IsBusy;
	public static bool IsPlaying;
	public static List<DisplayOptions> ActiveItems;
	public static object ActiveScreenForm;
	public static bool IsDirty;
	/// <summary>
	/// Advance steps a second.
	/// </summary>
	public static int Speed;

	public object Components;
	public object TextBox;
	public object Timeline;
	public object PreviousButton;
	public object ImagePanel;
	public object SearchBox;
	public object FasterButton;
	public object SlowerButton;
	public object HelpLabel;
	public object StatusLabel;
	public object StopButton;
	public object PlayButton;
	public object PauseButton;
	public object TitleLabel;
	public object NextButton;
	public object MenuBar;
	public object RefreshButton;
	public object SaveButton;
	public object ThumbnailLabel;
	public object ProgressBar;
	public object TimeLabel;
	public object FileMenu;
	public object EditMenu;
	public object HelpMenu;

	public static object ActiveMainForm;
	public static object CurrentScreen;
	public static new object BackgroundImage;
	public static object ThumbnailImage;
	/// <summary>
	/// Advance adds this to TextPosition on each call, and Reverse flips its sign.
	/// </summary>
	public static int StepSize;
	public static object ActiveTimeline;
	public static int TextPosition;
	public static object BufferGraphics;
	public static object OverlayGraphics;
	public static Rectangle ClientBounds;
	public static new Rectangle RestoreBounds;

	public static Action<DisplayOptions> MarkDirtyAction;
	public static Action<DisplayOptions> MarkChangedAction;
	public static Action<DisplayOptions> MarkRefreshedAction;
	public static Func<DisplayOptions, int> ItemWidthSelector;
	public static Func<DisplayOptions, int> ItemHeightSelector;
	public static Func<DisplayOptions, int> ItemOrderSelector;

	public MainForm()
	{
		Module1.InitializeMainForm(this);
	}

	// Dispose the form
	protected override void Dispose(bool disposing)
	{
		if (disposing && Components != null)
		{
			((IDisposable) Components).Dispose();
		}
		base.Dispose(disposing);
	}
}
