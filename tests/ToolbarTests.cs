/*
 * Checks the action toolbar through Module1: adding and removing per-item icon actions, batching
 * redraws between BeginRefresh and EndRefresh, raising change events only on real changes, and
 * giving a default action's image to items that have no action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class ToolbarTests
{
    /// <summary>
    /// A strip with two plain buttons and no actions.
    /// </summary>
    private static ItemToolStrip Strip(out ToolStripButton first, out ToolStripButton second)
    {
        var strip = new ItemToolStrip();
        first = new ToolStripButton("one");
        second = new ToolStripButton("two");
        strip.Items.Add(first);
        strip.Items.Add(second);
        return strip;
    }

    [Fact]
    public void AddedIconShowsAtTheSizeOfTheOutputKind()
    {
        var strip = Strip(out var first, out var second);
        Assert.True(Module1.AddAction(strip, first, SystemIcons.Application));
        // The icon is drawn at 16×16, the size for the strip's output kind; the second button has
        // no action and no image.
        Assert.Equal(new Size(16, 16), first.Image.Size);
        Assert.Null(second.Image);
        Assert.Equal(1, strip.ActionCount);
        // Adding to an item that already has an action fails, as does removing from one that has
        // none.
        Assert.False(Module1.AddAction(strip, first, SystemIcons.Application));
        Assert.False(Module1.RemoveAction(strip, second));
        Assert.True(Module1.RemoveAction(strip, first));
    }

    [Fact]
    public void BatchedRefreshDrawsOnlyOnEndRefreshTrue()
    {
        var strip = Strip(out var first, out var second);
        // EndRefresh without a matching BeginRefresh throws.
        Assert.Throws<NotSupportedException>(() => strip.EndRefresh(true));
        strip.BeginRefresh();
        Module1.AddAction(strip, first, SystemIcons.Application);
        Assert.Null(first.Image);
        strip.EndRefresh(false);
        // Ending with false closes the batch without drawing, so the added icon stays unshown.
        Assert.Null(first.Image);

        strip.BeginRefresh();
        strip.BeginRefresh();
        Module1.AddAction(strip, second, SystemIcons.Application);
        strip.EndRefresh(true);
        // Refreshes nest: the first EndRefresh(true) only closes the inner batch, and the image
        // appears when the outer one ends.
        Assert.Null(second.Image);
        strip.EndRefresh(true);
        Assert.NotNull(second.Image);
    }

    [Fact]
    public void IconAndOpenChangesRaiseTheirEventsOncePerChange()
    {
        var action = new IconAction(SystemIcons.Application);
        ValueChangedEventArgs<Icon> raised = null;
        var count = 0;
        action.IconChanged = (sender, e) => { raised = e; count++; };
        Module1.SetIcon(action, SystemIcons.Information);
        Module1.SetIcon(action, SystemIcons.Information);
        // Setting the same icon again raises nothing; the one event carries the old and new icons.
        Assert.Equal(1, count);
        Assert.Same(SystemIcons.Application, raised.GetOldValue());
        Assert.Same(SystemIcons.Information, raised.GetNewValue());

        var strip = new ItemToolStrip();
        var activated = 0;
        strip.ActivatedHandler = (EventHandler)((sender, e) => activated++);
        Module1.SetIsOpen(strip, true);
        Module1.SetIsOpen(strip, true);
        Module1.SetIsOpen(strip, false);
        // Opening twice and closing once is two changes, so Activated fires twice.
        Assert.Equal(2, activated);
    }

    [Fact]
    public void DefaultIconActionGivesItsImageToItemsWithoutAnAction()
    {
        var strip = Strip(out var first, out var second);
        Module1.AddAction(strip, first, SystemIcons.Application);
        Assert.Null(second.Image);
        Assert.Null(strip.GetImage(OutputKind.None));
        Module1.SetDefaultAction(strip, new IconAction(SystemIcons.Information));
        Module1.SetIsOpen(strip, true);
        // Once the default action is set and the strip is opened, the button without an action
        // shows the default icon at 16×16.
        Assert.Equal(new Size(16, 16), second.Image.Size);
        Assert.True(strip.IsApplicable(OutputKind.High));
    }
}
