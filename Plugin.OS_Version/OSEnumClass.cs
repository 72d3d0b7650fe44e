// Written for this repo in place of the maker's OS_Version plugin (not in the repo).
namespace Plugin.OS_Version
{
    public static class OSEnumClass
    {
        public enum OSEnum
        {
            Android,
            iOS,
            /// <summary>
            /// Same value as iOS; the app spells it both ways.
            /// </summary>
            IOS = iOS,
            /// <summary>
            /// Any OS that is neither Android nor iOS (e.g. a desktop Linux, Windows or macOS).
            /// </summary>
            Other
        }
    }
}
