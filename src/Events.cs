/*
 * Declares two event handler signatures, one generic over the value type, plus a two-state enum.
 */
using System.Windows.Forms;

public delegate void NotifyHandler(object sender, TransitionEventArgs e);
public delegate void TypedNotifyHandler<TE>(object sender, ValueChangedEventArgs<TE> e);
public enum ToggleState
{
    Off,
    On
}
