// Stand-in for Plugin.BluetoothLE (aritchie) in this build: the enums the app uses.
namespace Plugin.BluetoothLE
{
    public enum AdapterStatus
    {
        Unknown,
        Unsupported,
        Unauthorized,
        PoweredOff,
        PoweredOn
    }

    public enum ConnectionStatus
    {
        Disconnected,
        Disconnecting,
        Connected,
        Connecting
    }

    public enum BleScanType
    {
        LowLatency
    }
}
