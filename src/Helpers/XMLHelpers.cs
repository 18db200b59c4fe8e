/*
 * Extension methods read a typed value from the named child of an XElement; the default is
 * returned only when that child is absent, and text that doesn't parse makes the Parse call throw.
 */
using System.Xml.Linq;
using System.Globalization;

namespace RalteTra.Helpers
{
    public static class XMLHelpers
    {
        public static bool GetBoolValue(this XElement settings, string name, bool defaultValue = false)
        {
            // The null-conditional makes a null settings element return defaultValue, while the
            // other readers dereference settings directly.
            XElement e = settings?.Element(name);
            if (e != null)
            {
                // bool.Parse accepts "true" or "false" in any letter case.
                return bool.Parse(e.Value);
            }
            return defaultValue;
        }

        public static string GetStringValue(this XElement settings, string name, string defaultValue = "")
        {
            XElement e = settings.Element(name);
            if (e != null)
            {
                return e.Value;
            }
            return defaultValue;
        }

        public static int GetIntValue(this XElement settings, string name, int defaultValue = -1)
        {
            XElement e = settings.Element(name);
            if (e != null)
            {
                return int.Parse(e.Value);
            }
            return defaultValue;
        }

        public static float GetFloatValue(this XElement settings, string name, float defaultValue = 0)
        {
            XElement e = settings.Element(name);
            if (e != null)
            {
                // Because of the invariant culture, "1.5" reads as 1.5 even under a comma-decimal
                // locale.
                return float.Parse(e.Value, CultureInfo.InvariantCulture);
            }
            return defaultValue;
        }
    }
}
