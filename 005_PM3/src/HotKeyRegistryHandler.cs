/*
 * Each hot key slot is a string property whose registry value name is the property name itself.
 * Reads go through GetString and writes through Set from PocketMaxRegistryHandler, and both open
 * the shared settings key for that one call only. Nothing is cached, so a write shows in the next
 * read from any instance. The class adds no fields, so its singleton and the base singleton act on
 * the same stored values and can be used side by side.
 */
using System;

namespace PM3
{
    /// <summary>
    /// Keeps the terminal's 24 hot keys (six keys on four levels, a name and a command each) in the
    /// current user's registry, beside the other program settings.
    /// </summary>
    public class HotKeyRegistryHandler : PocketMaxRegistryHandler
    {
        /// <summary>
        /// Created by the static initializer before the type is first used. All state lives in the
        /// registry, so any other instance made through the implicit public constructor would see
        /// exactly the same values.
        /// </summary>
        private static readonly HotKeyRegistryHandler instance = new HotKeyRegistryHandler();
        /// <summary>
        /// The new modifier hides PocketMaxRegistryHandler.Instance, so the type named in the call
        /// decides which object comes back. HotKeyRegistryHandler.Instance also carries the
        /// inherited connection and unit properties. The base Instance is a separate object with no
        /// hot key members.
        /// </summary>
        public static new HotKeyRegistryHandler Instance { get { return instance; } }

        /// <summary>
        /// Each registry value name matches its property name, key number first and level second,
        /// so HotKeyName3Lvl2 is key 3 on level 2. Renaming a property without changing its string
        /// would leave the stored value behind under the old name. A value never written reads as
        /// the empty string, which is the fallback in GetString.
        /// </summary>
        public string HotKeyName1Lvl1 { get { return GetString("HotKeyName1Lvl1"); } set { Set("HotKeyName1Lvl1", value); } }
        /// <summary>
        /// This is the command text for the same key and level as the name above. The two are
        /// separate registry values, so writing one leaves the other as it was.
        /// </summary>
        public string HotKeyValue1Lvl1 { get { return GetString("HotKeyValue1Lvl1"); } set { Set("HotKeyValue1Lvl1", value); } }
        public string HotKeyName1Lvl2 { get { return GetString("HotKeyName1Lvl2"); } set { Set("HotKeyName1Lvl2", value); } }
        public string HotKeyValue1Lvl2 { get { return GetString("HotKeyValue1Lvl2"); } set { Set("HotKeyValue1Lvl2", value); } }
        public string HotKeyName1Lvl3 { get { return GetString("HotKeyName1Lvl3"); } set { Set("HotKeyName1Lvl3", value); } }
        public string HotKeyValue1Lvl3 { get { return GetString("HotKeyValue1Lvl3"); } set { Set("HotKeyValue1Lvl3", value); } }
        public string HotKeyName1Lvl4 { get { return GetString("HotKeyName1Lvl4"); } set { Set("HotKeyName1Lvl4", value); } }
        public string HotKeyValue1Lvl4 { get { return GetString("HotKeyValue1Lvl4"); } set { Set("HotKeyValue1Lvl4", value); } }
        /// <summary>
        /// Key 2 starts here. The block repeats the name and value pair for levels 1 to 4 before
        /// moving on to the next key, up to key 6.
        /// </summary>
        public string HotKeyName2Lvl1 { get { return GetString("HotKeyName2Lvl1"); } set { Set("HotKeyName2Lvl1", value); } }
        public string HotKeyValue2Lvl1 { get { return GetString("HotKeyValue2Lvl1"); } set { Set("HotKeyValue2Lvl1", value); } }
        public string HotKeyName2Lvl2 { get { return GetString("HotKeyName2Lvl2"); } set { Set("HotKeyName2Lvl2", value); } }
        public string HotKeyValue2Lvl2 { get { return GetString("HotKeyValue2Lvl2"); } set { Set("HotKeyValue2Lvl2", value); } }
        public string HotKeyName2Lvl3 { get { return GetString("HotKeyName2Lvl3"); } set { Set("HotKeyName2Lvl3", value); } }
        public string HotKeyValue2Lvl3 { get { return GetString("HotKeyValue2Lvl3"); } set { Set("HotKeyValue2Lvl3", value); } }
        public string HotKeyName2Lvl4 { get { return GetString("HotKeyName2Lvl4"); } set { Set("HotKeyName2Lvl4", value); } }
        public string HotKeyValue2Lvl4 { get { return GetString("HotKeyValue2Lvl4"); } set { Set("HotKeyValue2Lvl4", value); } }
        public string HotKeyName3Lvl1 { get { return GetString("HotKeyName3Lvl1"); } set { Set("HotKeyName3Lvl1", value); } }
        public string HotKeyValue3Lvl1 { get { return GetString("HotKeyValue3Lvl1"); } set { Set("HotKeyValue3Lvl1", value); } }
        public string HotKeyName3Lvl2 { get { return GetString("HotKeyName3Lvl2"); } set { Set("HotKeyName3Lvl2", value); } }
        public string HotKeyValue3Lvl2 { get { return GetString("HotKeyValue3Lvl2"); } set { Set("HotKeyValue3Lvl2", value); } }
        public string HotKeyName3Lvl3 { get { return GetString("HotKeyName3Lvl3"); } set { Set("HotKeyName3Lvl3", value); } }
        public string HotKeyValue3Lvl3 { get { return GetString("HotKeyValue3Lvl3"); } set { Set("HotKeyValue3Lvl3", value); } }
        public string HotKeyName3Lvl4 { get { return GetString("HotKeyName3Lvl4"); } set { Set("HotKeyName3Lvl4", value); } }
        public string HotKeyValue3Lvl4 { get { return GetString("HotKeyValue3Lvl4"); } set { Set("HotKeyValue3Lvl4", value); } }
        public string HotKeyName4Lvl1 { get { return GetString("HotKeyName4Lvl1"); } set { Set("HotKeyName4Lvl1", value); } }
        public string HotKeyValue4Lvl1 { get { return GetString("HotKeyValue4Lvl1"); } set { Set("HotKeyValue4Lvl1", value); } }
        public string HotKeyName4Lvl2 { get { return GetString("HotKeyName4Lvl2"); } set { Set("HotKeyName4Lvl2", value); } }
        public string HotKeyValue4Lvl2 { get { return GetString("HotKeyValue4Lvl2"); } set { Set("HotKeyValue4Lvl2", value); } }
        public string HotKeyName4Lvl3 { get { return GetString("HotKeyName4Lvl3"); } set { Set("HotKeyName4Lvl3", value); } }
        public string HotKeyValue4Lvl3 { get { return GetString("HotKeyValue4Lvl3"); } set { Set("HotKeyValue4Lvl3", value); } }
        public string HotKeyName4Lvl4 { get { return GetString("HotKeyName4Lvl4"); } set { Set("HotKeyName4Lvl4", value); } }
        public string HotKeyValue4Lvl4 { get { return GetString("HotKeyValue4Lvl4"); } set { Set("HotKeyValue4Lvl4", value); } }
        public string HotKeyName5Lvl1 { get { return GetString("HotKeyName5Lvl1"); } set { Set("HotKeyName5Lvl1", value); } }
        public string HotKeyValue5Lvl1 { get { return GetString("HotKeyValue5Lvl1"); } set { Set("HotKeyValue5Lvl1", value); } }
        public string HotKeyName5Lvl2 { get { return GetString("HotKeyName5Lvl2"); } set { Set("HotKeyName5Lvl2", value); } }
        public string HotKeyValue5Lvl2 { get { return GetString("HotKeyValue5Lvl2"); } set { Set("HotKeyValue5Lvl2", value); } }
        public string HotKeyName5Lvl3 { get { return GetString("HotKeyName5Lvl3"); } set { Set("HotKeyName5Lvl3", value); } }
        public string HotKeyValue5Lvl3 { get { return GetString("HotKeyValue5Lvl3"); } set { Set("HotKeyValue5Lvl3", value); } }
        public string HotKeyName5Lvl4 { get { return GetString("HotKeyName5Lvl4"); } set { Set("HotKeyName5Lvl4", value); } }
        public string HotKeyValue5Lvl4 { get { return GetString("HotKeyValue5Lvl4"); } set { Set("HotKeyValue5Lvl4", value); } }
        public string HotKeyName6Lvl1 { get { return GetString("HotKeyName6Lvl1"); } set { Set("HotKeyName6Lvl1", value); } }
        public string HotKeyValue6Lvl1 { get { return GetString("HotKeyValue6Lvl1"); } set { Set("HotKeyValue6Lvl1", value); } }
        public string HotKeyName6Lvl2 { get { return GetString("HotKeyName6Lvl2"); } set { Set("HotKeyName6Lvl2", value); } }
        public string HotKeyValue6Lvl2 { get { return GetString("HotKeyValue6Lvl2"); } set { Set("HotKeyValue6Lvl2", value); } }
        public string HotKeyName6Lvl3 { get { return GetString("HotKeyName6Lvl3"); } set { Set("HotKeyName6Lvl3", value); } }
        public string HotKeyValue6Lvl3 { get { return GetString("HotKeyValue6Lvl3"); } set { Set("HotKeyValue6Lvl3", value); } }
        public string HotKeyName6Lvl4 { get { return GetString("HotKeyName6Lvl4"); } set { Set("HotKeyName6Lvl4", value); } }
        /// <summary>
        /// Set hands the text to RegistryKey.SetValue, which stores a string and throws
        /// ArgumentNullException on null. To clear a hot key, write an empty string, not null.
        /// </summary>
        public string HotKeyValue6Lvl4 { get { return GetString("HotKeyValue6Lvl4"); } set { Set("HotKeyValue6Lvl4", value); } }
    }
}
