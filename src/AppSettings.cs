/*
 * Settings class whose static Default property returns the shared defaultInstance field.
 */
using System.Configuration;

public sealed class AppSettings : ApplicationSettingsBase
{
    private static AppSettings defaultInstance;
    public static AppSettings Default
    {
        get { return defaultInstance; }
    }
}
