/*
 * Holds a minimum version of 13.2.3 as three constants and a recursive test of whether a current
 * version, given as a list of numbers, is at least a given one.
 */
namespace Save_n_carry.Models.NFC
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Plugin.NFCDataTransfer.Shared;
    using Xamarin.Forms;
    using static Plugin.NFCDataTransfer.Shared.NFCData;

    public static class NFC_iOSInit
    {
        public const int TargetMainVersion = 13;
        public const int TargetSubVersion = 2;
        public const int TargetSubSubVersion = 3;

        /// <summary>
        /// Über prüfen ob vorhandene Version neuer oder gleich ist
        /// </summary>
        public static bool CheckVersionNumber(List<int> FullVersion, List<int> FullCurrentVersion)
        {
            bool VersionIsAccaptable = true;

            // Both lists must be non-empty on each call, since First() throws on an empty list.
            // Both lists are shortened in place, so callers lose their contents. Example: minimum
            // [13,2,3] against current [13,3] recurses once and returns true because 2 < 3.
            var NextVersionNumMin = FullVersion.First();
            var NextVersionNumCur = FullCurrentVersion.First();
            FullVersion.RemoveAt(0);
            FullCurrentVersion.RemoveAt(0);

            if (NextVersionNumMin > NextVersionNumCur)
            {
                VersionIsAccaptable = false;
            }
            else if (NextVersionNumMin >= NextVersionNumCur)
            {
                if (NextVersionNumMin == NextVersionNumCur && FullCurrentVersion.Count() > 0)
                {
                    VersionIsAccaptable = CheckVersionNumber(FullVersion, FullCurrentVersion);
                }
                else
                {
                    VersionIsAccaptable = true;
                }
            }

            return VersionIsAccaptable;
        }
    }
}
