/*
 * Stand-in for Hydra's Hydra.Uri.Extents (the package is not served): appends path segments to a
 * base address, with or without the base's last slash.
 */
namespace Hydra.Uri.Extents;

public static class UriExtent
{
    public static System.Uri Combine(this System.Uri uri, params string[] segments) => Combine(uri, false, segments);

    /// <param name="endWithSlash">Whether the address ends with a slash.</param>
    public static System.Uri Combine(this System.Uri uri, bool endWithSlash, params string[] segments)
    {
        string path = string.Join("/", segments.Select(s => s.Trim('/')).Prepend(uri.AbsoluteUri.TrimEnd('/')));
        return new System.Uri(endWithSlash ? path + "/" : path);
    }
}
