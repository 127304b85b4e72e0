public class NameLookup
{
    /// <summary>
    /// Static and never assigned here, so it stays null until other code creates it.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, int> NameToIndex;
}
