/*
 * Reads images and streams that are embedded as manifest resources of an assembly. Images are
 * gathered once per assembly, from .resources entries and from embedded files with common image
 * extensions, and kept in a static cache keyed by assembly full name. Single-image lookups try an
 * exact key before a suffix match. Streams are found by suffix match without caching. Overloads
 * without an assembly use the entry assembly, and the single-item ones fall back to the calling
 * assembly.
 */
namespace C1.Util
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using GrapeCity.Documents.Drawing;

    /// <summary>
    /// This class provides convenience methods to retrieve resources included in an assembly.
    /// </summary>
    public class ResourceLoader
    {
        #region Fields

        /// <summary>
        /// Non-generic IDictionary view, so a missing assembly key reads as null instead of
        /// throwing. Each value is that assembly's name-to-image dictionary, which compares keys
        /// ignoring case.
        /// </summary>
        private static IDictionary cache = new Dictionary<string, IDictionary>(StringComparer.InvariantCultureIgnoreCase);
        #endregion

        #region Images

        /// <summary>
        /// Retrieves all images included in the calling assembly.
        /// </summary>
        /// <returns>An IDictionary containing the images in the calling assembly /
        /// resx file, keyed by the resource name.</returns>
        public static IDictionary GetImages()
        {
            // GetEntryAssembly can be null, for example when entered from unmanaged code, and
            // GetImages then returns null.
            return GetImages(Assembly.GetEntryAssembly());
        }

        /// <summary>
        /// Retrieves all images included in an assembly.
        /// </summary>
        /// <param name="a">The assembly from which to retrieve the resources.</param>
        /// <returns>An IDictionary containing the images in the given assembly / resx file,
        /// keyed by the resource name.</returns>
        public static IDictionary GetImages(Assembly a)
        {
            if (a == null)
                return null;

            // Any cached dictionary, even an empty one, means the assembly's resources are never
            // scanned again.
            IDictionary cachedImages = (IDictionary)cache[a.FullName];
            if (cachedImages == null)
            {
                cachedImages = new Dictionary<string, Image>(StringComparer.InvariantCultureIgnoreCase);
                foreach (string s in a.GetManifestResourceNames())
                {
                    // Check the .resx files first
                    if (s.EndsWith("resources"))
                    {
                        // The "resources" suffix test is case-sensitive. Only entries whose value
                        // is an Image are kept, under their resource key, and any read error
                        // silently skips the rest of that resource.
                        try
                        {
                            using (ResourceReader rr = new ResourceReader(a.GetManifestResourceStream(s)))
                            foreach (DictionaryEntry de in rr)
                                if (de.Value is Image)
                                    cachedImages[de.Key] = de.Value;
                        }
                        catch { }
                    }

                    // Then check embedded images
                    else
                    {
                        // Other resources qualify by extension, compared in lower case, and are
                        // keyed by their full manifest name. A later entry whose key matches an
                        // earlier one ignoring case replaces it.
                        string looper = s.ToLower();
                        if (looper.EndsWith(".bmp") || looper.EndsWith(".png") || looper.EndsWith(".gif") ||
                            looper.EndsWith(".jpg") || looper.EndsWith(".jpeg") || looper.EndsWith(".emf") ||
                            looper.EndsWith(".wmf"))
                        {
                            cachedImages[s] = Image.FromStream(a.GetManifestResourceStream(s), false, 0);
                        }
                    }
                }

                // Cache the images
                cache[a.FullName] = cachedImages;
            }
            return cachedImages;
        }

        /// <summary>
        /// Retrieves a named image in the calling assembly.
        /// </summary>
        /// <param name="name">The relative name of the image to retrieve. This matches on
        /// the resource name without the first part of the namespace.</param>
        /// <returns>An Image object.</returns>
        public static Image GetImage(string name)
        {
            // GetCallingAssembly here names the assembly that called this method, so the search
            // falls back to the caller when the entry assembly has no match or is null.
            Image ret = GetImage(Assembly.GetEntryAssembly(), name);
            if (null == ret)
                ret = GetImage(Assembly.GetCallingAssembly(), name);
            return ret;
        }

        /// <summary>
        /// Retrieves a named image in a given assembly.
        /// </summary>
        /// <param name="a">The assembly from which to retrieve the image.</param>
        /// <param name="name">Resource name of the image to retrieve. This matches on
        /// the resource name without the first part of the namespace.</param>
        /// <returns>An Image object.</returns>
        public static Image GetImage(Assembly a, string name)
        {
            IDictionary images = GetImages(a);
            if (images == null)
            {
                return null;
            }

            // The dictionary ignores case, so this exact lookup also matches names that differ
            // only in case.
            var img = images[name] as Image;
            if (img != null)
                return img;

            // Suffix fallback: the first key, in dictionary order, that ends with the lowercased
            // name wins. Example: "open.png" matches "App.Icons.Open.png".
            name = name.ToLower();
            foreach (string k in images.Keys)
            {
                if (k.ToLower().EndsWith(name))
                {
                    return images[k] as Image;
                }
            }
            return null;
        }
        #endregion

        #region Streams

        /// <summary>
        /// Provides access to an embedded resource stored in the calling assembly.
        /// </summary>
        /// <param name="name">Resource name of the stream to retrieve. This matches on the
        /// resource name without the first part of the namespace.</param>
        /// <returns>A Stream object.</returns>
        public static Stream GetStream(string name)
        {
            // ?? falls back to the calling assembly only when the entry assembly gives no match or
            // is null.
            return GetStream(Assembly.GetEntryAssembly(), name) ?? GetStream(Assembly.GetCallingAssembly(), name);
        }

        /// <summary>
        /// Provides access to an embedded resource stored in a given assembly.
        /// </summary>
        /// <param name="a">The assembly from which to retrieve the stream.</param>
        /// <param name="name">Resource name of the stream to retrieve. This matches on the
        /// resource name without the first part of the namespace.</param>
        /// <returns>A Stream object.</returns>
        public static Stream GetStream(Assembly a, string name)
        {
            if (a != null)
            {
                // Each call rescans the manifest names and opens the first one ending with the
                // lowercased name; the caller owns the returned stream and must dispose it.
                name = name.ToLower();
                foreach (string s in a.GetManifestResourceNames())
                {
                    if (s.ToLower().EndsWith(name))
                    {
                        return a.GetManifestResourceStream(s);
                    }
                }
            }
            return null;
        }
        #endregion

        #region Misc

        /// <summary>
        /// Converts a string containing a base-64 encoded image into an <see cref="Image"/>.
        /// </summary>
        /// <param name="data">String containing the base64 encoded image.</param>
        public static Image DecodeImage(string data)
        {
            // Invalid base-64 throws FormatException from Convert; the memory stream is disposed
            // as soon as FromStream returns.
            byte[] imgData = Convert.FromBase64String(data);
            using (MemoryStream ms = new MemoryStream(imgData))
            {
                return Image.FromStream(ms, false, 0);
            }
        }
        #endregion
    }
}
