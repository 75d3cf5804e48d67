/*
 * Bitmap helpers over the image stand-in, used where the markup engine builds small pictures
 * itself (the hr rule, form-control glyphs) and where it keeps a copy of a loaded file image.
 */
namespace C1.Util
{
    using GrapeCity.Documents.Drawing;
    using GrapeCity.Documents.Imaging;

    /// <summary>
    /// Creates bitmaps, turns them into images and copies images.
    /// </summary>
    internal static class Drawing
    {
        /// <summary>
        /// Returns a new transparent bitmap of the given size in pixels.
        /// </summary>
        public static GcBitmap GetBitmap(int width, int height)
        {
            return new GcBitmap(width, height);
        }

        /// <summary>
        /// Returns an image holding the bitmap's pixels (PNG-encoded) and releases the bitmap.
        /// </summary>
        public static Image ToImage(GcBitmap bitmap)
        {
            Image image = bitmap.ToImage();
            bitmap.Dispose();
            return image;
        }

        /// <summary>
        /// Returns an independent copy of the image, decoded from its original bytes, so the copy
        /// stays usable after the original is disposed.
        /// </summary>
        public static Image CloneImage(Image image)
        {
            return Image.FromBytes(image.Data, 0);
        }
    }

    /// <summary>
    /// Creates graphics that draw on bitmaps.
    /// </summary>
    internal static class GraphicsRendering
    {
        /// <summary>
        /// Returns a graphics that draws on the given bitmap.
        /// </summary>
        public static GcGraphics CreateGraphics(GcBitmap bitmap)
        {
            return new GcGraphics(bitmap);
        }
    }
}
