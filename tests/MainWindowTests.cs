/*
 * Checks that constructing a MainForm builds the whole main window and fills Module1's shared
 * state, and supplies Raise, which the other test classes use to simulate mouse, key and click
 * input.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time because every class shares Module1's static state, such as the main form
/// and the active show.
/// </summary>
public class MainWindowTests
{
    // Raises a control's protected event method, as a mouse or key would.
    internal static void Raise(Control control, string method, object args)
    {
        // Finds the protected On method by name on the control's type and calls it with the one
        // argument, which fires the same handlers real input would.
        control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new[] { args });
    }

    [Fact]
    public void StartBuildsMenusToolbarTextBoxAndTimeline()
    {
        var main = new MainForm();
        Assert.Same(main, Module1.GetMainForm());
        Assert.Contains("Options...", ((ToolStripMenuItem)main.EditMenu).DropDownItems.Cast<ToolStripItem>().Select(item => item.Text.Replace("&", "")));
        var toolbar = ((ToolStripItem)main.PlayButton).Owner;
        Assert.IsType<ItemToolStrip>(toolbar);
        // Ten items: nine buttons and the thumbnail label.
        Assert.Equal(10, toolbar.Items.Count);
        Assert.True(((TextBox)main.TextBox).Multiline);
        Assert.Same(main.Timeline, Module1.GetActiveTimeline());
        Assert.Same(Screen.PrimaryScreen, Module1.GetCurrentScreen());
        Assert.Same(Module1.GetDefaultFont(), Module1.GetDisplayFont());
        Assert.Equal(50, Module1.GetSpeed());
        Assert.Equal(1, Module1.GetStepSize());
    }
}
