using System;

public class ValueChangedEventArgs<T> : EventArgs
{
    /// <summary>
    /// Both values start at their type default until the constructor sets them.
    /// </summary>
    public T OldValue = default(T);
    public T NewValue = default(T);

    // Constructor
    public ValueChangedEventArgs(T oldValue, T newValue)
    {
        // SetIcon passes the icon it replaces and the one it sets.
        SetOldValue(oldValue);
        SetNewValue(newValue);
    }

    public T GetOldValue()
    {
        return OldValue;
    }

    public void SetOldValue(T value)
    {
        OldValue = value;
    }

    public T GetNewValue()
    {
        return NewValue;
    }

    public void SetNewValue(T value)
    {
        NewValue = value;
    }
}
