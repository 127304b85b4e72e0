/*
 * Holds actions keyed by object, an icon-backed action, and event data for a state change.
 * ActionMap answers whether a key has an image for an output kind, and fetches that image, by
 * handing the question to the stored action. IconAction reports itself applicable to every kind
 * and scales its icon to the square size that Module1.GetIconSize gives for the kind.
 * TransitionEventArgs carries a from state and a to state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;

public class ActionMap : Dictionary<object, IAction>, IActionContainer
{
    public ActionMap()
    {
    }

    public ActionMap(int capacity) : base(capacity)
    {
    }

    public ActionMap(ActionMap dictionary) : base(dictionary)
    {
    }

    public ActionMap(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public bool HasActionImage(object key, OutputKind kind)
    {
        // A key that is not in the map reports no image instead of reaching the indexer, which
        // would throw on a missing key.
        if (!ContainsKey(key)) return false;
        return base[key].IsApplicable(kind);
    }

    public Image GetActionImage(object key, OutputKind kind)
    {
        if (!ContainsKey(key)) throw new NullReferenceException();
        return base[key].GetImage(kind);
    }

    public int ActionCount
    {
        get { return Count; }
    }
}

public class IconAction : IAction
{
    /// <summary>
    /// Raised through RaiseIconChanged when Module1.SetIcon replaces the icon with a different
    /// instance.
    /// </summary>
    public TypedNotifyHandler<Icon> IconChanged;

    // Icon image of the action
    public object Icon;

    public IconAction(Icon icon)
    {
        Icon = icon;
    }

    public IconAction(Stream stream)
    {
        Icon = new Icon(stream);
    }

    public IconAction(string fileName)
    {
        Icon = new Icon(fileName);
    }

    public IconAction(Type type, string resource)
    {
        Icon = new Icon(type, resource);
    }

    public virtual void RaiseIconChanged(ValueChangedEventArgs<Icon> e)
    {
        if (IconChanged != null) IconChanged.Invoke(this, e);
    }

    public bool IsApplicable(OutputKind kind)
    {
        return true;
    }

    /// <summary>
    /// The icon drawn at the square size of the kind.
    /// </summary>
    public Image GetImage(OutputKind kind)
    {
        // Icon must hold an Icon for this cast to succeed. For High the icon's bitmap is redrawn
        // into a new 48 by 48 Bitmap, and each call builds a new Bitmap.
        return new Bitmap(((Icon)Icon).ToBitmap(), Module1.GetIconSize(kind));
    }
}

public class TransitionEventArgs : CancelEventArgs
{
    public OutputKind FromState;
    public OutputKind ToState;

    /// <summary>
    /// Passing false means the transition starts with Cancel unset, so a handler has to set Cancel
    /// itself.
    /// </summary>
    public TransitionEventArgs(OutputKind fromState, OutputKind toState) : base(false)
    {
        FromState = fromState;
        ToState = toState;
    }
}
