using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using C1.Util;
using C1.Word.Canvas;
using C1.Word.Objects;
using Image = GrapeCity.Documents.Drawing.Image;

namespace C1.Word
{
	// Drawing and measuring: text, shapes and pictures go onto a canvas anchored to the page they are drawn on, text in
	// text boxes. Coordinates and sizes are in points.
	public partial class C1WordDocument
	{
		private static readonly RtfHorizontalAlignment[] s_alignments =
		{
			RtfHorizontalAlignment.Left, RtfHorizontalAlignment.Center, RtfHorizontalAlignment.Right, RtfHorizontalAlignment.Justify
		};

		private int _pageCount = 1, _page;
		private readonly List<RtfDrawingCanvas> _canvases = new List<RtfDrawingCanvas>();
		private readonly List<RectangleF> _clips = new List<RectangleF>();

		#region pages

		/// <summary>
		/// Gets or sets the rotation angle of the shapes and pictures drawn next, in degrees counterclockwise about their centre.
		/// </summary>
		public float RotateAngle { get; set; }

		/// <summary>
		/// Gets the number of pages: one, plus one for each <see cref="NewPage"/>.
		/// </summary>
		public int PageCount
		{
			get { return _pageCount; }
		}

		/// <summary>
		/// Gets or sets the index of the page that shapes and pictures are drawn on.
		/// </summary>
		public int CurrentPage
		{
			get { return _page; }
			set { _page = value; }
		}

		/// <summary>
		/// Gets the current clipping rectangle, or the area inside the page margins when none is pushed.
		/// </summary>
		public RectangleF ClipRect
		{
			get { return _clips.Count > 0 ? _clips[_clips.Count - 1] : ClientRectangle; }
		}

		/// <summary>
		/// Pushes a clipping rectangle; <see cref="PopClip"/> restores the previous one.
		/// </summary>
		/// <param name="rc">Clipping rectangle to set.</param>
		public void PushClipRect(RectangleF rc)
		{
			_clips.Add(RectangleF.Intersect(ClipRect, rc));
		}

		/// <summary>
		/// Pushes a clipping rectangle; <see cref="PopClip"/> restores the previous one.
		/// </summary>
		public void PushClipRect(double x, double y, double width, double height)
		{
			PushClipRect(new RectangleF((float)x, (float)y, (float)width, (float)height));
		}

		/// <summary>
		/// Restores the clipping rectangle in force before the last push.
		/// </summary>
		public void PopClip()
		{
			if (_clips.Count > 0)
				_clips.RemoveAt(_clips.Count - 1);
		}

		private void AddPage()
		{
			_page = _pageCount++;
		}

		private void ClearPages()
		{
			_pageCount = 1;
			_page = 0;
			_canvases.Clear();
			_clips.Clear();
		}

		// The canvas of the current page, anchored to the page. It is made on first use and goes into the body at the
		// current position on the last page, else after the page break that starts its page.
		private RtfDrawingCanvas PageCanvas
		{
			get
			{
				while (_canvases.Count <= _page)
					_canvases.Add(null);
				if (_canvases[_page] == null)
				{
					RtfDrawingCanvas canvas = new RtfDrawingCanvas(CurrentSection)
					{
						HorizontalPositionRelation = RtfCanvasRelationEnum.Page,
						VerticalPositionRelation = RtfCanvasRelationEnum.Page,
						Rectangle = new RectangleF(PointF.Empty, _section.PageSize)
					};
					if (_page == _pageCount - 1)
						CurrentSection.Add(canvas);
					else
					{
						int i = 0;
						for (int n = 0; n < _page && i < _section.Content.Count; i++)
						{
							if (_section.Content[i] is RtfPageBreak)
								n++;
						}
						_section.Content.Insert(i, canvas);
					}
					_canvases[_page] = canvas;
				}
				return _canvases[_page];
			}
		}

		// Outlines the shape with the pen.
		private void Stroke(RtfShape shape, Pen pen)
		{
			shape.HasLine = true;
			shape.LineColor = pen.Color;
			shape.LineWidthEmu = (int)Math.Round(pen.Width * 12700);
			shape.DrawingShape.Rotation = -RotateAngle;
		}

		// Fills the shape with the colour; a shape that is only filled has no outline.
		private void Fill(RtfShape shape, Color color)
		{
			shape.HasLine = false;
			shape.FillColor = color;
			shape.DrawingShape.Rotation = -RotateAngle;
		}

		#endregion

		#region text

		/// <summary>
		/// Measures a text drawn in a font, without wrapping.
		/// </summary>
		public SizeF MeasureString(string text, Font font)
		{
			return MeasureString(text, font, 0, null);
		}

		/// <summary>
		/// Measures a text drawn in a font, wrapped to a width.
		/// </summary>
		public SizeF MeasureString(string text, Font font, float width)
		{
			return MeasureString(text, font, width, null);
		}

		/// <summary>
		/// Measures a text drawn in a font, wrapped to a width unless the string format has NoWrap; trailing spaces count
		/// only with MeasureTrailingSpaces.
		/// </summary>
		public SizeF MeasureString(string text, Font font, float width, StringFormat sf)
		{
			bool wrap = sf == null || (sf.FormatFlags & StringFormatFlags.NoWrap) == 0;
			bool trailing = sf != null && (sf.FormatFlags & StringFormatFlags.MeasureTrailingSpaces) != 0;
			return Measure(new List<string> { text }, new List<Font> { font }, wrap ? width : 0, trailing);
		}

		/// <summary>
		/// Draws the text in the font and colour in a text box at the rectangle on the current page, wrapped to its width.
		/// </summary>
		/// <returns>The number of characters drawn: all of them.</returns>
		public int DrawString(string text, Font font, Color color, RectangleF rc)
		{
			return DrawString(text, font, color, rc, null);
		}

		/// <summary>
		/// Draws the text in the font and colour in a text box on the current page whose left-top is the point and whose
		/// size is the text's measured size; the box fits its text, which does not wrap.
		/// </summary>
		/// <returns>The number of characters drawn: all of them.</returns>
		public int DrawString(string text, Font font, Color color, PointF pt)
		{
			return DrawString(text, font, color, new RectangleF(pt, SizeF.Empty), null);
		}

		/// <summary>
		/// Draws the text in the font and colour in a text box at the rectangle on the current page, aligned as the
		/// string format says and wrapped to the rectangle's width unless it has NoWrap; a rectangle with no width or
		/// height takes the measured one, and with no width or with NoWrap the box fits its text, which does not wrap.
		/// </summary>
		/// <returns>The number of characters drawn: all of them.</returns>
		public int DrawString(string text, Font font, Color color, RectangleF rc, StringFormat sf)
		{
			RtfParagraph p = new RtfParagraph(CurrentSection);
			if (sf != null)
				p.Alignment = s_alignments[(int)sf.Alignment];
			p.Content.Add(new RtfString(text, font) { ForeColor = color });
			bool wrap = sf == null || (sf.FormatFlags & StringFormatFlags.NoWrap) == 0;
			TextBox(rc, () => MeasureString(text, font, rc.Width, sf), false, wrap, new RtfObject[] { p });
			return text.Length;
		}

		/// <summary>
		/// Measures an RTF text whose unformatted parts are in the font, wrapped to a width (none when not above 0).
		/// </summary>
		public SizeF MeasureStringRtf(string text, Font font, float width = -1)
		{
			List<string> texts = new List<string> { string.Empty };
			List<Font> fonts = new List<Font> { font };
			// An empty run is a paragraph mark; paragraphs end in a line feed but for the last.
			foreach (RtfObject obj in ReadRtfText(text, font, Color.Black))
			{
				if (!(obj is RtfParagraph))
					continue;
				foreach (RtfObject run in ((RtfParagraph)obj).Content)
				{
					if (run is RtfString)
					{
						texts.Add(((RtfString)run).Text.Length > 0 ? ((RtfString)run).Text : "\n");
						fonts.Add(((RtfString)run).Font);
					}
				}
				if (texts[texts.Count - 1] != "\n")
				{
					texts.Add("\n");
					fonts.Add(fonts[fonts.Count - 1]);
				}
			}
			if (texts[texts.Count - 1] == "\n")
			{
				texts.RemoveAt(texts.Count - 1);
				fonts.RemoveAt(fonts.Count - 1);
			}
			return Measure(texts, fonts, width);
		}

		/// <summary>
		/// Draws the paragraphs of an RTF text in a text box at the rectangle on the current page, in place of what the box
		/// held; the parts the RTF does not format are in the font and colour, and a rectangle with no width or height
		/// takes the measured one. The text wraps to the rectangle's width; with no width the box fits its text.
		/// </summary>
		/// <returns>The position to continue from: the text length, since all of it is drawn.</returns>
		public float DrawStringRtf(string text, Font font, Color color, RectangleF rc, float offset = 0)
		{
			TextBox(rc, () => MeasureStringRtf(text, font, rc.Width), true, true, ReadRtfText(text, font, color));
			return text.Length;
		}

		// Adds the objects to the text box at the rectangle on the current page's canvas; where the rectangle has no width
		// or height, the text is measured to give it. The box has no text margins, so its text starts at the rectangle's
		// left-top. As in the PDF, its text wraps only where asked and the rectangle has a width; else the box fits its text.
		private void TextBox(RectangleF rc, Func<SizeF> measure, bool clear, bool wrap, System.Collections.IEnumerable objects)
		{
			wrap = wrap && rc.Width > 0;
			if (rc.Width <= 0 || rc.Height <= 0)
			{
				SizeF measured = measure();
				rc.Width = rc.Width > 0 ? rc.Width : measured.Width;
				rc.Height = rc.Height > 0 ? rc.Height : measured.Height;
			}
			RtfShape shape = PageCanvas.GetOrCreateTextBox(rc, clear);
			shape.TextLeftMargin = shape.TextTopMargin = shape.TextRightMargin = shape.TextBottomMargin = 0;
			shape.IsFitShapeToText = !wrap;
			foreach (RtfObject obj in objects)
			{
				if (obj is RtfParagraph)
					((RtfParagraph)obj).WordWrap = wrap;
				((TextBoxShape)shape.DrawingShape).Content.Add(obj);
			}
		}

		// The body of an RTF text, read into a document of its own whose default font and colour are those given.
		internal static RtfInnerContent ReadRtfText(string text, Font font, Color color)
		{
			C1WordDocument doc = new C1WordDocument { DefaultFont = font, _AutoColor = color };
			using (RtfReader reader = new RtfReader(doc, new MemoryStream(Encoding.UTF8.GetBytes(text))))
			{
				reader.CurrentColor = color;
				doc._section.ReadRtf(reader);
			}
			return doc._section.Content;
		}

		// The size of runs of text, each in its font, flowing one after another: lines break at line feeds and, where
		// the width is above 0, at the last space before a character that would pass it (or before that character when
		// the line has no space). The size is the widest line, its trailing spaces counted where asked, and the sum of the
		// line heights, each the tallest font on its line.
		private static SizeF Measure(List<string> texts, List<Font> fonts, float width, bool trailing = false)
		{
			string text = string.Concat(texts);
			List<float> adv = new List<float>(), hgt = new List<float>();
			for (int r = 0; r < texts.Count; r++)
			{
				fonts[r].GetSubSet().MeasureText(texts[r], false, out int w, out int h, out int[] cw);
				foreach (int c in cw)
				{
					adv.Add(c * fonts[r].Size / 1000);
					hgt.Add(fonts[r].Height);
				}
			}
			float maxWidth = 0, height = 0;
			for (int s = 0; ; )
			{
				int e = s, brk = -1;
				float x = 0, ink = 0, brkInk = 0, lh = 0, brkLh = 0;
				for (; e < text.Length && text[e] != '\n'; e++)
				{
					if (text[e] == ' ' && e > s && text[e - 1] != ' ')
					{
						brk = e;
						brkInk = ink;
						brkLh = lh;
					}
					else if (text[e] != ' ' && width > 0 && e > s && x + adv[e] > width)
						break;
					x += adv[e];
					lh = Math.Max(lh, hgt[e]);
					ink = text[e] == ' ' && !trailing ? ink : x;
				}
				bool wrapped = e < text.Length && text[e] != '\n';
				if (wrapped && brk > s)
				{
					e = brk;
					ink = brkInk;
					lh = brkLh;
				}
				maxWidth = Math.Max(maxWidth, ink);
				height += lh > 0 ? lh : s < text.Length ? hgt[s] : fonts[fonts.Count - 1].Height;
				if (e >= text.Length)
					return new SizeF(maxWidth, height);
				for (s = wrapped ? e : e + 1; wrapped && s < text.Length && text[s] == ' '; s++)
				{
				}
			}
		}

		#endregion

		#region shapes

		/// <summary>Draws a line.</summary>
		public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
		{
			Stroke(PageCanvas.GetOrCreateLineShape(x1, y1, x2, y2), pen);
		}

		/// <summary>Draws a line.</summary>
		public void DrawLine(Pen pen, PointF pt1, PointF pt2)
		{
			DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt2.Y);
		}

		/// <summary>Draws line segments connecting the points.</summary>
		public void DrawLines(Pen pen, PointF[] points)
		{
			Stroke(PageCanvas.GetPolyline(points), pen);
		}

		/// <summary>Draws a rectangle.</summary>
		public void DrawRectangle(Pen pen, float x, float y, float width, float height)
		{
			DrawRectangle(pen, new RectangleF(x, y, width, height));
		}

		/// <summary>Draws a rectangle.</summary>
		public void DrawRectangle(Pen pen, RectangleF rc)
		{
			Stroke(PageCanvas.GetOrCreateRectShape(rc), pen);
		}

		/// <summary>Fills a rectangle.</summary>
		public void FillRectangle(Color color, float x, float y, float width, float height)
		{
			FillRectangle(color, new RectangleF(x, y, width, height));
		}

		/// <summary>Fills a rectangle.</summary>
		public void FillRectangle(Color color, RectangleF rc)
		{
			Fill(PageCanvas.GetOrCreateRectShape(rc), color);
		}

		/// <summary>Draws a rectangle with rounded corners; <paramref name="corners"/> is the size of the corner ellipses.</summary>
		public void DrawRectangle(Pen pen, RectangleF rc, SizeF corners)
		{
			Stroke(PageCanvas.GetOrCreateRoundRectShape(rc, ArcSize(rc, corners)), pen);
		}

		/// <summary>Fills a rectangle with rounded corners; <paramref name="corners"/> is the size of the corner ellipses.</summary>
		public void FillRectangle(Color color, RectangleF rc, SizeF corners)
		{
			Fill(PageCanvas.GetOrCreateRoundRectShape(rc, ArcSize(rc, corners)), color);
		}

		// The corner radius as the shape's adjust value: 21600 stands for the shorter side, and the value is kept in 1/20.
		private static float ArcSize(RectangleF rc, SizeF corners)
		{
			return Math.Min(corners.Width, corners.Height) / 2 * 21600 / Math.Min(rc.Width, rc.Height) / 20;
		}

		/// <summary>Draws an ellipse.</summary>
		public void DrawEllipse(Pen pen, float x, float y, float width, float height)
		{
			DrawEllipse(pen, new RectangleF(x, y, width, height));
		}

		/// <summary>Draws an ellipse.</summary>
		public void DrawEllipse(Pen pen, RectangleF rc)
		{
			Stroke(PageCanvas.GetOrCreateOvalShape(rc), pen);
		}

		/// <summary>Fills an ellipse.</summary>
		public void FillEllipse(Color color, float x, float y, float width, float height)
		{
			FillEllipse(color, new RectangleF(x, y, width, height));
		}

		/// <summary>Fills an ellipse.</summary>
		public void FillEllipse(Color color, RectangleF rc)
		{
			Fill(PageCanvas.GetOrCreateOvalShape(rc), color);
		}

		/// <summary>Draws an arc; angles in degrees, clockwise from 3 o'clock.</summary>
		public void DrawArc(Pen pen, RectangleF rc, float startAngle, float sweepAngle)
		{
			Stroke(PageCanvas.CreateOpenArcShape(rc, startAngle, sweepAngle, true), pen);
		}

		/// <summary>Fills the area between an arc and its chord; angles in degrees, clockwise from 3 o'clock.</summary>
		public void FillArc(Color color, RectangleF rc, float startAngle, float sweepAngle)
		{
			Fill(PageCanvas.CreateOpenArcShape(rc, startAngle, sweepAngle, true), color);
		}

		/// <summary>Draws a pie; angles in degrees, clockwise from 3 o'clock.</summary>
		public void DrawPie(Pen pen, RectangleF rc, float startAngle, float sweepAngle)
		{
			Stroke(PageCanvas.CreateArcShape(rc, startAngle, sweepAngle, true), pen);
		}

		/// <summary>Fills a pie; angles in degrees, clockwise from 3 o'clock.</summary>
		public void FillPie(Color color, RectangleF rc, float startAngle, float sweepAngle)
		{
			Fill(PageCanvas.CreateArcShape(rc, startAngle, sweepAngle, true), color);
		}

		/// <summary>Draws a polygon.</summary>
		public void DrawPolygon(Pen pen, PointF[] points)
		{
			Stroke(PageCanvas.GetPolygon(points), pen);
		}

		/// <summary>Fills a polygon; the shape keeps no fill rule, so the fill mode has no effect.</summary>
		public void FillPolygon(Color color, PointF[] points, FillMode fillMode = FillMode.Alternate)
		{
			Fill(PageCanvas.GetPolygon(points), color);
		}

		/// <summary>Draws Bezier splines: a start point, then three points (two control points and an end point) per curve.</summary>
		public void DrawBeziers(Pen pen, PointF[] points)
		{
			if (points.Length < 4 || (points.Length - 1) % 3 != 0)
				throw new ArgumentException(Strings.Errors.BeziersRequires);
			Stroke(PageCanvas.CreateCurveShape(points), pen);
		}

		/// <summary>Draws a path given by points and GraphicsPath point types.</summary>
		public void DrawPath(Pen pen, PointF[] points, byte[] types, bool close)
		{
			Stroke(PageCanvas.CreatePathShape(points, types, close), pen);
		}

		/// <summary>Fills a path given by points and GraphicsPath point types; the shape keeps no fill rule, so <paramref name="winding"/> has no effect.</summary>
		public void FillPath(Color color, PointF[] points, byte[] types, bool winding)
		{
			Fill(PageCanvas.CreatePathShape(points, types, true), color);
		}

		#endregion

		#region images

		/// <summary>Draws an image stretched to the rectangle.</summary>
		public void DrawImage(Image image, RectangleF rc)
		{
			DrawImage(image, rc, rc);
		}

		/// <summary>
		/// Draws an image stretched to <paramref name="rcImage"/> and clipped to <paramref name="rcClip"/>: a picture shape
		/// of the part inside the clip, whose picture is cropped by the parts outside.
		/// </summary>
		public void DrawImage(Image image, RectangleF rcImage, RectangleF rcClip)
		{
			RectangleF rc = RectangleF.Intersect(rcImage, rcClip);
			RtfShape shape = PageCanvas.GetOrCreatePictureShape(rc);
			((PictureShape)shape.DrawingShape).Image = image;
			shape.Picture = new RtfPicture(shape, image)
			{
				Width = rcImage.Width,
				Height = rcImage.Height,
				ClipLeft = rc.Left - rcImage.Left,
				ClipTop = rc.Top - rcImage.Top,
				ClipRight = rcImage.Right - rc.Right,
				ClipBottom = rcImage.Bottom - rc.Bottom
			};
			shape.DrawingShape.Rotation = -RotateAngle;
		}

		/// <summary>Draws an image in a rectangle, sized by <paramref name="mode"/> and aligned by <paramref name="align"/>, clipped to the rectangle.</summary>
		public void DrawImage(Image img, RectangleF rc, ContentAlignment align, ImageSizeMode mode)
		{
			DrawImage(img, SvgReader.Place(RtfPicture.GetSizeInPoints(img), rc, align, mode), rc);
		}

		/// <summary>
		/// Draws an SVG (its rect, circle, ellipse, line, polyline, polygon and path shapes) stretched to the rectangle.
		/// </summary>
		public void DrawSvg(string text, RectangleF rc)
		{
			DrawSvg(text, rc, rc);
		}

		/// <summary>
		/// Draws an SVG stretched to <paramref name="rcImage"/>; the clipping rectangle <paramref name="rcClip"/> is pushed
		/// while it is drawn, but shapes are not cut by it.
		/// </summary>
		public void DrawSvg(string text, RectangleF rcImage, RectangleF rcClip)
		{
			SvgReader.Draw(this, text, rcImage, rcClip);
		}

		/// <summary>
		/// Draws an SVG in a rectangle, sized by <paramref name="mode"/> and aligned by <paramref name="align"/>.
		/// </summary>
		public void DrawSvg(string text, RectangleF rc, ContentAlignment align, ImageSizeMode mode)
		{
			SvgReader.Draw(this, text, rc, align, mode);
		}

		#endregion
	}
}
