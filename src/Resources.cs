/// <summary>
/// Two static slots; Module1 reads and writes ResourceCulture as the CultureInfo it passes to its
/// resource lookups.
/// </summary>
public class Resources
{
    public static object ResourceSource;
    public static object ResourceCulture;
}
