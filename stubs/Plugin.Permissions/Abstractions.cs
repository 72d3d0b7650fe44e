// Stand-in for Plugin.Permissions.Abstractions in this build: only the members the app uses.
namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Location,
        Storage
    }

    public enum PermissionStatus
    {
        Unknown,
        Granted
    }
}
