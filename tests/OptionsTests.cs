/*
 * Checks the options dialog against Module1's shared state: picking a screen, and spreading a new
 * background to the show, the toolbar thumbnail and the preview before Reset clears it. It also
 * checks switching the preview between fitted and own-size views, and keeping a chosen font with
 * or without items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class OptionsTests
{
    [Fact]
    public void BackgroundGoesToScreenToolbarAndPreviewAndResetClearsIt()
    {
        // A main form must exist, since ChangeBackground sets the thumbnail on its label.
        var main = new MainForm();
        var options = new OptionsForm();
        var screens = options.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<ListBox>().Single();
        // Setting the index raises SelectedIndexChanged, which makes that screen current.
        screens.SelectedIndex = 0;
        Assert.Same(Screen.AllScreens[0], Module1.GetCurrentScreen());
        Assert.Equal(DialogResult.Cancel, ((Button)options.CancelButton).DialogResult);

        var picture = new Bitmap(200, 100);
        Module1.ChangeBackground(options, picture);
        Assert.Same(picture, Module1.GetBackgroundImage());
        // The 200×100 picture is squeezed to the toolbar's 16×16 image size.
        Assert.Equal(new Size(16, 16), Module1.GetThumbnailImage().Size);
        Assert.Same(Module1.GetThumbnailImage(), ((ToolStripItem)main.ThumbnailLabel).Image);
        Assert.Same(picture, ((PictureBox)((ViewportControl)options.Preview).Host).Image);

        Module1.Reset();
        Assert.Null(Module1.GetBackgroundImage());
        Assert.Null(((ToolStripItem)main.ThumbnailLabel).Image);
    }

    [Fact]
    public void ClickOnPreviewSwitchesBetweenFittedAndScrolledOwnSize()
    {
        // A 300×200 picture in a 100×80 viewport: fitted, it is shrunk; at its own size, it needs
        // scrolling.
        var viewport = new ViewportControl { Size = new Size(100, 80) };
        var host = (PictureBox)viewport.Host;
        Module1.ApplyImage(viewport, new Bitmap(300, 200));
        Assert.False(viewport.AutoScroll);
        Assert.Equal(viewport.ClientSize, host.Size);
        Assert.Equal(PictureBoxSizeMode.Zoom, host.SizeMode);

        MainWindowTests.Raise(host, "OnClick", EventArgs.Empty);
        Assert.Equal(ToggleState.Off, viewport.ViewMode);
        Assert.True(viewport.AutoScroll);
        Assert.Equal(new Size(300, 200), host.Size);

        MainWindowTests.Raise(host, "OnClick", EventArgs.Empty);
        Assert.False(viewport.AutoScroll);
        Assert.Equal(viewport.ClientSize, host.Size);
    }

    [Fact]
    public void FontIsKeptWithoutItemsAndRefreshesEachItem()
    {
        new MainForm();
        var font = new Font(FontFamily.GenericSerif, 20);
        Module1.SetTextFont(font);
        Assert.Same(font, Module1.GetDisplayFont());

        var item = new DisplayOptions();
        MainForm.ActiveItems = new List<DisplayOptions> { item };
        Module1.SetTextFont(new Font(FontFamily.GenericMonospace, 30));
        // Setting a font while items exist marks each one, as IsEnabled shows.
        Assert.True(item.IsEnabled);
        Assert.Equal(30, Module1.GetDisplayFont().Size);
    }
}
