/*
 * Declares compile-time constant strings giving the plugin's identifier, name and version.
 */
namespace VerminTribe;

public static class PluginInfo
{
    public const string PLUGIN_GUID = "VerminTribe";
    public const string PLUGIN_NAME = "VerminTribe";
    public const string PLUGIN_VERSION = "1.0.0";
}
