using System;

public class ValueChangedEventArgs<T0> : EventArgs
{
    /// <summary>
    /// Both values start at their type default until the constructor sets them.
    /// </summary>
    public T0 FirstValue = default(T0);
    public T0 SecondValue = default(T0);

    // Constructor
    public ValueChangedEventArgs(T0 first, T0 second)
    {
        // First is the old value and second is the new one, as used by SetIcon.
        SetFirstValue(first);
        SetSecondValue(second);
    }

    public T0 GetFirstValue()
    {
        return FirstValue;
    }

    public void SetFirstValue(T0 value)
    {
        FirstValue = value;
    }

    public T0 GetSecondValue()
    {
        return SecondValue;
    }

    public void SetSecondValue(T0 value)
    {
        SecondValue = value;
    }
}
