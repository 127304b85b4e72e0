/*
 * Drives a whole show through the main window's buttons and timer handler: starting, scrolling,
 * pausing, changing speed, reversing from the timeline, and stopping by button, by Escape or by
 * closing the main window. Ticks are delivered by calling OnTimerTick directly, so positions
 * depend only on how many ticks run and on the step size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class PlaybackTests
{
    /// <summary>
    /// Fills the text box and clicks Play, which builds the items and opens the show window.
    /// </summary>
    private static MainForm StartShow(string text)
    {
        var main = new MainForm();
        ((TextBox)main.TextBox).Text = text;
        ((ToolStripItem)main.PlayButton).PerformClick();
        return main;
    }

    private static void Tick(MainForm main)
    {
        // The playback timer is the first component registered with the form's container.
        var timer = (Timer)((Container)main.Components).Components[0];
        Module1.OnTimerTick(main, timer, EventArgs.Empty);
    }

    [Fact]
    public void PlayScrollsPausesChangesSpeedAndStops()
    {
        // The two lines become items labelled one and two, with indexes 0 and 1.
        var main = StartShow("one\r\ntwo");
        Assert.Equal(new[] { "one", "two" }, MainForm.ActiveItems.ConvertAll(item => item.Label));
        Assert.Equal(1, MainForm.ActiveItems[1].Index);
        Assert.IsType<ScreenForm>(MainForm.ActiveScreenForm);
        Assert.True(Module1.GetIsPlaying());
        Assert.False(((ToolStripItem)main.PlayButton).Enabled);
        Assert.True(((ToolStripItem)main.StopButton).Enabled);

        Tick(main);
        Tick(main);
        // Two ticks at step 1 move the position from 0 to 2.
        Assert.Equal(2, Module1.GetTextPosition());
        ((ToolStripItem)main.PauseButton).PerformClick();
        Tick(main);
        // While paused, the tick leaves the position at 2.
        Assert.Equal(2, Module1.GetTextPosition());
        ((ToolStripItem)main.PauseButton).PerformClick();
        ((ToolStripItem)main.FasterButton).PerformClick();
        Tick(main);
        // One Faster click raises the speed from 50 to 60, and the next tick sets the interval to
        // 1000/60 = 16 ms.
        Assert.Equal(60, Module1.GetSpeed());
        Assert.Equal(1000 / 60, ((Timer)((Container)main.Components).Components[0]).Interval);

        ((ToolStripItem)main.StopButton).PerformClick();
        Assert.Null(MainForm.ActiveScreenForm);
        Assert.False(Module1.GetIsPlaying());
        // Stop closes the window, clears play, and resets the position and the buttons.
        Assert.Equal(0, Module1.GetTextPosition());
        Assert.True(((ToolStripItem)main.PlayButton).Enabled);
        Tick(main);
        // With no show running, a tick changes nothing.
        Assert.Equal(0, Module1.GetTextPosition());
    }

    [Fact]
    public void SpeedStaysBetweenOneAndOneHundredForty()
    {
        new MainForm();
        for (var i = 0; i < 20; i++) { Module1.IncreaseSpeed(); }
        // Twenty raises stop at 140 and twenty drops stop at 1, so the speed stays in that range.
        Assert.Equal(140, Module1.GetSpeed());
        for (var i = 0; i < 20; i++) { Module1.DecreaseSpeed(); }
        Assert.Equal(1, Module1.GetSpeed());
    }

    [Fact]
    public void RightClickOnTimelineReversesOnlyDuringAShow()
    {
        // Ends any show left by an earlier test without resetting anything, so no show is running
        // here.
        Module1.Stop(true);
        var main = new MainForm();
        var timeline = (TimelineControl)main.Timeline;
        MainWindowTests.Raise(timeline, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
        MainWindowTests.Raise(timeline, "OnClick", EventArgs.Empty);
        Assert.False(timeline.IsPaused);
        // Without a show, the right press and click neither pause nor reverse.
        Assert.Equal(1, Module1.GetStepSize());

        StartShow("text");
        timeline = Module1.GetActiveTimeline();
        MainWindowTests.Raise(timeline, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
        MainWindowTests.Raise(timeline, "OnClick", EventArgs.Empty);
        Assert.True(timeline.IsPaused);
        // During a show they pause and set the step to -1.
        Assert.Equal(-1, Module1.GetStepSize());
        MainWindowTests.Raise(timeline, "OnClick", EventArgs.Empty);
        // A plain click after that only unpauses.
        Assert.False(timeline.IsPaused);
        Module1.Stop(false);
    }

    [Fact]
    public void EscapeOnTheScreenStopsOnceAndStopTwiceIsHarmless()
    {
        var main = StartShow("text");
        var screen = (ScreenForm)MainForm.ActiveScreenForm;
        Assert.Equal(Module1.GetCurrentScreen().Bounds, screen.Bounds);
        Tick(main);
        MainWindowTests.Raise(screen, "OnKeyDown", new KeyEventArgs(Keys.Escape));
        // Escape closed the window, which disposed it, and the close handler stopped the show.
        Assert.True(screen.IsDisposed);
        Assert.Null(MainForm.ActiveScreenForm);
        Assert.Equal(0, Module1.GetTextPosition());
        Assert.True(((ToolStripItem)main.PlayButton).Enabled);
        // Neither Stop call finds a window left to close.
        Module1.Stop(false);
        Module1.Stop(true);
    }

    [Fact]
    public void ClosingTheMainWindowEndsTheShowAndKeepsThePosition()
    {
        var main = StartShow("text");
        Tick(main);
        // Shown first, so that Close raises the form's closing events instead of only disposing
        // it.
        main.Show();
        main.Close();
        Assert.Null(MainForm.ActiveScreenForm);
        // The show ends, but the position stays 1 and Play stays disabled, as with Stop(true).
        Assert.Equal(1, Module1.GetTextPosition());
        Assert.False(((ToolStripItem)main.PlayButton).Enabled);
    }
}
