/*
 * Static helpers behind the forms and controls. Getters and setters map onto static fields of
 * MainForm, DisplayOptions and Resources, or onto fields of a control passed in as object and cast
 * to its concrete type, so passing the wrong type throws InvalidCastException. Playback helpers
 * change the step size, the speed and the active timeline's pause flag. Tool strip actions live in
 * each strip's ActionMap: every change marks a refresh as pending and redraws at once, unless a
 * BeginRefresh/EndRefresh bracket is open. Resource lookups pass the shared culture to a resource
 * manager, using names read by DecodeString from an embedded stream.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

public static partial class Module1
{
    // Main form shared by the whole program.
    public static MainForm GetMainForm() { return (MainForm)MainForm.ActiveMainForm; }
    public static void SetMainForm(MainForm form) { MainForm.ActiveMainForm = form; }

    public static bool GetIsPlaying() { return MainForm.IsPlaying; }

    public static Font GetDisplayFont() { return GetTextFont(); }

    /// <summary>
    /// Reset of most variables to initial settings.
    /// </summary>
    public static void Reset()
    {
        MainForm.ActiveItems = null;
        SetBackgroundImage(null);
        SetThumbnailImage(null);
        ResetPlayback();
        // Runs after SetThumbnailImage(null), so the thumbnail label is given a null image.
        ApplyImage(GetMainForm().ThumbnailLabel, GetThumbnailImage());
    }

    // Screen to display the text on.
    public static Screen GetCurrentScreen() { return (Screen)MainForm.CurrentScreen; }
    public static void SetCurrentScreen(Screen screen) { MainForm.CurrentScreen = screen; }

    public static Image GetBackgroundImage() { return (Image)MainForm.BackgroundImage; }
    public static void SetBackgroundImage(Image image) { MainForm.BackgroundImage = image; }

    public static Image GetThumbnailImage() { return (Image)MainForm.ThumbnailImage; }
    public static void SetThumbnailImage(Image image) { MainForm.ThumbnailImage = image; }

    public static int GetStepSize() { return MainForm.StepSize; }
    public static void SetStepSize(int value) { MainForm.StepSize = value; }

    public static TimelineControl GetActiveTimeline() { return (TimelineControl)MainForm.ActiveTimeline; }
    public static void SetActiveTimeline(TimelineControl timeline) { MainForm.ActiveTimeline = timeline; }

    // Current text position.
    public static int GetTextPosition() { return MainForm.TextPosition; }
    public static void SetTextPosition(int value) { MainForm.TextPosition = value; }

    // GDI+ custom graphics
    public static Graphics GetBufferGraphics() { return (Graphics)MainForm.BufferGraphics; }
    public static void SetBufferGraphics(Graphics graphics) { MainForm.BufferGraphics = graphics; }
    public static Graphics GetOverlayGraphics() { return (Graphics)MainForm.OverlayGraphics; }
    public static void SetOverlayGraphics(Graphics graphics) { MainForm.OverlayGraphics = graphics; }

    // Contents painting rectangle.
    public static Rectangle GetClientBounds() { return MainForm.ClientBounds; }
    public static void SetClientBounds(Rectangle bounds) { MainForm.ClientBounds = bounds; }
    public static Rectangle GetRestoreBounds() { return MainForm.RestoreBounds; }
    public static void SetRestoreBounds(Rectangle bounds) { MainForm.RestoreBounds = bounds; }

    public static void OnMainFormClosing(object sender, FormClosingEventArgs e)
    {
        // Closing the main form stops playback with true, where the Stop button passes false.
        Stop(true);
    }

    /// <summary>
    /// Moves the text position by the current step.
    /// </summary>
    public static void Advance() { SetTextPosition(GetTextPosition() + GetStepSize()); }

    /// <summary>
    /// Pauses the timeline and reverses the scrolling direction.
    /// </summary>
    public static void Reverse()
    {
        // With no show running this does nothing at all, not even a pause.
        if (MainForm.ActiveScreenForm == null) { return; }
        // Negating the step makes Advance move the other way. A step of 3 becomes -3, so position
        // 100 goes next to 97, and a second Reverse restores 3.
        GetActiveTimeline().IsPaused = true;
        SetStepSize(-GetStepSize());
    }

    /// <summary>
    /// Decrements the speed by 10 (to slow down the scrolling).
    /// </summary>
    public static void DecreaseSpeed()
    {
        // Speeds above 10 drop by 10, and anything at or below 10 becomes 1. So 25 gives 15, then
        // 5, then 1, and the speed never reaches 0 or below.
        if (GetSpeed() > MainForm.StepAmount) { SetSpeed(GetSpeed() - MainForm.StepAmount); return; }
        SetSpeed(1);
    }

    /// <summary>
    /// Increments the speed of the scrolling by 10.
    /// </summary>
    public static void IncreaseSpeed()
    {
        // Nothing happens at 140 or more. Below that one step is added, so 130 reaches 140 and
        // further clicks leave it there.
        if (GetSpeed() >= 140) { return; }
        SetSpeed(GetSpeed() + MainForm.StepAmount);
    }

    public static void OnStopClicked(object form, object sender, EventArgs e) { Stop(false); }

    /// <summary>
    /// Play, save, navigation and refresh follow the flag, while pause, stop, faster and slower
    /// take the opposite state.
    /// </summary>
    public static void SetButtonsEnabled(object form, bool enabled)
    {
        ((ToolStripItem)((MainForm)form).PlayButton).Enabled = enabled;
        ((ToolStripItem)((MainForm)form).PauseButton).Enabled = !enabled;
        ((ToolStripItem)((MainForm)form).StopButton).Enabled = !enabled;
        ((ToolStripItem)((MainForm)form).SaveButton).Enabled = enabled;
        ((ToolStripItem)((MainForm)form).NextButton).Enabled = enabled;
        ((ToolStripItem)((MainForm)form).PreviousButton).Enabled = enabled;
        ((ToolStripItem)((MainForm)form).RefreshButton).Enabled = enabled;
        ((ToolStripItem)((MainForm)form).FasterButton).Enabled = !enabled;
        ((ToolStripItem)((MainForm)form).SlowerButton).Enabled = !enabled;
    }

    public static void OnSlowerClicked(object form, object sender, EventArgs e) { DecreaseSpeed(); }
    public static void OnFasterClicked(object form, object sender, EventArgs e) { IncreaseSpeed(); }
    public static void OnMenuClicked(object form, object sender, EventArgs e) { }

    public static void MarkDirty(DisplayOptions item) { item.IsEnabled = true; }
    public static void MarkChanged(DisplayOptions item) { item.IsEnabled = true; }
    public static void MarkRefreshed(DisplayOptions item) { item.IsEnabled = true; }

    public static void OnTimelineClicked(object timeline, object sender, EventArgs e)
    {
        // A pending skip turns this click into a Reverse instead of a pause toggle, and the flag
        // is cleared so it acts only once. Without a skip, each click flips IsPaused.
        if (((TimelineControl)timeline).SkipNextToggle)
        {
            Reverse();
            ((TimelineControl)timeline).SkipNextToggle = false;
            return;
        }
        ((TimelineControl)timeline).IsPaused = !((TimelineControl)timeline).IsPaused;
    }

    // Text fonts
    public static Font GetTextFont() { return (Font)DisplayOptions.TextFont; }
    public static void SetTextFont(Font font)
    {
        DisplayOptions.TextFont = font;
        // With no active item list there is nothing to redraw. Otherwise every listed item is
        // refreshed so it picks up the new font.
        if (MainForm.ActiveItems == null) { return; }
        foreach (DisplayOptions item in MainForm.ActiveItems) { RefreshItem(item); }
    }
    public static Font GetDefaultFont() { return (Font)DisplayOptions.DefaultFont; }
    public static void SetDefaultFont(Font font)
    {
        DisplayOptions.DefaultFont = font;
        if (MainForm.ActiveItems == null) { return; }
        foreach (DisplayOptions item in MainForm.ActiveItems) { RefreshItem(item); }
    }

    public static string GetTooltip(object item) { return ((DisplayOptions)item).Tooltip; }

    public static bool IsItemSelected(object item) { return ((DisplayOptions)item).IsSelected; }
    public static void SetItemSelected(object item, bool selected)
    {
        ((DisplayOptions)item).IsSelected = selected;
        // A change of selection redraws the item at once.
        RefreshItem(item);
    }

    public static Keys? GetShortcutKey(object item) { return ((DisplayOptions)item).ShortcutKey; }
    public static void SetShortcutKey(object item, Keys? key) { ((DisplayOptions)item).ShortcutKey = key; }

    public static Image GetItemTag(object item) { return (Image)((DisplayOptions)item).Tag; }
    public static void SetItemTag(object item, Image image) { ((DisplayOptions)item).Tag = image; }

    public static Image GetItemOwner(object item) { return (Image)((DisplayOptions)item).Owner; }
    public static void SetItemOwner(object item, Image image) { ((DisplayOptions)item).Owner = image; }

    public static int GetRow(object item) { return ((DisplayOptions)item).Row; }
    public static void SetRow(object item, int row) { ((DisplayOptions)item).Row = row; }

    public static int GetColumn(object item) { return ((DisplayOptions)item).Column; }
    public static void SetColumn(object item, int column) { ((DisplayOptions)item).Column = column; }

    /// <summary>
    /// Square size per kind: None 16, Low 24, Medium 32 and High 48 pixels. Any other value throws
    /// NotSupportedException.
    /// </summary>
    public static Size GetIconSize(OutputKind kind)
    {
        switch (kind)
        {
            case OutputKind.None: return new Size(16, 16);
            case OutputKind.Low: return new Size(24, 24);
            case OutputKind.Medium: return new Size(32, 32);
            case OutputKind.High: return new Size(48, 48);
            default: throw new NotSupportedException(DecodeString(12729, 9588, 224));
        }
    }

    public static Icon GetIcon(object action) { return (Icon)((IconAction)action).Icon; }
    public static void SetIcon(object action, Icon icon)
    {
        // The field is typed object, so this compares references. Assigning the same Icon instance
        // raises no event, while an equal but distinct instance does.
        if (icon != ((IconAction)action).Icon)
        {
            var oldIcon = (Icon)((IconAction)action).Icon;
            ((IconAction)action).Icon = icon;
            ((IconAction)action).RaiseIconChanged(new ValueChangedEventArgs<Icon>(oldIcon, icon));
        }
    }

    public static OutputKind GetFromState(object args) { return ((TransitionEventArgs)args).FromState; }
    public static OutputKind GetToState(object args) { return ((TransitionEventArgs)args).ToState; }

    public static void EndStripRefresh(object strip) { ((ItemToolStrip)strip).EndRefresh(true); }

    public static bool AddAction(object strip, ToolStripItem item, IAction action)
    {
        // A null item or a null action is rejected before the map is touched.
        if (item == null || action == null)
        {
            throw new ArgumentException(DecodeString(-68720 ^ -1769, -112226 ^ -43089, 113));
        }
        // An item that is already mapped keeps its action and the call returns false; without this
        // check, Dictionary.Add would throw on the duplicate key.
        if (ContainsAction(strip, item)) { return false; }
        GetActionMap(strip).Add(item, action);
        // Setting the flag first lets an open refresh bracket pick up the change in EndRefresh.
        // Outside a bracket the strip redraws now.
        SetRefreshPending(strip, true);
        if (!IsUpdating(strip)) { RefreshStrip(strip); }
        return true;
    }

    public static bool AddAction(object strip, ToolStripItem item, Icon icon)
    {
        return AddAction(strip, item, new IconAction(icon));
    }

    public static bool RemoveAction(object strip, ToolStripItem item)
    {
        // Removing an item that is not in the map returns false and leaves the refresh state
        // unchanged.
        if (GetActionMap(strip).Remove(item))
        {
            SetRefreshPending(strip, true);
            if (!IsUpdating(strip)) { RefreshStrip(strip); }
            return true;
        }
        return false;
    }

    public static bool ContainsAction(object strip, ToolStripItem item) { return GetActionMap(strip).ContainsKey(item); }

    public static IAction GetDefaultAction(object strip) { return (IAction)((ItemToolStrip)strip).DefaultAction; }
    public static void SetDefaultAction(object strip, IAction action) { ((ItemToolStrip)strip).DefaultAction = action; }

    public static ActionMap GetActionMap(object strip) { return (ActionMap)((ItemToolStrip)strip).ActionMap; }

    public static OutputKind GetCurrentState(object strip) { return ((ItemToolStrip)strip).CurrentState; }

    public static bool GetIsOpen(object strip) { return ((ItemToolStrip)strip).IsOpen; }
    public static void SetIsOpen(object strip, bool open)
    {
        // Activated is raised only on a real change, so setting the current value again does
        // nothing.
        if (open != ((ItemToolStrip)strip).IsOpen)
        {
            ((ItemToolStrip)strip).IsOpen = open;
            ((ItemToolStrip)strip).RaiseActivated(EventArgs.Empty);
        }
    }

    public static bool IsUpdating(object strip) { return ((ItemToolStrip)strip).UpdateCount > 0; }
    /// <summary>
    /// This counter is what IsUpdating tests; EndRefresh checks IsUpdating before it decrements.
    /// </summary>
    public static void ChangeUpdateCount(object strip, bool increase)
    {
        ((ItemToolStrip)strip).UpdateCount = ((ItemToolStrip)strip).UpdateCount + (increase ? 1 : -1);
    }

    public static bool GetRefreshPending(object strip) { return ((ItemToolStrip)strip).RefreshPending; }
    public static void SetRefreshPending(object strip, bool pending) { ((ItemToolStrip)strip).RefreshPending = pending; }

    public static ToggleState GetViewMode(object control) { return ((ViewportControl)control).ViewMode; }
    /// <summary>
    /// Mode Off turns AutoScroll on, and any other mode turns it off. The layout is then redone
    /// with the new setting.
    /// </summary>
    public static void SetViewMode(object control, ToggleState mode)
    {
        ((ViewportControl)control).ViewMode = mode;
        ((ScrollableControl)control).AutoScroll = ((ViewportControl)control).ViewMode == ToggleState.Off;
        UpdateLayout(control);
    }

    public static void OnViewportResized(object control, object sender, EventArgs e) { UpdateLayout(control); }

    // Resources
    public static CultureInfo GetResourceCulture() { return (CultureInfo)Resources.ResourceCulture; }
    public static void SetResourceCulture(CultureInfo culture) { Resources.ResourceCulture = culture; }

    /// <summary>
    /// Each resource getter decodes its name, asks the resource manager for that object in the
    /// shared culture, and casts the result to Bitmap or Icon.
    /// </summary>
    public static Bitmap GetResourceBitmap1()
    {
        return (Bitmap)GetResourceManager().GetObject(DecodeString(13485, 10143, 6), GetResourceCulture());
    }
    public static Icon GetResourceIcon1()
    {
        return (Icon)GetResourceManager().GetObject(DecodeString(44476, 41491, -27 ^ -44), GetResourceCulture());
    }
    public static Icon GetResourceIcon2()
    {
        return (Icon)GetResourceManager().GetObject(DecodeString(2902, 7826, 155), GetResourceCulture());
    }
    public static Bitmap GetResourceBitmap2()
    {
        return (Bitmap)GetResourceManager().GetObject(DecodeString(64460, 61489, 62), GetResourceCulture());
    }
    public static Bitmap GetResourceBitmap3()
    {
        return (Bitmap)GetResourceManager().GetObject(DecodeString(-32968 ^ -2223, 40183, 94), GetResourceCulture());
    }
    public static Bitmap GetResourceBitmap4()
    {
        return (Bitmap)GetResourceManager().GetObject(DecodeString(39743, -38184 ^ -6348, 77), GetResourceCulture());
    }
    public static Bitmap GetResourceBitmap5()
    {
        return (Bitmap)GetResourceManager().GetObject(DecodeString(51373, 56573, 200), GetResourceCulture());
    }
    public static Icon GetResourceIcon3()
    {
        return (Icon)GetResourceManager().GetObject(DecodeString(61860, 9696 ^ 50749, 252), GetResourceCulture());
    }
    public static Bitmap GetResourceBitmap6()
    {
        return (Bitmap)GetResourceManager().GetObject(DecodeString(46072 ^ 16512, 58774, 51), GetResourceCulture());
    }

    /// <summary>
    /// Picks a one-letter base name by the hash of the given name; a name whose hash is not listed
    /// gets "c". An empty name hashes to -1, which matches no case, so it also gets "c".
    /// </summary>
    public static string MapResourceName(string name)
    {
        switch (ComputeHash(name))
        {
            case -192626559: return "b";
            case 102039482: return "w";
            case 1682437705: return "x";
            case 559140424: return "g";
            case 1883773911: return "j";
            case -982437021: return "d";
            default: return "c";
        }
    }

    /// <summary>
    /// The assembly is searched under the mapped base name, not under the name passed in.
    /// </summary>
    public static ResourceManager CreateManager(string name, Assembly assembly)
    {
        return new ResourceManager(MapResourceName(name), assembly);
    }

    /// <summary>
    /// An MSB-first CRC-32 over the UTF-8 bytes, using the polynomial 0x04C11DB7, an all-ones start
    /// value and no final inversion.
    /// </summary>
    internal static int ComputeHash(string text)
    {
        int hash = -1;
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        foreach (var value in bytes)
        {
            hash ^= value << 24;
            for (var bit = 0; bit < 8; bit++)
            {
                // For this test hash is widened to long. A negative int sign-extends, so a set bit
                // 31 still matches the mask.
                if ((hash & 0x80000000L) == 0x80000000L) { hash = hash << 1 ^ 0x04C11DB7; }
                else { hash <<= 1; }
            }
        }
        return hash;
    }

    /// <summary>
    /// Reads a string from the manifest stream named "resource". The adjusted offset and key are
    /// XORed and scaled to an index, and the two ints read at 7 plus that index give the start and
    /// length of the stored bytes. Each stored byte is XORed with mask before UTF-8 decoding.
    /// </summary>
    internal static string DecodeString(int offset, int key, int mask)
    {
        offset += 593;
        var assembly = Assembly.GetExecutingAssembly();
        key -= 331;
        var stream = assembly.GetManifestResourceStream("resource");
        var index = offset ^ key;
        // Multiplying before dividing truncates the result; for example an XOR result of 55 gives
        // 935 / 27 = 34.
        index = index * 17 / 27;
        stream.Seek(7 + index, SeekOrigin.Begin);
        var buffer = new byte[8];
        stream.Read(buffer, 0, 4);
        int start = (BitConverter.ToInt32(buffer, 0) ^ 2100157544) - 100;
        stream.Read(buffer, 0, 4);
        var length = BitConverter.ToInt32(buffer, 0) - 5 ^ 485648943;
        stream.Seek(start, SeekOrigin.Begin);
        buffer = new byte[length];
        stream.Read(buffer, 0, length);
        // The XOR is cast back to byte, so only the low 8 bits of mask affect the output.
        for (var i = 0; i < buffer.Length; i++) { buffer[i] = (byte)(buffer[i] ^ mask); }
        return Encoding.UTF8.GetString(buffer);
    }
}
