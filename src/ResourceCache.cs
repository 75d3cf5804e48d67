/*
 * Loads text and images by path from embedded resources, data URIs, HTTP and the local file
 * system, keeping downloads and file images in one static cache. CombinePath resolves a path
 * against a base path first, for the Relative loaders and IsAvailable. The cache is shared by
 * every caller until ClearCache and holds both strings and images under the same keys.
 */
#pragma warning disable 1591, 169
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Web;
using C1.Util;

// Resource cache
// A class that is useful helper method for working with URLs
internal class ResourceCache
{
    /// <summary>
    /// Keys are compared ignoring case with the invariant culture, so paths differing only in case
    /// share an entry.
    /// </summary>
    private static Hashtable cache = new Hashtable((IEqualityComparer)StringComparer.InvariantCultureIgnoreCase);

    public static string LoadText(string path, bool download) => ResourceCache.ReadText(path, download);

    public static string LoadTextRelative(string basePath, string path, bool download) => ResourceCache.ReadText(ResourceCache.CombinePath(basePath, path), download);

    public static GrapeCity.Documents.Drawing.Image LoadImage(string path, bool download) => ResourceCache.ReadImage(path, download);

    public static GrapeCity.Documents.Drawing.Image LoadImageRelative(string basePath, string path, bool download) => ResourceCache.ReadImage(ResourceCache.CombinePath(basePath, path), download);

    public static bool IsAvailable(string basePath, string path)
    {
        string key = ResourceCache.CombinePath(basePath, path);
        return !key.StartsWith("http://") || ResourceCache.cache[(object)key] != null;
    }

    public static void ClearCache() => ResourceCache.cache.Clear();

    public static string ReadText(string path, bool download)
    {
        // Only successful downloads are stored as text, so resource and file reads are read again
        // on each call.
        string str1 = ResourceCache.cache[(object)path] as string;
        if (str1 != null)
            return str1;
        if (path.StartsWith("res://"))
        {
            using (Stream stream = ResourceLoader.GetStream(path.Substring(6)))
            {
                using (StreamReader streamReader = new StreamReader(stream, Encoding.Default))
                    return streamReader.ReadToEnd();
            }
        }
        else
        {
            if (path.StartsWith("www."))
                path = "http://" + path;
            if (download && (path.StartsWith("http://") || path.StartsWith("https://")))
            {
                using (HttpClient client = new HttpClient())
                {
                    // The request blocks on Result; a non-success status returns an empty string,
                    // unlike the null returned when nothing is found.
                    HttpResponseMessage response = client.GetAsync(path).Result;

                    if (response.IsSuccessStatusCode)
                    {
                        using (Stream stream = response.Content.ReadAsStreamAsync().Result)
                        {
                            using (StreamReader streamReader = new StreamReader(stream, Encoding.Default))
                            {
                                str1 = streamReader.ReadToEnd();
                                ResourceCache.cache[(object)path] = (object)str1;
                                return str1;
                            }
                        }
                    }
                    else
                        return string.Empty;
                }
            }
            else if (System.IO.File.Exists(path))
            {
                using (StreamReader streamReader = new StreamReader(path, Encoding.Default))
                    return streamReader.ReadToEnd();
            }
            else
                return (string)null;
        }
    }

    private static GrapeCity.Documents.Drawing.Image ReadImage(string path, bool download)
    {
        GrapeCity.Documents.Drawing.Image image1 = ResourceCache.cache[(object)path] as GrapeCity.Documents.Drawing.Image;
        if (image1 != null)
            return image1;
        if (path.StartsWith("data:image/"))
        {
            // ";base64," must begin at index 12 to 16, so the media type after "data:image/" is 1
            // to 5 characters; "data:image/png;base64," has it at 14. Decoded data URIs are not
            // cached, and one that fails this check goes on to the later branches.
            int num = path.IndexOf(";base64,");
            if (num > 11 && num < 17)
            {
                using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(path.Substring(num + 8))))
                    return GrapeCity.Documents.Drawing.Image.FromBytes(memoryStream.ToArray(), 0);
            }
        }
        if (path.StartsWith("res://"))
            return ResourceLoader.GetImage(path.Substring(6));
        // Only "http:" and "https:" prefixes are checked here, without slashes; the entity-decoded
        // URL is requested but the cache key stays the original path.
        if (download && (path.StartsWith("http:") || path.StartsWith("https:")))
        {
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage response = client.GetAsync(ResourceCache.DecodeUrl(path)).Result;

                if (response.IsSuccessStatusCode)
                {
                    using (Stream stream = response.Content.ReadAsStreamAsync().Result)
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            // Any exception while copying or decoding the response gives null and
                            // nothing is cached.
                            try
                            {
                                stream.CopyTo((Stream)memoryStream);
                                GrapeCity.Documents.Drawing.Image image2 = GrapeCity.Documents.Drawing.Image.FromBytes(memoryStream.ToArray(), 0);
                                ResourceCache.cache[(object)path] = (object)image2;
                                return image2;
                            }
                            catch
                            {
                                return (GrapeCity.Documents.Drawing.Image)null;
                            }
                        }
                    }
                }
                else
                    return (GrapeCity.Documents.Drawing.Image)null;
            }
        }
        else if (System.IO.File.Exists(path))
        {
            // The image read from the file is cloned and disposed, and the clone is what gets
            // cached and returned.
            GrapeCity.Documents.Drawing.Image image2 = GrapeCity.Documents.Drawing.Image.FromFile(path);
            GrapeCity.Documents.Drawing.Image image3 = C1.Util.Drawing.CloneImage(image2);
            image2.Dispose();
            ResourceCache.cache[(object)path] = (object)image3;
            return image3;
        }
        else
            return null;
    }

    /// <summary>
    /// Turns backslashes into slashes and replaces five HTML entities; "&amp;amp;" goes first, so
    /// "&amp;amp;lt;" ends as "&lt;".
    /// </summary>
    private static string DecodeUrl(string url) => url.Replace('\\', '/').Replace("&amp;", "&").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&lt;", "<").Replace("&gt;", ">");

    private static string CombinePath(string basePath, string path)
    {
        if (basePath == null)
            basePath = string.Empty;
        if (basePath.StartsWith("www."))
            basePath = "http://" + basePath;
        if (path.StartsWith("www."))
            path = "http://" + path;
        if (!path.StartsWith("data:image/"))
        {
            if (path.StartsWith("res://"))
                return path;
            if (path.StartsWith("http://") || path.StartsWith("https://"))
                return path;
            if (basePath.StartsWith("http://") || basePath.StartsWith("https://"))
            {
                int num = path.StartsWith("/") ? basePath.IndexOf('/', 8) : basePath.LastIndexOf('/');
                if (num >= 8)
                    basePath = basePath.Substring(0, num);
                if (!path.StartsWith("/"))
                    path = "/" + path;
                return basePath + path;
            }
            if (path.StartsWith("file:///"))
            {
                path = path.Substring(8);
                path = HttpUtility.UrlDecode(path);
                if (path.Length > 2 && (int)path[1] == (int)':')
                    return path;
            }
            // Otherwise the path is joined to the base path's directory, separators turned into
            // the platform one, and URL-decoded.
            if (basePath.Length > 0)
                path = Path.Combine(Path.GetDirectoryName(basePath), path);
            path = path.Replace('/', Path.DirectorySeparatorChar);
            return HttpUtility.UrlDecode(path);
        }
        return path;
    }
}
