/*
 * Holds plain data for one display option: static members shared by all instances, plus public
 * per-instance fields with no logic or validation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
public class DisplayOptions
{
    public static object SharedState;

    public static System.Drawing.Color HighlightColor;

    public static object TextFont;

    public static object DefaultFont;

	public int Priority;
	public string Label;
	public int Index;
	public string Tooltip;
    public bool IsEnabled;
    public bool IsSelected;
	/// <summary>
	/// Nullable, so an instance can carry no shortcut key at all.
	/// </summary>
	public Keys? ShortcutKey;
    public object Tag;
    public object Owner;
	public int Row;
    public int Column;
}
