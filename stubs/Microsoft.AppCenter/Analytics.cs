// Stand-in for Microsoft.AppCenter.Analytics in this build: tracked events go to the debug output.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (properties == null)
                Debug.WriteLine("Analytics: " + name);
            else
                Debug.WriteLine("Analytics: " + name + " " + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
