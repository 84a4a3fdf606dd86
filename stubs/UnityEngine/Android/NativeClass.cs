// Stand-in for the phone's Java plug-in com.calrano.zenrorix.NativeClass: Bluetooth adapter and network state.
namespace com.calrano.zenrorix
{
    public class NativeClass
    {
        static string s_networkName;
        static bool s_join;
        static bool s_btAvailable;
        static bool s_btEnabled;

        static NativeClass() { Reset(); }

        // Network "WIFE" (the plug-in's spelling; also "MOBILE" or "NONE"), joined; Bluetooth available and enabled.
        public static void Reset()
        {
            SetNetwork("WIFE", true);
            SetBluetooth(true, true);
        }

        public static void SetNetwork(string name, bool join)
        {
            s_networkName = name;
            s_join = join;
        }

        public static void SetBluetooth(bool available, bool enabled)
        {
            s_btAvailable = available;
            s_btEnabled = available && enabled;
        }

        public static void Initialize() { }

        // Asks the user to switch Bluetooth on; the stand-in's user agrees.
        public static void StartBT() { s_btEnabled = s_btAvailable; }

        // Opens the Bluetooth settings, where the user switches it on.
        public static void SettingsBT() { StartBT(); }

        public static bool IsAvailableBT() { return s_btAvailable; }

        public static bool IsEnabledBT() { return s_btEnabled; }

        public static string GetNetworkName() { return s_networkName; }

        public static bool IsJoin() { return s_join; }
    }
}
