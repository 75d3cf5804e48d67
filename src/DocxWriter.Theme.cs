/*
 * Writes a DrawingML theme part through an XmlWriter: a colour scheme filled from the document's
 * theme colours, then a font scheme and a format scheme built from string tables inside
 * WriteTheme. WriteTheme emits everything from the XML declaration to WriteEndDocument, so it must
 * get a writer that has written nothing yet. Only the twelve scheme colours come from the
 * document; fonts, fills, lines, effects and background fills are fixed. Each gradient table is
 * handed to WriteLinearGradientFill, which calls WriteGradientFill with an empty path and so
 * always produces a linear gradient.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using C1.Word;

internal partial class DocxWriter
{
    private void WriteTheme(XmlWriter xw)
    {
        // WriteStartDocument(false) writes the declaration with standalone="no" and must be the
        // writer's first call; the raw newline only puts the root on its own line.
        xw.WriteStartDocument(false);
        xw.WriteRaw(Environment.NewLine);
        // The root uses the DrawingML main namespace with prefix a, so later elements written with
        // the same URI and no prefix pick up that in-scope a prefix.
        xw.WriteStartElement("a", "theme", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("xmlns", "a", null, "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("name", "Office Theme");
        xw.WriteStartElement("themeElements", "http://schemas.openxmlformats.org/drawingml/2006/main");

        // The returned array must hold at least twelve colours, since indexes 0 to 11 are read and
        // a shorter array throws IndexOutOfRangeException. The mapping is not in array order: 1
        // goes to dk1, 0 to lt1, 3 to dk2, 2 to lt2, 4 to 9 to accent1 to accent6, 10 to hlink and
        // 11 to folHlink.
        Color[] colors = document.GetThemeColors("Office");
        xw.WriteStartElement("clrScheme", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("name", "Office");
        // Children follow the schema sequence dk1, lt1, dk2, lt2, accents, hlink, folHlink, so
        // these blocks must not be reordered. dk1 and lt1 are sysClr entries with the resolved hex
        // in lastClr; the rest are plain srgbClr values.
        xw.WriteStartElement("dk1", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteStartElement("sysClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("val", "windowText");
        xw.WriteAttributeString("lastClr", C1WordDocument.ColorToHtmlHEX(colors[1]));
        xw.WriteEndElement(); // sysClr
        xw.WriteEndElement(); // dk1
        xw.WriteStartElement("lt1", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteStartElement("sysClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("val", "window");
        xw.WriteAttributeString("lastClr", C1WordDocument.ColorToHtmlHEX(colors[0]));
        xw.WriteEndElement(); // sysClr
        xw.WriteEndElement(); // lt1
        xw.WriteStartElement("dk2", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteStartElement("srgbClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("val", C1WordDocument.ColorToHtmlHEX(colors[3]));
        xw.WriteEndElement(); // srgbClr
        xw.WriteEndElement(); // dk2
        xw.WriteStartElement("lt2", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteStartElement("srgbClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("val", C1WordDocument.ColorToHtmlHEX(colors[2]));
        xw.WriteEndElement(); // srgbClr
        xw.WriteEndElement(); // lt2

        // index runs 1 to 6 and reads colors[index + 3], so index 3 writes accent3 from colors[6]
        // and index 6 writes accent6 from colors[9].
        for (int index = 1; index <= 6; ++index)
        {
            xw.WriteStartElement("accent" + index.ToString(), "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteStartElement("srgbClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("val", C1WordDocument.ColorToHtmlHEX(colors[index + 3]));
            xw.WriteEndElement(); // srgbClr
            xw.WriteEndElement(); // accent
        }

        xw.WriteStartElement("hlink", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteStartElement("srgbClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("val", C1WordDocument.ColorToHtmlHEX(colors[10]));
        xw.WriteEndElement(); // srgbClr
        xw.WriteEndElement(); // hlink
        xw.WriteStartElement("folHlink", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteStartElement("srgbClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("val", C1WordDocument.ColorToHtmlHEX(colors[11]));
        xw.WriteEndElement(); // srgbClr
        xw.WriteEndElement(); // folHlink

        xw.WriteEndElement(); // clrScheme

        // see http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.latinfont.aspx
        var fonts = new string[,]
        {
            { "Grek", String.Empty, String.Empty },
            { "Cyrl", String.Empty, String.Empty },
            { "Jpan", "ＭＳ Ｐゴシック", String.Empty },
            { "Hang", "맑은 고딕", String.Empty },
            { "Hans", "宋体", String.Empty },
            { "Hant", "微軟正黑體", "新細明體" },
            { "Arab", "Times New Roman", "Arial" },
            { "Hebr", "Times New Roman", "Arial" },
            { "Thai", "Angsana New", "Cordia New" },
            { "Ethi", "Nyala", String.Empty },
            { "Beng", "Vrinda", String.Empty },
            { "Gujr", "Shruti", String.Empty },
            { "Khmr", "MoolBoran", "DaunPenh" },
            { "Knda", "Tunga", String.Empty },
            { "Guru", "Raavi", String.Empty },
            { "Cans", "Euphemia", String.Empty },
            { "Cher", "Plantagenet Cherokee", String.Empty },
            { "Yiii", "Microsoft Yi Baiti", String.Empty },
            { "Tibt", "Microsoft Himalaya", String.Empty },
            { "Thaa", "MV Boli", String.Empty },
            { "Deva", "Mangal", String.Empty },
            { "Telu", "Gautami", String.Empty },
            { "Taml", "Latha", String.Empty },
            { "Syrc", "Estrangelo Edessa", String.Empty },
            { "Orya", "Kalinga", String.Empty },
            { "Mlym", "Kartika", String.Empty },
            { "Laoo", "DokChampa", String.Empty },
            { "Sinh", "Iskoola Pota", String.Empty },
            { "Mong", "Mongolian Baiti", String.Empty },
            { "Viet", "Times New Roman", "Arial" }
        };

        // font scheme
        xw.WriteStartElement("fontScheme", "http://schemas.openxmlformats.org/drawingml/2006/main");
        // Each fonts row is a script tag, the majorFont typeface and an optional minorFont
        // typeface; majorFont and minorFont are both written from this one table in row order, and
        // an empty second column writes typeface="" for that script.
        xw.WriteAttributeString("name", "Office");
        // Each font group writes latin, ea and cs first, then the per-script font list; ea and cs
        // carry empty typefaces.
        xw.WriteStartElement("majorFont", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteStartElement("latin", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("typeface", "Cambria");
        xw.WriteEndElement();
        xw.WriteStartElement("ea", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("typeface", String.Empty);
        xw.WriteEndElement();
        xw.WriteStartElement("cs", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("typeface", String.Empty);
        xw.WriteEndElement();

        for (var i = 0; i < fonts.GetLength(0); ++i)
        {
            xw.WriteStartElement("font", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("script", fonts[i, 0]);
            xw.WriteAttributeString("typeface", fonts[i, 1]);
            xw.WriteEndElement();
        }

        xw.WriteEndElement(); // majorFont

        xw.WriteStartElement("minorFont", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteStartElement("latin", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("typeface", "Calibri");
        xw.WriteEndElement();
        xw.WriteStartElement("ea", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("typeface", String.Empty);
        xw.WriteEndElement();
        xw.WriteStartElement("cs", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("typeface", String.Empty);
        xw.WriteEndElement();

        for (var i = 0; i < fonts.GetLength(0); ++i)
        {
            xw.WriteStartElement("font", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("script", fonts[i, 0]);
            // Minor fonts prefer column 2 and fall back to column 1: the Hant row writes its
            // third-column face here and its second-column face in majorFont, while the Grek row
            // writes an empty face in both.
            var fontFace = fonts[i, 2];
            if (fontFace != String.Empty)
            {
                xw.WriteAttributeString("typeface", fontFace);
            }
            else
            {
                xw.WriteAttributeString("typeface", fonts[i, 1]);
            }
            xw.WriteEndElement();
        }

        xw.WriteEndElement(); // minorFont

        xw.WriteEndElement(); // fontScheme

        // see http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.formatscheme.aspx
        // more reference: http://en.wikipedia.org/wiki/DrawingML

        xw.WriteStartElement("fmtScheme", "http://schemas.openxmlformats.org/drawingml/2006/main");
        // The format scheme holds fill styles, line styles, effect styles and background fills in
        // that order. Colours are schemeClr phClr, the placeholder that takes the colour supplied
        // by whatever refers to the style, so only the shadow below has a fixed colour.
        xw.WriteAttributeString("name", "Office");

        // 3 fill styles
        xw.WriteStartElement("fillStyleLst", "http://schemas.openxmlformats.org/drawingml/2006/main");

        // solid fill
        xw.WriteStartElement("solidFill", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteStartElement("schemeClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("val", "phClr");
        xw.WriteEndElement(); // schemeClr
        xw.WriteEndElement(); // solidFill

        // Each row is a gradient stop: column 0 is the position in thousandths of a percent
        // (100000 is the end), columns 1 to 3 are tint, shade and satMod, and an empty string
        // omits that modifier.
        var gradFill = new[,]
        {
            { "0", "50000", "98000", "300000" },
            { "25000", "37000", "98000", "300000" },
            { "100000", "5000", String.Empty, "350000" }
        };

        // The last row, for example, becomes a stop at 100000 with tint 5000 and satMod 350000 and
        // no shade element. This gradient is written with scaled set, gradFill1 below without.
        WriteLinearGradientFill(xw, gradFill, true);

        var gradFill1 = new[,]
        {
            { "0", String.Empty, "75000", "160000" },
            { "62000", String.Empty, String.Empty, "125000" },
            { "100000", "80000", String.Empty, "140000" }
        };

        // Its first stop carries only shade 75000 and satMod 160000, because its tint column is
        // empty.
        WriteLinearGradientFill(xw, gradFill1, false);

        xw.WriteEndElement(); // fillStyleLst

        // there are 3 border columns
        var borders = new[,] { { "6350", "solid" }, { "25400", "solid" }, { "34925", "solid" } };

        // Each borders row is a width in EMUs and a preset dash name; at 12700 EMU per point,
        // 6350, 25400 and 34925 are 0.5, 2 and 2.75 points.
        xw.WriteStartElement("lnStyleLst", "http://schemas.openxmlformats.org/drawingml/2006/main");

        // The bound is gradFill1's row count, 3, matching borders; the two tables must keep equal
        // row counts or borders[i, 0] goes out of range.
        for (var i = 0; i < gradFill1.GetLength(0); ++i)
        {
            // Every line style is a round-capped, single, centred stroke in the placeholder
            // colour; only width and dash vary by row.
            xw.WriteStartElement("ln", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("w", borders[i, 0]);
            xw.WriteAttributeString("cap", "rnd");
            xw.WriteAttributeString("cmpd", "sng");
            xw.WriteAttributeString("algn", "ctr");
            xw.WriteStartElement("solidFill", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteStartElement("schemeClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("val", "phClr");
            xw.WriteEndElement(); // schemeClr
            xw.WriteEndElement(); // solidFill
            xw.WriteStartElement("prstDash", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("val", borders[i, 1]);
            xw.WriteEndElement(); // prstDash
            xw.WriteEndElement(); // ln
        }

        xw.WriteEndElement(); // lnStyleLst

        // 3 effect structures
        var effectStyles = new[,]
        {
            { "63500", String.Empty, String.Empty, "25400", "5400000", String.Empty, "43137", String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty },
            { "50800", String.Empty, String.Empty, "38100", "5400000", String.Empty, "45882", "0", "16500000", "12700", "powder", String.Empty, "50800" },
            { "12700", "25000", "28000", "38100", "5400000", "-100000", String.Empty, "0", "0", String.Empty, String.Empty, "139700", "38100" }
        };

        // effectStyles columns are blurRad, stA, endPos, dist, dir, sy, shadow alpha, camera rev,
        // light rig rev, contourW, prstMaterial, bevel w and bevel h; an empty cell omits that
        // attribute or element. Row 0 yields only a shadow, row 1 a shadow plus 3D scene and
        // shape, row 2 a reflection plus 3D scene and shape.
        xw.WriteStartElement("effectStyleLst", "http://schemas.openxmlformats.org/drawingml/2006/main");

        for (var i = 0; i < effectStyles.GetLength(0); ++i)
        {
            // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.effectstyle.aspx
            xw.WriteStartElement("effectStyle", "http://schemas.openxmlformats.org/drawingml/2006/main");
            // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.effectlist%28v=office.14%29.aspx
            xw.WriteStartElement("effectLst", "http://schemas.openxmlformats.org/drawingml/2006/main");

            var blurRad = effectStyles[i, 0];
            var stA = effectStyles[i, 1];
            var endPos = effectStyles[i, 2];
            var dist = effectStyles[i, 3];
            var dir = effectStyles[i, 4];
            var sy = effectStyles[i, 5];

            // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.reflection.aspx
            xw.WriteStartElement(stA != String.Empty ? "reflection" : "outerShdw",
                "http://schemas.openxmlformats.org/drawingml/2006/main");
            // Only a row with a start alpha writes reflection; any other writes outerShdw, so row
            // 2 (stA 25000) is a reflection and rows 0 and 1 are outer shadows. All attributes
            // precede the optional srgbClr child, as XmlWriter requires.
            if (blurRad != String.Empty)
            {
                xw.WriteAttributeString("blurRad", blurRad);
            }
            if (stA != String.Empty)
            {
                xw.WriteAttributeString("stA", stA);
            }
            if (endPos != String.Empty)
            {
                xw.WriteAttributeString("endPos", endPos);
            }
            if (dist != String.Empty)
            {
                xw.WriteAttributeString("dist", dist);
            }
            if (dir != String.Empty)
            {
                xw.WriteAttributeString("dir", dir);
            }
            if (sy != String.Empty)
            {
                xw.WriteAttributeString("sy", sy);
            }
            // A non-empty alpha adds a black srgbClr child carrying it, 43137 for row 0; row 2 has
            // no alpha, so its reflection gets no colour child.
            var alpha = effectStyles[i, 6];
            if (alpha != String.Empty)
            {
                xw.WriteStartElement("srgbClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
                xw.WriteAttributeString("val", "000000");
                xw.WriteStartElement("alpha", "http://schemas.openxmlformats.org/drawingml/2006/main");
                xw.WriteAttributeString("val", alpha);
                xw.WriteEndElement(); // alpha
                xw.WriteEndElement(); // srgbClr
            }
            // effectLst closes here because scene3d and sp3d are its siblings inside effectStyle,
            // not its children.
            xw.WriteEndElement(); // outerShdw or reflection
            xw.WriteEndElement(); // effectLst

            // Columns 7 to 12 drive the optional 3D part; a row with both rev columns empty, like
            // row 0, ends after its effect list.
            var rev = effectStyles[i, 7];
            var rev2 = effectStyles[i, 8];
            var contourW = effectStyles[i, 9];
            var contourMaterial = effectStyles[i, 10];
            var w = effectStyles[i, 11];
            var h = effectStyles[i, 12];
            // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.scene3dtype.aspx
            if (rev != String.Empty || rev2 != String.Empty)
            {
                // Whenever either rev column is set, scene3d and sp3d are both written, and sp3d
                // always holds a bevelT and a placeholder contour colour.
                xw.WriteStartElement("scene3d", "http://schemas.openxmlformats.org/drawingml/2006/main");
                // more complicated shadows may have camera element
                if (rev != String.Empty)
                {
                    // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.camera.aspx
                    xw.WriteStartElement("camera", "http://schemas.openxmlformats.org/drawingml/2006/main");
                    // Camera preset, field of view, lat and lon are fixed; only the rotation's rev
                    // comes from the table, "0" for rows 1 and 2.
                    xw.WriteAttributeString("prst", "orthographicFront");
                    xw.WriteAttributeString("fov", "0");
                    // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.sphericalcoordinatesmode.aspx
                    xw.WriteStartElement("rot", "http://schemas.openxmlformats.org/drawingml/2006/main");
                    xw.WriteAttributeString("lat", "0");
                    xw.WriteAttributeString("lon", "0");
                    xw.WriteAttributeString("rev", rev);
                    xw.WriteEndElement(); // rot
                    xw.WriteEndElement(); // camera
                }
                // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.lightrig.aspx
                if (rev2 != String.Empty)
                {
                    xw.WriteStartElement("lightRig", "http://schemas.openxmlformats.org/drawingml/2006/main");
                    // rev2 "0" selects the threePt rig and any other value contrasting: row 1
                    // (16500000) gets contrasting, row 2 gets threePt.
                    xw.WriteAttributeString("rig", rev2 != "0" ? "contrasting" : "threePt");
                    xw.WriteAttributeString("dir", "t");
                    // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.sphericalcoordinatesmode.aspx
                    xw.WriteStartElement("rot", "http://schemas.openxmlformats.org/drawingml/2006/main");
                    xw.WriteAttributeString("lat", "0");
                    xw.WriteAttributeString("lon", "0");
                    xw.WriteAttributeString("rev", rev2);
                    xw.WriteEndElement(); // rot
                    xw.WriteEndElement(); // lightRig
                }
                xw.WriteEndElement(); // scene3d

                xw.WriteStartElement("sp3d", "http://schemas.openxmlformats.org/drawingml/2006/main");
                // Row 1 sets contourW 12700 and material powder; row 2 omits both.
                if (contourW != String.Empty)
                {
                    xw.WriteAttributeString("contourW", contourW);
                }
                if (contourMaterial != String.Empty)
                {
                    xw.WriteAttributeString("prstMaterial", contourMaterial);
                }
                // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.bevel.aspx
                xw.WriteStartElement("bevelT", "http://schemas.openxmlformats.org/drawingml/2006/main");
                // bevelT is written even without attributes; row 1 gets only h 50800, row 2 gets w
                // 139700 and h 38100.
                if (w != String.Empty)
                {
                    xw.WriteAttributeString("w", w);
                }
                if (h != String.Empty)
                {
                    xw.WriteAttributeString("h", h);
                }
                xw.WriteEndElement(); // bevelT
                // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.contourcolor.aspx
                xw.WriteStartElement("contourClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
                xw.WriteStartElement("schemeClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
                xw.WriteAttributeString("val", "phClr");
                xw.WriteEndElement(); // schemeClr
                xw.WriteEndElement(); // contourClr
                xw.WriteEndElement(); // sp3d
            }
            xw.WriteEndElement(); // effectStyle
        }

        xw.WriteEndElement(); // effectStyleLst

        // 3 background fills
        xw.WriteStartElement("bgFillStyleLst", "http://schemas.openxmlformats.org/drawingml/2006/main");

        // The background list mirrors the fill list: a solid placeholder fill followed by two
        // gradients, both written with scaled set.
        xw.WriteStartElement("solidFill", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteStartElement("schemeClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("val", "phClr");
        xw.WriteEndElement(); // schemeClr
        xw.WriteEndElement(); // solidFill

        // Same layout as gradFill, with stops at 0, 20000 and 100000.
        var bgGradFill = new[,]
        {
            { "0", String.Empty, "75000", "250000" },
            { "20000", String.Empty, "85000", "175000" },
            { "100000", "5000", String.Empty, "350000" }
        };

        WriteLinearGradientFill(xw, bgGradFill, true);

        var bgGradFill1 = new[,]
        {
            { "0", String.Empty, "50000", "145000" },
            { "30000", String.Empty, "65000", "155000" },
            { "100000", "60000", String.Empty, "170000" }
        };

        WriteLinearGradientFill(xw, bgGradFill1, true);

        xw.WriteEndElement(); // bgFillStyleLst

        xw.WriteEndElement(); // fmtScheme

        xw.WriteEndElement(); // themeElements

        // objectDefaults and extraClrSchemeLst follow themeElements as empty elements.
        xw.WriteStartElement("objectDefaults", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteEndElement();//  objectDefaults

        xw.WriteStartElement("extraClrSchemeLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteEndElement(); // extraClrSchemeLst

        xw.WriteEndElement(); // theme
        xw.WriteEndDocument();

    }

    /// <summary>
    /// Passing an empty path makes WriteGradientFill take its lin branch.
    /// </summary>
    private void WriteLinearGradientFill(XmlWriter xw, string[,] gradFill, bool scaled)
    {
        WriteGradientFill(xw, gradFill, scaled, String.Empty);
    }

    /// <summary>
    /// Builds one gradFill from a stop table of position, tint, shade and satMod strings; each cell
    /// must be non-null because its Length is read, and an empty one omits that modifier. A
    /// non-empty path writes a path gradient with fillToRect 100000 on all four sides; an empty one
    /// writes lin at 16200000, which in sixty-thousandths of a degree is 270 degrees, with scaled
    /// as "1" or "0".
    /// </summary>
    private void WriteGradientFill(XmlWriter xw, string[,] gradFill, bool scaled, string path)
    {
        // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.gradientfill.aspx
        xw.WriteStartElement("gradFill", "http://schemas.openxmlformats.org/drawingml/2006/main");
        xw.WriteAttributeString("rotWithShape", "1");
        // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.gradientstoplist.aspx
        xw.WriteStartElement("gsLst", "http://schemas.openxmlformats.org/drawingml/2006/main");
        for (int i = 0; i < gradFill.GetLength(0); ++i)
        {
            // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.gradientstop.aspx
            xw.WriteStartElement("gs", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("pos", gradFill[i, 0]);
            // Each stop's colour is phClr, adjusted by children written in the order tint, shade,
            // satMod.
            xw.WriteStartElement("schemeClr", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("val", "phClr");
            if (gradFill[i, 1].Length > 0)
            {
                xw.WriteStartElement("tint", "http://schemas.openxmlformats.org/drawingml/2006/main");
                xw.WriteAttributeString("val", gradFill[i, 1]);
                xw.WriteEndElement(); // tint
            }
            if (gradFill[i, 2].Length > 0)
            {
                xw.WriteStartElement("shade", "http://schemas.openxmlformats.org/drawingml/2006/main");
                xw.WriteAttributeString("val", gradFill[i, 2]);
                xw.WriteEndElement(); // shade
            }
            if (gradFill[i, 3].Length > 0)
            {
                xw.WriteStartElement("satMod", "http://schemas.openxmlformats.org/drawingml/2006/main");
                xw.WriteAttributeString("val", gradFill[i, 3]);
                xw.WriteEndElement(); // satMod
            }
            xw.WriteEndElement(); // schemeClr
            xw.WriteEndElement(); // gs
        }
        xw.WriteEndElement(); // gsLst
        // Only reached with a non-empty path; WriteLinearGradientFill always passes String.Empty,
        // so its fills take the else branch.
        if (path.Length > 0)
        {
            // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.pathshadeproperties.aspx
            xw.WriteStartElement("path", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("path", path);
            // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.relativerectangle.aspx
            xw.WriteStartElement("fillToRect", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("l", "100000");
            xw.WriteAttributeString("t", "100000");
            xw.WriteAttributeString("r", "100000");
            xw.WriteAttributeString("b", "100000");
            xw.WriteEndElement(); // fillToRect
            xw.WriteEndElement(); // path
        }
        else
        {
            // http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.lineargradientfill.aspx
            xw.WriteStartElement("lin", "http://schemas.openxmlformats.org/drawingml/2006/main");
            xw.WriteAttributeString("ang", "16200000");
            xw.WriteAttributeString("scaled", scaled ? "1" : "0");
            xw.WriteEndElement(); // lin
        }
        xw.WriteEndElement(); // gradFill
    }

}
