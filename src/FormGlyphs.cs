/*
 * The static pictures of form controls, drawn pixel by pixel on bitmaps one unit per pixel: a
 * sunken check box, a radio button, and raised buttons holding a picture or a caption. Captions
 * are drawn in a built-in 5x7 pixel font (printable ASCII; other characters show as a box),
 * scaled by whole pixels, since the bitmap stand-in has no text drawing.
 */
using System;
using System.Drawing;
using C1.Util;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;

internal class FormGlyphs {
    /// <summary>
    /// Face colour of buttons.
    /// </summary>
    internal static readonly Color Face = Color.Gainsboro;

    /// <summary>
    /// A 13 by 13 white box with a sunken edge, and a tick when checked.
    /// </summary>
    public static GrapeCity.Documents.Drawing.Image CheckBox(bool isChecked) {
        GcBitmap bitmap = C1.Util.Drawing.GetBitmap(13, 13);
        using (GcGraphics g = GraphicsRendering.CreateGraphics(bitmap)) {
            g.FillRectangle(new RectangleF(0, 0, 13, 13), Color.White);
            FormGlyphs.Bevel(g, 13, 13, false);
            for (int i = 0; isChecked && i < 3; i++) {
                g.DrawLine(3, 5 + i, 5, 7 + i, Color.Black);
                g.DrawLine(5, 7 + i, 9, 3 + i, Color.Black);
            }
        }
        return C1.Util.Drawing.ToImage(bitmap);
    }

    /// <summary>
    /// A 24 by 24 button showing an empty picture frame, raised, or sunken when pressed; it
    /// stands for a picture that is not there.
    /// </summary>
    public static GrapeCity.Documents.Drawing.Image ImagePlaceholder(bool pressed, AlignKind align) {
        GcBitmap bitmap = C1.Util.Drawing.GetBitmap(24, 24);
        using (GcGraphics g = GraphicsRendering.CreateGraphics(bitmap)) {
            g.FillRectangle(new RectangleF(0, 0, 24, 24), FormGlyphs.Face);
            FormGlyphs.Bevel(g, 24, 24, !pressed);
            g.FillRectangle(new RectangleF(6, 6, 12, 12), Color.White);
            g.DrawLine(6, 6, 17, 6, Color.Gray);
            g.DrawLine(6, 6, 6, 17, Color.Gray);
            g.DrawLine(6, 17, 17, 17, Color.Gray);
            g.DrawLine(17, 6, 17, 17, Color.Gray);
            g.DrawLine(7, 16, 11, 11, Color.Gray);
            g.DrawLine(11, 11, 16, 16, Color.Gray);
        }
        return C1.Util.Drawing.ToImage(bitmap);
    }

    /// <summary>
    /// Draws the two-pixel edge of a w by h control: raised (light at the top left, dark at the
    /// bottom right) or sunken (the other way round).
    /// </summary>
    internal static void Bevel(GcGraphics g, int w, int h, bool raised) {
        Color outerTopLeft = raised ? Color.White : Color.Gray;
        Color innerTopLeft = raised ? FormGlyphs.Face : Color.DimGray;
        Color innerBottomRight = raised ? Color.Gray : FormGlyphs.Face;
        Color outerBottomRight = raised ? Color.DimGray : Color.White;
        g.DrawLine(0, 0, w - 1, 0, outerTopLeft);
        g.DrawLine(0, 0, 0, h - 1, outerTopLeft);
        g.DrawLine(1, 1, w - 2, 1, innerTopLeft);
        g.DrawLine(1, 1, 1, h - 2, innerTopLeft);
        g.DrawLine(1, h - 2, w - 2, h - 2, innerBottomRight);
        g.DrawLine(w - 2, 1, w - 2, h - 2, innerBottomRight);
        g.DrawLine(0, h - 1, w - 1, h - 1, outerBottomRight);
        g.DrawLine(w - 1, 0, w - 1, h - 1, outerBottomRight);
    }
}

internal class RadioGlyphs {
    /// <summary>
    /// A 12 by 12 white disc with a grey ring, and a black dot when checked.
    /// </summary>
    public static GrapeCity.Documents.Drawing.Image RadioButton(bool isChecked) {
        GcBitmap bitmap = C1.Util.Drawing.GetBitmap(12, 12);
        using (GcGraphics g = GraphicsRendering.CreateGraphics(bitmap)) {
            RadioGlyphs.FillDisc(g, 6f, 6f, 6f, Color.Gray);
            RadioGlyphs.FillDisc(g, 6f, 6f, 5f, Color.White);
            if (isChecked)
                RadioGlyphs.FillDisc(g, 6f, 6f, 3f, Color.Black);
        }
        return C1.Util.Drawing.ToImage(bitmap);
    }

    // one pixel row at a time, each as wide as the circle at the row's middle
    private static void FillDisc(GcGraphics g, float cx, float cy, float r, Color color) {
        for (int y = (int)(cy - r); y < cy + r; y++) {
            float dy = y + 0.5f - cy;
            float half = (float)Math.Sqrt(Math.Max(0f, r * r - dy * dy));
            if (half > 0f)
                g.FillRectangle(new RectangleF(cx - half, y, 2f * half, 1f), color);
        }
    }
}

internal class ButtonImages {
    /// <summary>
    /// A raised (or, when pressed, sunken) button holding the picture with a 4-pixel edge on each
    /// side; transparent pixels of the picture show the button face.
    /// </summary>
    public static GrapeCity.Documents.Drawing.Image FromImage(GrapeCity.Documents.Drawing.Image image, bool pressed, AlignKind align) {
        int w = image.Width + 8, h = image.Height + 8;
        byte[] rgba = image.ToRgba32();
        GcBitmap bitmap = C1.Util.Drawing.GetBitmap(w, h);
        using (GcGraphics g = GraphicsRendering.CreateGraphics(bitmap)) {
            g.FillRectangle(new RectangleF(0, 0, w, h), FormGlyphs.Face);
            FormGlyphs.Bevel(g, w, h, !pressed);
            Color face = FormGlyphs.Face;
            for (int i = 0; i < rgba.Length; i += 4) {
                int alpha = rgba[i + 3];
                if (alpha == 0)
                    continue;
                Color c = Color.FromArgb((rgba[i] * alpha + face.R * (255 - alpha)) / 255, (rgba[i + 1] * alpha + face.G * (255 - alpha)) / 255, (rgba[i + 2] * alpha + face.B * (255 - alpha)) / 255);
                int pixel = i / 4;
                g.FillRectangle(new RectangleF(4 + pixel % image.Width, 4 + pixel / image.Width, 1, 1), c);
            }
        }
        return C1.Util.Drawing.ToImage(bitmap);
    }

    /// <summary>
    /// A raised (or sunken) button of textSize plus 6 pixels left and right and 4 above and below,
    /// with the caption in the pixel font, at the largest whole scale (about a tenth of
    /// the font size) that fits textSize's width, placed left, centred or right as align says and
    /// centred vertically.
    /// </summary>
    public static GrapeCity.Documents.Drawing.Image Create(SizeF textSize, string text, C1.Util.Font font, bool pressed, AlignKind align) {
        int innerWidth = (int)Math.Ceiling(textSize.Width), innerHeight = (int)Math.Ceiling(textSize.Height);
        int w = innerWidth + 12, h = innerHeight + 8;
        int scale = Math.Max(1, Math.Min((int)Math.Round(font.Size / 10f), innerWidth / Math.Max(1, 6 * text.Length)));
        int textWidth = Math.Max(0, 6 * text.Length - 1) * scale;
        int x = align == AlignKind.Center ? (w - textWidth) / 2 : align == AlignKind.Right ? w - 6 - textWidth : 6;
        GcBitmap bitmap = C1.Util.Drawing.GetBitmap(w, h);
        using (GcGraphics g = GraphicsRendering.CreateGraphics(bitmap)) {
            g.FillRectangle(new RectangleF(0, 0, w, h), FormGlyphs.Face);
            FormGlyphs.Bevel(g, w, h, !pressed);
            ButtonImages.DrawText(g, text, x, (h - 7 * scale) / 2, scale, Color.Black);
        }
        return C1.Util.Drawing.ToImage(bitmap);
    }

    /// <summary>
    /// Draws text in the pixel font: each character is 5 columns by 7 rows of scale-sized dots
    /// with one column of space after it.
    /// </summary>
    internal static void DrawText(GcGraphics g, string text, int x, int y, int scale, Color color) {
        foreach (char ch in text) {
            string glyph = ch >= ' ' && ch <= '~' ? ButtonImages.Glyphs.Substring((ch - ' ') * 10, 10) : "7F4141417F";
            for (int col = 0; col < 5; col++) {
                int bits = Convert.ToInt32(glyph.Substring(col * 2, 2), 16);
                for (int row = 0; row < 7; row++) {
                    if ((bits >> row & 1) != 0)
                        g.FillRectangle(new RectangleF(x + col * scale, y + row * scale, scale, scale), color);
                }
            }
            x += 6 * scale;
        }
    }

    // printable ASCII from ' ' to '~': 5 column bytes per character in hex, bit 0 the top row
    private const string Glyphs =
        "000000000000005F00000007000700147F147F14242A7F2A12231308646236495522500005030000001C2241000041221C00" + // ' ' to ')'
        "082A1C2A0808083E080800503000000808080808006060000020100804023E5149453E00427F400042615149462141454B31" + // '*' to '3'
        "1814127F1027454545393C4A49493001710905033649494936064949291E0036360000005636000000081422411414141414" + // '4' to '='
        "41221408000201510906324979413E7E1111117E7F494949363E414141227F4141221C7F494949417F090901013E41415132" + // '>' to 'G'
        "7F0808087F00417F41002040413F017F081422417F404040407F0204027F7F0408107F3E4141413E7F090909063E4151215E" + // 'H' to 'Q'
        "7F09192946464949493101017F01013F4040403F1F2040201F7F2018207F63140814630304780403615149454300007F4141" + // 'R' to '['
        "020408102041417F000004020102044040404040000102040020545454787F484444383844444420384444487F3854545418" + // '\\' to 'e'
        "087E090102081454543C7F0804047800447D40002040443D00007F10284400417F40007C041804787C080404783844444438" + // 'f' to 'o'
        "7C14141408081414187C7C080404084854545420043F4440203C4040207C1C2040201C3C4030403C44281028440C5050503C" + // 'p' to 'y'
        "4464544C44000836410000007F000000413608000804081008"; // 'z' to '~'
}
