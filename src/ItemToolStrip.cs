/*
 * A tool strip that is both an action container and an action itself. Its state sits in public
 * fields, but its methods reach that state through Module1 helpers that cast the strip back to
 * ItemToolStrip. Item images come from its ActionMap, while its own image and applicability come
 * from DefaultAction, which starts as the strip itself. BeginRefresh and EndRefresh bracket
 * batches of changes: a nesting count holds back redraws, and the EndRefresh that closes the last
 * bracket redraws once if a change was flagged in the meantime.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class ItemToolStrip : ToolStrip, IActionContainer, IAction
{
    public new object Tag;
    public TypedNotifyHandler<OutputKind> StateChanged;
    public object ActivatedHandler;
    public object ActionMap;
    public object DefaultAction;
    public OutputKind CurrentState;
    public bool IsOpen;
    public int UpdateCount;
    public bool RefreshPending;

    public ItemToolStrip()
    {
        ActionMap = new ActionMap();
        // While the strip is its own default action, HasAction is true for every kind, and this
        // lasts until SetDefaultAction replaces it.
        DefaultAction = this;
    }

    public virtual void RaiseStateChanged(ValueChangedEventArgs<OutputKind> e)
    {
        var handler = StateChanged;
        if (handler != null) { handler.Invoke(this, e); }
    }

    public virtual void RaiseActivated(EventArgs e)
    {
        // The strip is redrawn before handlers run, unless a refresh bracket is open.
        if (!Module1.IsUpdating(this)) { Module1.RefreshStrip(this); }
        var handler = (EventHandler)ActivatedHandler;
        if (handler != null) { handler.Invoke(this, e); }
    }

    public virtual bool HasActionImage(object key, OutputKind kind)
    {
        return Module1.GetActionMap(this).HasActionImage(key, kind);
    }

    public virtual Image GetActionImage(object key, OutputKind kind)
    {
        return Module1.GetActionMap(this).GetActionImage(key, kind);
    }

    public virtual int ActionCount
    {
        get { return Module1.GetActionMap(this).Count; }
    }

    public virtual bool HasAction(OutputKind kind)
    {
        // A null default action means there is no action for any kind. Any other object that is
        // not the strip decides through its own IsApplicable.
        if (Module1.GetDefaultAction(this) == null) { return false; }
        if (Module1.GetDefaultAction(this) == this) { return true; }
        return Module1.GetDefaultAction(this).IsApplicable(kind);
    }

    public virtual bool IsApplicable(OutputKind kind)
    {
        return HasAction(kind);
    }

    public virtual Image GetImage(OutputKind kind)
    {
        // While the strip is its own default action it has no image of its own.
        if (Module1.GetDefaultAction(this) == this) { return null; }
        return Module1.GetDefaultAction(this).GetImage(kind);
    }

    public virtual void BeginRefresh()
    {
        Module1.ChangeUpdateCount(this, true);
    }

    public virtual void EndRefresh(bool refresh)
    {
        // An EndRefresh with no matching BeginRefresh throws NotSupportedException instead of
        // driving the count below zero.
        if (!Module1.IsUpdating(this)) { throw new NotSupportedException(); }
        Module1.ChangeUpdateCount(this, false);
        // Example: two BeginRefresh calls leave a count of 2. The first EndRefresh leaves 1 and
        // draws nothing; the second reaches 0 and, if a change is pending, redraws once. Passing
        // false clears the pending flag without drawing.
        if (!Module1.IsUpdating(this) && Module1.GetRefreshPending(this))
        {
            Module1.SetRefreshPending(this, false);
            if (refresh) { Module1.RefreshStrip(this); }
        }
    }
}
