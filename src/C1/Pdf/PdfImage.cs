using System;
using GrapeCity.Documents.Drawing;

namespace C1.Pdf
{
    /// <summary>
    /// An image written as an image XObject: JPEG data passes through (/DCTDecode), any other image is
    /// written as compressed RGB with its alpha channel as a soft mask.
    /// </summary>
    public class PdfImage : PdfObject, IDisposable
    {
        internal Image Image;
        private byte[] _data, _alpha;
        private string _colorSpace = "/DeviceRGB";
        private readonly int _width, _height;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfImage"/> class.
        /// </summary>
        /// <param name="image">The image to write.</param>
        public PdfImage(Image image)
            : base(0, 0)
        {
            Image = image;
            _width = image.Width;
            _height = image.Height;
            if (image.Encoding == ImageEncoding.Jpeg)
            {
                _data = image.Data;
                int n = JpegComponents(_data);
                _colorSpace = n == 1 ? "/DeviceGray" : n == 4 ? "/DeviceCMYK" : "/DeviceRGB";
                return;
            }
            byte[] rgba = image.ToRgba32();
            int count = rgba.Length / 4;
            _data = new byte[count * 3];
            byte[] alpha = new byte[count];
            bool translucent = false;
            for (int i = 0; i < count; i++)
            {
                _data[3 * i] = rgba[4 * i];
                _data[3 * i + 1] = rgba[4 * i + 1];
                _data[3 * i + 2] = rgba[4 * i + 2];
                alpha[i] = rgba[4 * i + 3];
                translucent |= alpha[i] != 255;
            }
            _alpha = translucent ? alpha : null;
        }

        // The number of colour components in the first SOF marker segment of JPEG data.
        private static int JpegComponents(byte[] d)
        {
            for (int i = 2; i + 9 < d.Length && d[i] == 0xFF; i += 2 + (d[i + 2] << 8 | d[i + 3]))
            {
                byte m = d[i + 1];
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                {
                    return d[i + 9];
                }
            }
            return 3;
        }

        // Writes the image (and its soft mask) and sets ObjID to its object number.
        internal void WriteObject(C1PdfDocumentBase doc)
        {
            string dict = string.Format("/Type /XObject /Subtype /Image /Width {0} /Height {1} /BitsPerComponent 8 ", _width, _height);
            int mask = _alpha == null ? 0 : doc.WriteStreamObject(dict + "/ColorSpace /DeviceGray", _alpha, true);
            bool jpeg = Image.Encoding == ImageEncoding.Jpeg;
            ObjID = doc.WriteStreamObject(dict + "/ColorSpace " + _colorSpace + (jpeg ? " /Filter /DCTDecode" : "")
                + (mask > 0 ? " /SMask " + doc.FmtReference(mask) : ""), _data, !jpeg);
        }

        /// <summary>
        /// Releases the image data.
        /// </summary>
        public void Dispose()
        {
            _data = _alpha = null;
        }
    }
}
