/*
 * A user control that holds timeline state: a pause flag flipped by Module1.OnTimelineClicked, and
 * a flag that turns the next click into a Reverse once. It also holds points, zoom and a start
 * time, and its Dispose releases Buffer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public class TimelineControl : UserControl
{
	public const int BarWidth = 35;

	public DateTime StartTime;

	public List<PointF> Points;

	public float Zoom;

	public bool IsPaused;

	public bool SkipNextToggle;

	public object Buffer;

	public object Cache;

	protected override void Dispose(bool disposing)
	{
		if (disposing && Buffer != null) { ((IDisposable) Buffer).Dispose(); }
		base.Dispose(disposing);
	}
}
