// Written for this repo in place of the maker's OS_Version plugin (not in the repo).
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using static Plugin.OS_Version.OSEnumClass;

namespace Plugin.OS_Version
{
    public static class CrossOS_Version
    {
        public static OS_VersionImplementation Current { get; } = new OS_VersionImplementation();
    }

    public class OS_VersionImplementation
    {
        /// <summary>
        /// The OS this process runs on.
        /// </summary>
        public OSEnum OS { get; } =
            RuntimeInformation.IsOSPlatform(OSPlatform.Create("ANDROID")) ? OSEnum.Android :
            RuntimeInformation.IsOSPlatform(OSPlatform.Create("IOS")) ? OSEnum.iOS :
            OSEnum.Other;

        public bool IsSimulator { get; } = false;

        /// <summary>
        /// Version name of the running app (its entry assembly), e.g. "1.0.0".
        /// </summary>
        public string GetVersionName => Assembly.GetEntryAssembly()?.GetName().Version.ToString(3);

        /// <summary>
        /// Full version of the running app (its entry assembly), e.g. "1.0.0.0".
        /// </summary>
        public string GetVersionID => Assembly.GetEntryAssembly()?.GetName().Version.ToString();

        /// <summary>
        /// Major version of the OS (on Android the app compares it with the API level).
        /// </summary>
        public int GetSDKVersionID => Environment.OSVersion.Version.Major;
    }
}
