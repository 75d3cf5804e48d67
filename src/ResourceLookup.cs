/*
 * Looks up the localised text of a resource property. No translations are embedded, so it returns
 * the English text it is given.
 */
using System.Reflection;

internal static class ResourceLookup
{
    internal static string GetString(MethodBase method, string defaultText)
    {
        return defaultText;
    }
}
