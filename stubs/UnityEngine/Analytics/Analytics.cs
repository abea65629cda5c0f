// Stand-in for Unity Analytics: sends nothing; each custom event prints one line with its parameters.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            CustomEvent(customEventName, null);
        }

        /// <summary>
        /// Returns nothing here, while Unity's CustomEvent returns an AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            StringBuilder line = new StringBuilder("[analytics] ").Append(customEventName);
            if (eventData != null)
            {
                foreach (KeyValuePair<string, object> pair in eventData)
                {
                    line.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
                }
            }
            Host.Print(line.ToString());
        }
    }
}
