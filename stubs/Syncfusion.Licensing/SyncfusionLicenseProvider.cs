// Stand-in for Syncfusion.Licensing in this build: it keeps the key it is given and checks
// nothing; no key is treated as valid or invalid.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        static string licenseKey;

        public static void RegisterLicense(string licenseKey)
        {
            SyncfusionLicenseProvider.licenseKey = licenseKey;
        }
    }
}
