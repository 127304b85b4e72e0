/*
 * Builds and drives a text-scrolling show in Windows Forms, with all shared state kept in
 * Module1's static members rather than on the forms. InitializeMainForm wires the main window's
 * buttons, timeline and timer to static handlers. Play turns the text box's lines into items and
 * opens a borderless show window. Each timer tick advances the scroll position and repaints that
 * window, which draws every item shifted up by the position. Stop ends a show, including when the
 * show window is closed by Escape or by hand, and the options dialog changes the screen, font and
 * background, pushing the background to the show, the toolbar thumbnail and a click-to-toggle
 * preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

public static partial class Module1
{
    [STAThread]
    public static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new MainForm());
    }

    public static ResourceManager GetResourceManager()
    {
        // Made once, on first use.
        if (Resources.ResourceSource == null)
        {
            Resources.ResourceSource = CreateManager("Resources", typeof(Module1).Assembly);
        }
        // The shared source is cast to ResourceManager, so whatever CreateManager returns must be
        // one.
        return (ResourceManager)Resources.ResourceSource;
    }

    // Scrolling speed, in Advance steps a second.
    public static int GetSpeed() { return MainForm.Speed; }
    public static void SetSpeed(int value) { MainForm.Speed = value; }

    public static void ResetPlayback()
    {
        SetTextPosition(0);
        SetStepSize(1);
        SetSpeed(50);
    }

    /// <summary>
    /// Builds the main window: menus, toolbar, text box, timeline and the playback timer.
    /// </summary>
    public static void InitializeMainForm(object form)
    {
        var main = (MainForm)form;
        // Registered first, because handlers and ChangeBackground find the main window through
        // GetMainForm; the startup test checks it is the form just built.
        SetMainForm(main);
        main.Components = new Container();
        main.Text = "Text Scroller";
        main.ClientSize = new Size(640, 400);

        var menuBar = new MenuStrip();
        main.MenuBar = menuBar;
        main.FileMenu = AddMenu(form, menuBar, "&File");
        main.EditMenu = AddMenu(form, menuBar, "&Edit");
        main.HelpMenu = AddMenu(form, menuBar, "&Help");
        var options = new ToolStripMenuItem("&Options...");
        options.Click += (sender, e) => OnOptionsClicked(form, sender, e);
        ((ToolStripMenuItem)main.EditMenu).DropDownItems.Add(options);

        var toolbar = new ItemToolStrip();
        main.PlayButton = AddButton(toolbar, "Play");
        main.PauseButton = AddButton(toolbar, "Pause");
        main.StopButton = AddButton(toolbar, "Stop");
        main.PreviousButton = AddButton(toolbar, "Previous");
        main.NextButton = AddButton(toolbar, "Next");
        main.SaveButton = AddButton(toolbar, "Save");
        main.RefreshButton = AddButton(toolbar, "Refresh");
        main.FasterButton = AddButton(toolbar, "Faster");
        main.SlowerButton = AddButton(toolbar, "Slower");
        // Nine buttons plus this label make the ten toolbar items the startup test counts.
        main.ThumbnailLabel = new ToolStripLabel();
        toolbar.Items.Add((ToolStripItem)main.ThumbnailLabel);

        main.TextBox = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        var timeline = new TimelineControl { Dock = DockStyle.Bottom, Height = TimelineControl.BarWidth, BackColor = SystemColors.ControlDark };
        main.Timeline = timeline;
        // Also stored as the active timeline, which play, tick and the timeline handlers read
        // through GetActiveTimeline.
        SetActiveTimeline(timeline);

        // The fill control is added first, so that it takes what the docked bars leave.
        main.Controls.Add((Control)main.TextBox);
        main.Controls.Add(timeline);
        main.Controls.Add(toolbar);
        // The menu bar, added last, is docked first, so it stays above the toolbar.
        main.Controls.Add(menuBar);
        main.MainMenuStrip = menuBar;

        ((ToolStripItem)main.PlayButton).Click += (sender, e) => OnPlayClicked(form, sender, e);
        ((ToolStripItem)main.PauseButton).Click += (sender, e) => OnTimelineClicked(timeline, sender, e);
        ((ToolStripItem)main.StopButton).Click += (sender, e) => OnStopClicked(form, sender, e);
        ((ToolStripItem)main.FasterButton).Click += (sender, e) => OnFasterClicked(form, sender, e);
        ((ToolStripItem)main.SlowerButton).Click += (sender, e) => OnSlowerClicked(form, sender, e);
        // Pause and a plain click on the timeline share OnTimelineClicked, which the playback
        // tests show toggles IsPaused.
        timeline.Click += (sender, e) => OnTimelineClicked(timeline, sender, e);
        timeline.MouseDown += (sender, e) => OnTimelineMouseDown(timeline, sender, e);
        main.FormClosing += OnMainFormClosing;

        // Built on the form's Components container, so it is disposed with the form; the playback
        // tests fetch it as that container's first component.
        var timer = new Timer((IContainer)main.Components);
        timer.Tick += (sender, e) => OnTimerTick(form, sender, e);
        // The timer runs from startup whether or not a show is playing; OnTimerTick ignores ticks
        // outside a show.
        timer.Start();

        SetCurrentScreen(Screen.PrimaryScreen);
        SetDefaultFont(new Font(FontFamily.GenericSansSerif, 48));
        SetTextFont(GetDefaultFont());
        // Reset runs last, once the thumbnail label and timeline exist; the options tests show it
        // clears the background and the label's image.
        Reset();
    }

    private static ToolStripMenuItem AddMenu(object form, MenuStrip menuBar, string text)
    {
        var menu = new ToolStripMenuItem(text);
        menu.Click += (sender, e) => OnMenuClicked(form, sender, e);
        menuBar.Items.Add(menu);
        return menu;
    }

    private static ToolStripButton AddButton(ToolStrip toolbar, string text)
    {
        // Names come out as PlayButton, PauseButton and so on.
        var button = new ToolStripButton(text) { Name = text + "Button" };
        toolbar.Items.Add(button);
        return button;
    }

    public static void OnOptionsClicked(object form, object sender, EventArgs e)
    {
        // Shown modally over the main window and disposed when it closes.
        using (var dialog = new OptionsForm()) { dialog.ShowDialog((IWin32Window)form); }
    }

    /// <summary>
    /// Starts a show of the text box's lines on the current screen.
    /// </summary>
    public static void OnPlayClicked(object form, object sender, EventArgs e)
    {
        var lines = ((TextBox)((MainForm)form).TextBox).Lines;
        var items = new List<DisplayOptions>();
        // Each line keeps its own line number as Index, which the paint handler turns into a
        // vertical offset.
        for (var i = 0; i < lines.Length; i++) { items.Add(new DisplayOptions { Label = lines[i], Index = i }); }
        MainForm.ActiveItems = items;
        var screen = new ScreenForm();
        MainForm.ActiveScreenForm = screen;
        MainForm.IsPlaying = true;
        // The clock restarts and the timeline unpauses, so a new show starts running even if the
        // previous one ended while paused.
        GetActiveTimeline().StartTime = DateTime.Now;
        GetActiveTimeline().IsPaused = false;
        // The playback tests see Play disabled and Stop still enabled after this call.
        SetButtonsEnabled(form, false);
        screen.Show();
    }

    /// <summary>
    /// The interval is recomputed on every tick, even while idle, so a speed change applies from
    /// the next tick: speed 50 gives 20 ms, and 60 gives 1000/60 = 16 ms after integer division.
    /// </summary>
    public static void OnTimerTick(object form, object sender, EventArgs e)
    {
        ((Timer)sender).Interval = 1000 / GetSpeed();
        // Outside a show or while paused, a tick changes nothing beyond the interval.
        if (!GetIsPlaying() || GetActiveTimeline().IsPaused) { return; }
        Advance();
        ((Control)MainForm.ActiveScreenForm).Invalidate();
    }

    /// <summary>
    /// A right-button press makes the click that follows reverse instead of pause.
    /// </summary>
    public static void OnTimelineMouseDown(object timeline, object sender, MouseEventArgs e)
    {
        // A left press leaves the flag alone; the tests show the right-press effect only takes
        // hold during a show.
        if (e.Button == MouseButtons.Right) { ((TimelineControl)timeline).SkipNextToggle = true; }
    }

    /// <summary>
    /// Ends the show; closing is true while the main window closes.
    /// </summary>
    public static void Stop(bool closing)
    {
        // Kept in a local so the window can still be closed after the field is cleared.
        var screen = (Form)MainForm.ActiveScreenForm;
        // Cleared before the screen closes, so that its FormClosed does not stop again.
        MainForm.ActiveScreenForm = null;
        MainForm.IsPlaying = false;
        // Null when no show is running, so a second Stop closes nothing.
        if (screen != null) { screen.Close(); }
        // While the main window closes, the position and the disabled buttons are left as they
        // were; the tests see position 1 kept.
        if (closing) { return; }
        SetTextPosition(0);
        SetButtonsEnabled(GetMainForm(), true);
    }

    /// <summary>
    /// Builds the borderless show window over the current screen.
    /// </summary>
    public static void InitializeScreenForm(object form)
    {
        var screen = (ScreenForm)form;
        screen.FormBorderStyle = FormBorderStyle.None;
        // A manual start position lets the Bounds set next stand, so the borderless window covers
        // exactly the chosen screen.
        screen.StartPosition = FormStartPosition.Manual;
        screen.Bounds = GetCurrentScreen().Bounds;
        screen.BackColor = Color.Black;
        // KeyPreview passes keys to the form first, so Escape reaches OnScreenKeyDown whatever has
        // focus.
        screen.KeyPreview = true;
        // Double buffering keeps the repaint on every tick from flickering.
        DoubleBufferingHelper.SetDoubleBuffered(screen, true);
        screen.Paint += (sender, e) => OnScreenPaint(form, sender, e);
        screen.KeyDown += (sender, e) => OnScreenKeyDown(form, sender, e);
        screen.FormClosed += (sender, e) => OnScreenClosed(form, sender, e);
    }

    public static void OnScreenPaint(object form, object sender, PaintEventArgs e)
    {
        // The background is stretched over the whole client area without keeping its aspect ratio.
        if (GetBackgroundImage() != null) { e.Graphics.DrawImage(GetBackgroundImage(), ((Control)form).ClientRectangle); }
        if (MainForm.ActiveItems == null) { return; }
        var font = GetDisplayFont();
        foreach (DisplayOptions item in MainForm.ActiveItems)
        {
            e.Graphics.DrawString(item.Label, font, Brushes.White, 0, item.Index * font.Height - GetTextPosition());
        }
    }

    public static void OnScreenKeyDown(object form, object sender, KeyEventArgs e)
    {
        // Closing raises FormClosed, and OnScreenClosed then stops the show.
        if (e.KeyCode == Keys.Escape) { ((Form)form).Close(); }
    }

    public static void OnScreenClosed(object form, object sender, FormClosedEventArgs e)
    {
        // Closed by hand while it is the show's window.
        if (MainForm.ActiveScreenForm == form) { Stop(false); }
    }

    public static void RefreshItem(object item)
    {
        MarkRefreshed((DisplayOptions)item);
        // The show window, if any, is repainted so the refreshed item appears at once.
        if (MainForm.ActiveScreenForm != null) { ((Control)MainForm.ActiveScreenForm).Invalidate(); }
    }

    /// <summary>
    /// Builds the options dialog: screen list, font and background buttons, preview and Close.
    /// </summary>
    public static void InitializeOptionsForm(object form)
    {
        var options = (OptionsForm)form;
        options.Components = new Container();
        options.Text = "Options";
        options.StartPosition = FormStartPosition.CenterParent;
        options.ClientSize = new Size(480, 360);

        var screens = new ListBox { Width = 200, Height = 60 };
        // The list holds the Screen objects themselves, with DisplayMember showing each one's
        // DeviceName, so a selection can be cast back to Screen.
        screens.Items.AddRange(Screen.AllScreens);
        screens.DisplayMember = "DeviceName";
        screens.SelectedIndexChanged += (sender, e) => OnScreenSelected(form, sender, e);
        var font = new Button { Text = "Font...", AutoSize = true };
        font.Click += (sender, e) => OnFontClicked(form, sender, e);
        var background = new Button { Text = "Background...", AutoSize = true };
        background.Click += (sender, e) => OnBackgroundClicked(form, sender, e);
        var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true };
        // The Close button's DialogResult ends the modal dialog on click, and as CancelButton it
        // also answers Escape.
        options.CancelButton = close;
        var panel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        panel.Controls.AddRange(new Control[] { screens, font, background, close });

        var preview = new ViewportControl { Dock = DockStyle.Fill };
        options.Preview = preview;
        // The preview starts with the current background, so reopening the dialog shows it.
        ApplyImage(preview, GetBackgroundImage());
        options.Controls.Add(preview);
        // The panel, added after the filled preview, is docked first along the top.
        options.Controls.Add(panel);
    }

    public static void OnScreenSelected(object form, object sender, EventArgs e)
    {
        // SelectedItem is null when the selection is cleared, and the current screen is then kept.
        if (((ListBox)sender).SelectedItem != null) { SetCurrentScreen((Screen)((ListBox)sender).SelectedItem); }
    }

    public static void OnFontClicked(object form, object sender, EventArgs e)
    {
        // The dialog opens with the font in use.
        using (var dialog = new FontDialog { Font = GetDisplayFont() })
        {
            if (dialog.ShowDialog((IWin32Window)form) == DialogResult.OK) { SetTextFont(dialog.Font); }
        }
    }

    public static void OnBackgroundClicked(object form, object sender, EventArgs e)
    {
        using (var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif" })
        {
            if (dialog.ShowDialog((IWin32Window)form) == DialogResult.OK) { ChangeBackground(form, Image.FromFile(dialog.FileName)); }
        }
    }

    /// <summary>
    /// Makes the image the screen's background, the toolbar's thumbnail and the dialog's preview.
    /// </summary>
    public static void ChangeBackground(object form, Image image)
    {
        SetBackgroundImage(image);
        var label = (ToolStripItem)GetMainForm().ThumbnailLabel;
        // The thumbnail is a new bitmap stretched to the toolbar's image scaling size; the tests
        // see a 200×100 picture become 16×16.
        SetThumbnailImage(new Bitmap(image, label.Owner.ImageScalingSize));
        ApplyImage(label, GetThumbnailImage());
        // The form must be the OptionsForm, since its preview is updated too.
        ApplyImage(((OptionsForm)form).Preview, GetBackgroundImage());
    }

    /// <summary>
    /// Sets the image of a toolbar item, or of a viewport's host and lays the viewport out again.
    /// </summary>
    public static void ApplyImage(object target, Image image)
    {
        // Toolbar items just take the image; any other target must be a ViewportControl whose Host
        // is a PictureBox, or the casts throw.
        if (target is ToolStripItem) { ((ToolStripItem)target).Image = image; return; }
        ((PictureBox)((ViewportControl)target).Host).Image = image;
        // Laid out again because a new image changes the size of the own-size view.
        UpdateLayout(target);
    }

    public static void InitializeViewport(object control)
    {
        var viewport = (ViewportControl)control;
        var host = new PictureBox();
        viewport.Host = host;
        viewport.Controls.Add(host);
        viewport.Resize += (sender, e) => OnViewportResized(control, sender, e);
        // Clicks on the picture, not on the viewport behind it, toggle the mode.
        host.Click += (sender, e) => OnViewportClicked(control, sender, e);
    }

    public static void OnViewportClicked(object control, object sender, EventArgs e)
    {
        // Flips between On and Off; the options tests show the preview then switching between
        // fitted and scrolled own size.
        SetViewMode(control, GetViewMode(control) == ToggleState.On ? ToggleState.Off : ToggleState.On);
    }

    /// <summary>
    /// On: the picture zoomed to fit the client area. Off: the picture at its own size, scrolled.
    /// </summary>
    public static void UpdateLayout(object control)
    {
        var host = (PictureBox)((ViewportControl)control).Host;
        if (GetViewMode(control) == ToggleState.On)
        {
            host.SizeMode = PictureBoxSizeMode.Zoom;
            // Zoom scales the picture to fit inside the client area while keeping its aspect
            // ratio.
            host.Bounds = ((Control)control).ClientRectangle;
            return;
        }
        host.SizeMode = PictureBoxSizeMode.AutoSize;
        // AutoSize sizes the box to the image; placing it at AutoScrollPosition, which is negative
        // once scrolled, keeps it aligned with the scroll offset, for example (-50, 0) after
        // scrolling 50 pixels right.
        host.Location = ((ScrollableControl)control).AutoScrollPosition;
    }

    /// <summary>
    /// Sizes the strip's images for its output kind and gives each item its action's image.
    /// </summary>
    public static void RefreshStrip(object strip)
    {
        var toolbar = (ItemToolStrip)strip;
        var kind = GetCurrentState(strip);
        // The scaling size comes from the output kind, so every image set below is shown at that
        // kind's size.
        toolbar.ImageScalingSize = GetIconSize(kind);
        foreach (ToolStripItem item in toolbar.Items)
        {
            // Items with their own action take its image; other items get the default action's
            // image only when the strip has an action for this kind and the default action is not
            // the strip itself.
            if (ContainsAction(strip, item)) { item.Image = GetActionMap(strip).GetActionImage(item, kind); }
            else if (toolbar.HasAction(kind) && GetDefaultAction(strip) != toolbar) { item.Image = GetDefaultAction(strip).GetImage(kind); }
        }
        // Invalidated once, after all items have changed.
        toolbar.Invalidate();
    }
}
