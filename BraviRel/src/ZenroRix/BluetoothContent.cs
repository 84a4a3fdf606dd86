/*
 * Bluetooth contract: start, open settings, and query availability and enabled state.
 */
namespace ZenroRix
{
    public interface BluetoothContent
    {
        void StartBT();
        void SettingsBT();
        bool IsAvailableBT();
        bool IsEnabledBT();
    }
}
