/*
 * Tests drawing onto a C1WordDocument's page canvas through Graphics-style calls: lines,
 * rectangles, ellipses, arcs, pies, polygons, Bézier curves, plain, RTF and HTML text, images and
 * SVG. The results are checked three ways: as shape property records in saved RTF, as DrawingML
 * geometry in saved DOCX, and as RtfShape objects in the document model. Shapes and Box turn saved
 * RTF into per-shape dictionaries and twip boxes. TextBoxes and Runs pick text boxes and their
 * runs out of the canvas. Drawing builds one shared sample that both the RTF and the DOCX tests
 * read back by position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using C1.Util;
using C1.Word.Canvas;
using C1.Word.Objects;
using Xunit;
using Font = C1.Util.Font;

namespace C1.Word.Tests
{
    public class WordDrawingTests
    {
        // The shapes of the saved RTF, each as its property names and values (lengths in twips).
        private static List<Dictionary<string, string>> Shapes(C1WordDocument doc)
        {
            // The first piece of the split is everything before the first shape, so it is skipped.
            // Within each shape, every {\sn name}{\sv value} pair becomes an entry, and a value
            // stops at the next brace. When a name repeats, its first value wins.
            return WordTests.SaveAs(doc, ".rtf").Split(@"{\shp{").Skip(1).Select(s => Regex.Matches(s, @"\{\\sn (\w+)\}\{\\sv ?([^{}]*)")
                .GroupBy(m => m.Groups[1].Value).ToDictionary(g => g.Key, g => g.First().Groups[2].Value)).ToList();
        }

        private static int[] Box(Dictionary<string, string> shape)
        {
            // The four values are edges, not a size. The line from (100,100) to (200,150) gives
            // 2000, 2000, 4000, 3000, at 20 twips per drawing unit.
            return new[] { "relLeft", "relTop", "relRight", "relBottom" }.Select(k => int.Parse(shape[k])).ToArray();
        }

        private static string Rgb(Color c)
        {
            // RTF stores a colour as one integer with red in the low byte. Red gives 255, yellow
            // gives 255 + 255·256 = 65535, and blue gives 255 << 16 = 16711680.
            return ((c.B << 16) + (c.G << 8) + c.R).ToString();
        }

        // A line, a rectangle, a filled and outlined ellipse, a rounded rectangle, an arc, a pie, a polygon and a Bezier curve.
        private static C1WordDocument Drawing()
        {
            // The tests index the saved shapes by position, where index 0 is the canvas
            // background, so the order of these calls must not change.
            var doc = new C1WordDocument();
            var pen = new Pen(Color.Red, 2);
            doc.DrawLine(pen, 100, 100, 200, 150);
            doc.DrawRectangle(pen, new RectangleF(100, 200, 80, 40));
            doc.FillEllipse(Color.Yellow, new RectangleF(200, 200, 80, 40));
            // This outline uses the same rectangle as the fill above it. The two calls end up as
            // one shape: nine calls give eight shapes after the background, and shape 3 carries
            // both the yellow fill and the blue line.
            doc.DrawEllipse(new Pen(Color.Blue, 1), new RectangleF(200, 200, 80, 40));
            doc.DrawRectangle(pen, new RectangleF(300, 200, 80, 40), new SizeF(20, 20));
            // A 90° arc from 0° in an 80-unit circle centred at (140,340) runs from (180,340) down
            // to (140,380). That is why its DOCX box is 140 340 40 40, and the pie below gives 240
            // 340 40 40 the same way.
            doc.DrawArc(pen, new RectangleF(100, 300, 80, 80), 0, 90);
            doc.FillPie(Color.Green, new RectangleF(200, 300, 80, 80), 0, 90);
            doc.DrawPolygon(pen, new[] { new PointF(300, 300), new PointF(380, 300), new PointF(340, 380) });
            // Four points make one start point plus one cubic segment of three points, the
            // smallest valid count.
            doc.DrawBeziers(pen, new[] { new PointF(100, 400), new PointF(120, 450), new PointF(160, 350), new PointF(180, 400) });
            return doc;
        }

        // The text boxes on the document's page canvas, by their text.
        private static Dictionary<string, RtfShape> TextBoxes(C1WordDocument doc)
        {
            // Only canvases lying directly in the main section are searched. Each box is keyed by
            // the concatenated text of its runs. When texts repeat, GroupBy keeps the last box, so
            // the lookup never throws on a duplicate key.
            return doc.MainSection.Content.OfType<RtfDrawingCanvas>().SelectMany(c => c.Shapes.Cast<RtfShape>()).Where(s => s.DrawingShape is TextBoxShape)
                .GroupBy(s => string.Concat(Runs(s).Select(r => r.Text)))
                .ToDictionary(g => g.Key, g => g.Last());
        }

        // The runs of a text box's paragraphs.
        private static IEnumerable<RtfString> Runs(RtfShape box)
        {
            // Only RtfString runs inside RtfParagraph children are returned; any other content of
            // the box is ignored.
            return ((TextBoxShape)box.DrawingShape).Content.OfType<RtfParagraph>().SelectMany(p => p.Content.OfType<RtfString>());
        }

        private static RtfParagraph Paragraph(RtfShape box)
        {
            // The cast assumes the box's first content item is a paragraph and throws if it is
            // anything else.
            return (RtfParagraph)((TextBoxShape)box.DrawingShape).Content[0];
        }

        [Fact]
        public void DrawStringFillsTextBoxesAtTheRectangleAndMeasureStringGrowsAndWraps()
        {
            var doc = new C1WordDocument();
            var sans = new Font("Arial", 12);
            var serif = new Font("Times New Roman", 16, FontStyle.Bold);
            // A point fixes only the box's top-left corner; the assertions below expect its size
            // to match MeasureString for the same text and font.
            doc.DrawString("At a point", serif, Color.DarkRed, new PointF(80, 80));
            doc.DrawString("Centred", sans, Color.Navy, new RectangleF(100, 200, 200, 50), new StringFormat { Alignment = HorizontalAlignment.Center });
            var rc = new RectangleF(100, 300, 300, 100);
            // This box is drawn into the same rectangle as the next one. The expected keys leave
            // out "Replaced", so drawing RTF into the same rectangle again replaces the earlier
            // box instead of adding a second one.
            doc.DrawStringRtf(@"{\rtf1 Replaced\par}", sans, Color.Navy, rc);
            // The colour table defines red as \cf1. Runs with no \cf fall back to the Navy passed
            // here, and runs with no font take the Arial 12 argument.
            doc.DrawStringRtf(@"{\rtf1\ansi{\colortbl;\red255\green0\blue0;}Plain {\b bold} {\cf1 red}\par}", sans, Color.Navy, rc);

            // One box per rectangle: a point takes the measured size; no text margins or outline, nothing in the body.
            Dictionary<string, RtfShape> boxes = TextBoxes(doc);
            Assert.Equal(new[] { "At a point", "Centred", "Plain bold red" }, boxes.Keys);
            SizeF size = doc.MeasureString("At a point", serif);
            RectangleF at = boxes["At a point"].Bounds;
            // The 0.05 tolerance allows for float rounding between the measured size and the size
            // stored on the box.
            Assert.True(at.Location == new PointF(80, 80) && Math.Abs(at.Width - size.Width) < 0.05 && Math.Abs(at.Height - size.Height) < 0.05, $"{at} {size}");
            Assert.Equal(new RectangleF(100, 200, 200, 50), boxes["Centred"].Bounds);
            Assert.Equal(rc, boxes["Plain bold red"].Bounds);
            Assert.All(boxes.Values, b => Assert.Equal((0, 0, 0, 0, false), (b.TextLeftMargin, b.TextTopMargin, b.TextRightMargin, b.TextBottomMargin, b.HasLine)));
            // Drawn text goes only into canvas shapes, so the section body must gain no paragraph
            // of its own.
            Assert.DoesNotContain(doc.MainSection.Content.Cast<object>(), o => o is RtfParagraph);

            RtfString point = Runs(boxes["At a point"]).First();
            Assert.Equal((16f, true, Color.DarkRed.ToArgb()), (point.Font.Size, point.Font.Bold, point.ForeColor.ToArgb()));
            Assert.Equal(RtfHorizontalAlignment.Center, Paragraph(boxes["Centred"]).Alignment);
            // Text at a point fits its box and does not wrap; in a rectangle with a width it wraps.
            Assert.Equal((true, false), (boxes["At a point"].IsFitShapeToText, Paragraph(boxes["At a point"]).WordWrap));
            Assert.Equal((false, true), (boxes["Centred"].IsFitShapeToText, Paragraph(boxes["Centred"]).WordWrap));
            // Whitespace-only runs, such as the space between "bold" and "red", are filtered out,
            // leaving the three words "Plain ", "bold" and "red".
            RtfString[] runs = Runs(boxes["Plain bold red"]).Where(r => r.Text.Trim().Length > 0).ToArray();
            Assert.Equal(new[] { false, true, false }, runs.Select(r => r.Font.Bold));
            Assert.Equal(new[] { Color.Navy.ToArgb(), Color.Navy.ToArgb(), Color.Red.ToArgb() }, runs.Select(r => r.ForeColor.ToArgb()));
            Assert.Equal(("Arial", 12f), (runs[0].Font.Name, runs[0].Font.Size));

            // Markup: the words of one line lie in boxes side by side with one top, a word's box holding its space.
            var word = new C1WordDocument();
            // Markup is laid out word by word. The key "Stock " shows that the space after a word
            // belongs to that word's box.
            word.DrawStringHtml("<p>Stock <b>low</b> in Porto</p>", sans, Color.Black, new RectangleF(72, 72, 400, 200), 0);
            Dictionary<string, RtfShape> words = TextBoxes(word);
            Assert.Equal(words["Stock "].Bounds.Top, words["low"].Bounds.Top);
            Assert.True(words["low"].Bounds.Left >= words["Stock "].Bounds.Right - 0.05f);
            // A margin of more than one unit above the bare word's measured width shows that the
            // trailing space is counted in the box width.
            Assert.True(words["Stock "].Bounds.Width > word.MeasureString("Stock", Runs(words["Stock "]).First().Font).Width + 1);
            Assert.Equal((true, false), (words["low"].IsFitShapeToText, Paragraph(words["low"]).WordWrap));

            SizeF one = doc.MeasureString("Hello world", sans);
            Assert.True(doc.MeasureString("Hello world, hello", sans).Width > one.Width);
            // Doubling the font size should roughly double the width; 1.9 leaves room for
            // rounding.
            Assert.True(doc.MeasureString("Hello world", new Font("Arial", 24)).Width > one.Width * 1.9);
            // With an 80-unit width limit this text wraps into exactly three lines. Its height is
            // compared with three single-line heights to two decimal places.
            SizeF wrapped = doc.MeasureString("Hello world hello world hello world", sans, 80);
            Assert.Equal(3 * one.Height, wrapped.Height, 2);
            Assert.True(wrapped.Width <= 80 && wrapped.Width > 40);
            // Each \par starts a new line, so two paragraphs measure nearly twice as tall as one.
            Assert.True(doc.MeasureStringRtf(@"{\rtf1 one\par two\par}", sans).Height > doc.MeasureStringRtf(@"{\rtf1 one\par}", sans).Height * 1.9);
        }

        [Fact]
        public void ShapesAreSavedAsRtfOnePerCall()
        {
            C1WordDocument doc = Drawing();
            // Five points cannot be split into a start point plus groups of three, so DrawBeziers
            // rejects them with the library's own error message.
            var e = Assert.Throws<ArgumentException>(() => doc.DrawBeziers(new Pen(Color.Red), new PointF[5]));
            Assert.Equal(Strings.Errors.BeziersRequires, e.Message);

            var shapes = Shapes(doc);
            // The canvas background (a picture frame), then one shape per drawing call: the ellipse is filled and outlined.
            Assert.Equal(new[] { 75, 20, 1, 3, 2, 0, 0, 0, 0 }, shapes.Select(s => int.Parse(s["shapeType"])));
            Assert.Equal(new[] { 2000, 2000, 4000, 3000 }, Box(shapes[1]));
            Assert.Equal(new[] { 2000, 4000, 3600, 4800 }, Box(shapes[2]));
            // The line width is in EMUs at 12700 per point, so 25400 is the 2-wide red pen.
            Assert.Equal((Rgb(Color.Red), "25400", "1"), (shapes[2]["lineColor"], shapes[2]["lineWidth"], shapes[2]["fLine"]));
            Assert.Equal((Rgb(Color.Yellow), "1", Rgb(Color.Blue)), (shapes[3]["fillColor"], shapes[3]["fFilled"], shapes[3]["lineColor"]));
            Assert.Equal("0", shapes[2]["fFilled"]);
            Assert.Equal("5400", shapes[4]["adjustValue"]); // corner radius 10 of the shorter side 40, as 10/40 of 21600
            Assert.Equal((Rgb(Color.Green), "0"), (shapes[6]["fillColor"], shapes[6]["fLine"]));
            // The Bézier box spans all four control points, x from 100 to 180 and y from 350 to
            // 450, rather than the tighter bounds of the curve itself.
            Assert.Equal(new[] { 2000, 7000, 3600, 9000 }, Box(shapes[8]));
            // Skipping five shapes (the background and the first four calls) leaves the four
            // free-form shapes, which carry vertex and segment tables.
            Assert.All(shapes.Skip(5), s => Assert.True(s.ContainsKey("pVerticies") && s.ContainsKey("pSegmentInfo")));

            // Loaded back, each free-form shape hands its vertices and segments on to its drawing shape.
            NoneShape[] loaded = RtfLoadTests.Load(WordTests.SaveAs(doc, ".rtf")).MainSection.Content.OfType<RtfDrawingCanvas>()
                .SelectMany(c => c.Shapes.Cast<RtfShape>()).Select(s => s.DrawingShape).OfType<NoneShape>().ToArray();
            Assert.Equal(4, loaded.Length);
            Assert.All(loaded, s => Assert.True(s.Verticies != null && s.SegmentInfo != null));
        }

        [Fact]
        public void ShapesAreSavedAsDocxWithTheirGeometry()
        {
            XElement body = DocxSaveTests.ReadPackage(Drawing(), out _)["word/document.xml"].Root;
            XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";

            // The page's canvas background, then one shape per call: its preset or path, its box in points.
            XElement[] shapes = body.Descendants(a + "xfrm").Skip(1).Select(x => x.Parent).ToArray();
            // A shape is named by its preset or, failing that, by the distinct path commands in
            // the order they first appear.
            Assert.Equal(new[] { "line", "rect", "ellipse", "roundRect", "moveTo lnTo cubicBezTo", "moveTo lnTo cubicBezTo close", "moveTo lnTo close", "moveTo cubicBezTo" },
                shapes.Select(s => (string)s.Element(a + "prstGeom")?.Attribute("prst") ?? string.Join(" ", s.Descendants(a + "path").Elements().Select(e => e.Name.LocalName).Distinct())));
            // The offset and extent attributes are in EMUs, and dividing by 12700 gives points.
            // The Bézier, for example, becomes 100 350 80 100.
            Assert.Equal(new[] { "100 100 100 50", "100 200 80 40", "200 200 80 40", "300 200 80 40", "140 340 40 40", "240 340 40 40", "300 300 80 80", "100 350 80 100" },
                shapes.Select(s => string.Join(" ", s.Element(a + "xfrm").Elements().Attributes().Select(v => (int)v / 12700))));
            Assert.Equal(("25400", "FF0000"), ((string)shapes[1].Element(a + "ln").Attribute("w"), (string)shapes[1].Element(a + "ln").Descendants(a + "srgbClr").Single().Attribute("val")));
            Assert.Equal(("FFFF00", "0000FF"), ((string)shapes[2].Element(a + "solidFill").Element(a + "srgbClr").Attribute("val"), (string)shapes[2].Element(a + "ln").Descendants(a + "srgbClr").Single().Attribute("val")));
            // The pie is only filled, so it has no line element.
            Assert.Null(shapes[5].Element(a + "ln"));
            // Path points are relative to the shape's box and scaled by 20. The control point
            // (120,450), taken from origin (100,350), is (20,100), which becomes 400,2000.
            Assert.Equal("0,1000 400,2000 1200,0 1600,1000", string.Join(" ", shapes[7].Descendants(a + "pt").Select(p => p.Attribute("x").Value + "," + p.Attribute("y").Value)));
            // Each point of a path has guides of its own.
            Assert.All(shapes.Skip(4), s =>
            {
                string[] guides = s.Descendants(a + "gd").Select(g => (string)g.Attribute("name")).ToArray();
                // At least one x guide and one y guide per point, with no guide name repeated
                // inside a shape.
                Assert.True(guides.Length >= 2 * s.Descendants(a + "pt").Count() && guides.Distinct().Count() == guides.Length);
            });
        }

        [Fact]
        public void ImagesArePicturesOfTheComputedSize()
        {
            var doc = new C1WordDocument();
            var image = WordTests.Picture(40, 20); // 30x15 points at 96 dpi
            // Scale keeps the aspect ratio. The 30×15 image grows by 100/15 to 200×100 and is
            // centred at left 150, giving 3000, 2000, 7000, 4000 in twips.
            doc.DrawImage(image, new RectangleF(100, 100, 300, 100), ContentAlignment.MiddleCenter, ImageSizeMode.Scale);
            // Clip keeps the natural 30×15 size and aligns it bottom-right: left 400 − 30 = 370
            // and top 400 − 15 = 385, giving 7400, 7700, 8000, 8000.
            doc.DrawImage(image, new RectangleF(100, 300, 300, 100), ContentAlignment.BottomRight, ImageSizeMode.Clip);
            // With no alignment or mode, the image fills the whole rectangle.
            doc.DrawImage(image, new RectangleF(100, 500, 300, 100));
            // The second rectangle clips the first to x 100–250 and y 650–750. The picture keeps
            // its full 6000×2000-twip goal, and \piccropr3000 removes the 150 units that fall
            // outside.
            doc.DrawImage(image, new RectangleF(100, 650, 300, 100), new RectangleF(100, 600, 150, 200));

            var pictures = Shapes(doc).Skip(1).ToArray();
            Assert.All(pictures, p => Assert.Equal(("75", true), (p["shapeType"], p.ContainsKey("pib"))));
            Assert.Equal(new[] { 3000, 2000, 7000, 4000 }, Box(pictures[0]));
            Assert.Equal(new[] { 7400, 7700, 8000, 8000 }, Box(pictures[1]));
            Assert.Equal(new[] { 2000, 10000, 8000, 12000 }, Box(pictures[2]));
            // Clipped to its left half: the shape holds that half, the picture is cropped by the other.
            Assert.Equal(new[] { 2000, 13000, 5000, 15000 }, Box(pictures[3]));
            Assert.Contains(@"\picwgoal6000\pichgoal2000\piccropl0\piccropr3000\piccropt0\piccropb0", WordTests.SaveAs(doc, ".rtf"));
        }

        [Fact]
        public void SvgShapesAreScaledIntoTheRectangle()
        {
            // The 100×50 viewBox maps onto the 200×100 rectangle at (100,100) with a scale of 2.
            // For example, the circle's 55–95 × 5–45 extent lands at 210–290 × 110–190, which is
            // 4200, 2200, 5800, 3800 in twips.
            var doc = new C1WordDocument();
            doc.DrawSvg("<svg viewBox='0 0 100 50'><rect x='0' y='0' width='50' height='25' fill='blue'/>" +
                "<circle cx='75' cy='25' r='20' fill='yellow' stroke='black'/><path d='M10 40 L40 40 L25 30 Z' fill='none' stroke='red'/></svg>",
                new RectangleF(100, 100, 200, 100));

            var shapes = Shapes(doc).Skip(1).ToArray();
            // The SVG rect and path come out as free-form shapes (0), and only the circle becomes
            // an ellipse (3).
            Assert.Equal(new[] { 0, 3, 0 }, shapes.Select(s => int.Parse(s["shapeType"])));
            Assert.Equal(new[] { 2000, 2000, 4000, 3000 }, Box(shapes[0]));
            // The rect has no stroke, so fLine is 0. The circle's black stroke sets fLine to 1,
            // and the path's fill='none' clears fFilled.
            Assert.Equal((Rgb(Color.Blue), "0"), (shapes[0]["fillColor"], shapes[0]["fLine"]));
            Assert.Equal(new[] { 4200, 2200, 5800, 3800 }, Box(shapes[1]));
            Assert.Equal((Rgb(Color.Yellow), "1"), (shapes[1]["fillColor"], shapes[1]["fLine"]));
            Assert.Equal(new[] { 2400, 3200, 3600, 3600 }, Box(shapes[2]));
            Assert.Equal((Rgb(Color.Red), "0"), (shapes[2]["lineColor"], shapes[2]["fFilled"]));
        }
    }
}
