/*
 * Stand-in for the proxy-core library's file helper: every character that may not stand in a file
 * name becomes '_'.
 */
namespace XRay.Net.Utilities;

public static class FileUtility
{
    public static string GetValidFileName(string name) =>
        string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
}
