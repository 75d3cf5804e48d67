// Stand-in for the GrapeCity.Documents.Imaging namespace (an outside imaging library no registry serves):
// only the members the library calls. Encoding hands on to SixLabors.ImageSharp 2.1.13.
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;

namespace GrapeCity.Documents.Imaging
{
    /// <summary>
    /// An RGBA bitmap that can be drawn on and saved in several formats.
    /// </summary>
    public class GcBitmap : IDisposable
    {
        /// <summary>Creates a transparent bitmap of the given size in pixels.</summary>
        public GcBitmap(int width, int height) : this(new Image<Rgba32>(width, height))
        {
        }

        internal GcBitmap(Image<Rgba32> pixels)
        {
            Pixels = pixels;
        }

        internal Image<Rgba32> Pixels { get; }

        /// <summary>Saves the bitmap as PNG.</summary>
        public void SaveAsPng(Stream stream) => Pixels.SaveAsPng(stream);

        /// <summary>Saves the bitmap as JPEG; <paramref name="options"/> is ignored, <paramref name="quality"/> is 1-100.</summary>
        public void SaveAsJpeg(Stream stream, object options, int quality) => Pixels.SaveAsJpeg(stream, new JpegEncoder { Quality = quality });

        /// <summary>Saves the bitmap as BMP.</summary>
        public void SaveAsBmp(Stream stream) => Pixels.SaveAsBmp(stream);

        /// <summary>Saves the bitmap as GIF.</summary>
        public void SaveAsGif(Stream stream) => Pixels.SaveAsGif(stream);

        /// <summary>Saves the bitmap as TIFF.</summary>
        public void SaveAsTiff(Stream stream) => Pixels.SaveAsTiff(stream);

        /// <summary>Saves the bitmap as an icon holding one PNG image.</summary>
        public void SaveAsIco(Stream stream)
        {
            MemoryStream png = new MemoryStream();
            Pixels.SaveAsPng(png);
            BinaryWriter w = new BinaryWriter(stream);
            w.Write((short)0); // reserved
            w.Write((short)1); // type: icon
            w.Write((short)1); // image count
            w.Write((byte)(Pixels.Width >= 256 ? 0 : Pixels.Width)); // 0 means 256
            w.Write((byte)(Pixels.Height >= 256 ? 0 : Pixels.Height));
            w.Write((byte)0); // palette size
            w.Write((byte)0); // reserved
            w.Write((short)1); // color planes
            w.Write((short)32); // bits per pixel
            w.Write((int)png.Length);
            w.Write(22); // offset of the image data
            w.Write(png.GetBuffer(), 0, (int)png.Length);
            w.Flush();
        }

        /// <summary>Returns a new image holding the bitmap encoded as PNG.</summary>
        public Drawing.Image ToImage()
        {
            MemoryStream png = new MemoryStream();
            Pixels.SaveAsPng(png);
            return Drawing.Image.FromBytes(png.ToArray(), 0);
        }

        /// <summary>Releases the pixels.</summary>
        public void Dispose() => Pixels.Dispose();
    }
}
