/*
 * Entry point that BepInEx loads. Awake stores the logger, binds four boolean config entries, and
 * then applies every Harmony patch in the assembly. The patch classes read those entries through
 * static fields, and binding them before PatchAll means each entry exists by the time any patch
 * reads .Value.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using System.IO;

namespace VerminTribe
{
    /// <summary>
    /// The GUID also serves as the id of the Harmony instance created below.
    /// </summary>
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]

    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "lantaTor.inscryption.VerminTribe";
        private const string PluginName = "Vermin Tribe";
        private const string PluginVersion = "1.0.0";

        public static string Directory;
        internal static ManualLogSource Log;
        internal static ConfigEntry<bool> configRandomStarterTribe;
        internal static ConfigEntry<bool> configNostartingHead;
        internal static ConfigEntry<bool> configSquirrelInKCM;
        internal static ConfigEntry<bool> configSquirrelsAreVermin;

        private void Awake()
        {
            Log = this.Logger;
            // Bind reads the value from the plugin's config file and writes the given default
            // there when the key is missing.
            configRandomStarterTribe = this.Config.Bind(
            "Random Starter Head", // Config section
            "Random Tribe", // Key of this config
            true, // Default value
            "Makes it so if you have the squirrel head unlocked, you instead get a random starting head instead of always squirrels."
            );

            // The override happens because the starter patch checks this entry after the
            // random-head one and then clears every head.
            configNostartingHead = this.Config.Bind(
            "Random Starter Head",
            "No Tribe",
            false,
            "Makes it so you dont start with any tribe head. this will override the above option if set to true."
            );

            configSquirrelInKCM = this.Config.Bind(
            "Vermin Tribe in KCM",
            "Should the Vermin head exist in KCM?",
            false,
            "Turn true only if you are playing the KCM API v1.0 (not the rewrite). Will also make the Vermin head show up without needing to unlock the cabinet in act 1."
            );

            configSquirrelsAreVermin = this.Config.Bind(
            "Squirrels are Vermin",
            "Should Squirrels be apart of the Vermin Tribe?",
            true,
            "Set this to false if you feel Squirrels being apart of the Vermin tribe is too OP"
            );

            Harmony h = new Harmony(PluginGuid);
            // PatchAll scans this assembly for [HarmonyPatch] classes, including the nested ones
            // in the Patchers namespace.
            h.PatchAll();
        }
    }
}
