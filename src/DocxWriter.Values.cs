/*
 * Shared helpers for the DOCX writer: switches that turn the library's enums for borders,
 * underlines, patterns, lists, alignment, wrapping, fills, dashes and image encodings into the
 * strings written as WordprocessingML and drawing attributes, number and date formatters, a
 * zip-entry helper, and WriteTableBorders. Most switches end in a fallback string, so a value not
 * listed quietly takes that fallback. WriteTableBorders is the one with logic: for each side of a
 * table, row or cell it picks the object to read from, letting a cell without its own border
 * borrow its row's or, on the table's outer edge, the table's, and writes sizes in eighths of a
 * point.
 */
using System;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Text;
using Drawing = System.Drawing;
using GrapeCity.Documents.Drawing;

using C1.Zip;
using C1.Word;
using C1.Word.Canvas;
using C1.Word.Objects;


internal partial class DocxWriter
{
	// strings for common xml attributes
	private const string W_NAMESPACE = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
	/// <summary>
	/// Prefix paired with W_NAMESPACE on every attribute WriteTableBorders writes, giving names
	/// such as w:val and w:sz.
	/// </summary>
	private const string W_NAMESPACE_PREFIX = "w";
	/// <summary>
	/// Returned by ToImageExtension for any encoding it does not list.
	/// </summary>
	private const string DEFAULT_IMAGE_EXTENSION = "png";

	#region Common Function
	/// <summary>
	/// Writes the element called name with top, bottom, left, right, insideH, insideV and, for
	/// diagonal-capable objects, tr2bl and tl2br children in that order. forceAll makes the four
	/// outer sides appear even when nothing is set, as val nil; inside and diagonal children are
	/// never forced.
	/// </summary>
	private void WriteTableBorders(XmlWriter xw, string name, RtfBorderObject borders, bool forceAll)
	{
		RtfCell cell = borders as RtfCell;
		// Nothing, not even the name element, is written when forceAll is off, the object has no
		// positive outer width and, for a cell, neither its row nor its table has one; a cell with
		// no widths of its own still gets an element if its row or table does.
		if (!forceAll && borders.TopBorderWidth <= 0 && borders.BottomBorderWidth <= 0 && borders.LeftBorderWidth <= 0 && borders.RightBorderWidth <= 0 && (cell == null ||
			(!forceAll && cell.Row.TopBorderWidth <= 0 && cell.Row.BottomBorderWidth <= 0 && cell.Row.LeftBorderWidth <= 0 && cell.Row.RightBorderWidth <= 0 && cell.Table.TopBorderWidth <= 0 && cell.Table.BottomBorderWidth <= 0 && cell.Table.LeftBorderWidth <= 0 && cell.Table.RightBorderWidth <= 0)))
		{
			return;
		}
		xw.WriteStartElement(name, W_NAMESPACE);
		float width;
		// A cell whose own top width is exactly 0 reads its row's top if that is positive, else
		// the table's top if it sits in row 0, else keeps its own; a negative width is not 0, so
		// it is never replaced.
		RtfBorderObject targetBorders = borders;
		if (targetBorders.TopBorderWidth == 0 && cell != null)
		{
			// inherit borders from row first, then from whole table
			targetBorders = (cell.Row.TopBorderWidth > 0) ? cell.Row : ((cell.Row.Index == 0) ? cell.Table : targetBorders);
		}
		if (forceAll || targetBorders.TopBorderWidth > 0 || targetBorders.TopBorderStyle != RtfBorderStyle.Undefined)
		{
			xw.WriteStartElement("top", W_NAMESPACE);
			// Attributes are written when the width is positive or a style is set; only forceAll
			// reaches the else branch, which writes val nil for no border.
			if (targetBorders.TopBorderWidth > 0 || targetBorders.TopBorderStyle != RtfBorderStyle.Undefined)
			{
				// sz is in eighths of a point: width 0.75 gives sz 6, width 1.5 gives 12. space
				// uses the same factor through FormatTwipsDecimal, so 0.5 gives "4", and opaque
				// black is passed as the auto colour, so it is written as auto.
				width = 8 * targetBorders.TopBorderWidth;
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, ToBorderStyleName(targetBorders.TopBorderStyle));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "sz", W_NAMESPACE, width.ToString(CultureInfo.InvariantCulture));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "space", W_NAMESPACE, FormatTwipsDecimal(8 * targetBorders.TopSpace));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "color", W_NAMESPACE, ToColorValue(targetBorders.TopBorderColor, Drawing.Color.FromArgb(255, 0, 0, 0)));
			}
			else
			{
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, "nil");
			}
			xw.WriteEndElement();
		}

		targetBorders = borders;
		if (targetBorders.BottomBorderWidth == 0 && cell != null)
		{
			// Bottom mirrors top, inheriting the table's bottom only in the last row, Rows.Count
			// minus one.
			targetBorders = (cell.Row.BottomBorderWidth > 0) ? cell.Row : ((cell.Row.Index == cell.Table.Rows.Count - 1) ? cell.Table : targetBorders);
		}
		if (forceAll || targetBorders.BottomBorderWidth > 0 || targetBorders.BottomBorderStyle != RtfBorderStyle.Undefined)
		{
			xw.WriteStartElement("bottom", W_NAMESPACE);
			if (targetBorders.BottomBorderWidth > 0 || targetBorders.BottomBorderStyle != RtfBorderStyle.Undefined)
			{
				width = 8 * targetBorders.BottomBorderWidth;
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, ToBorderStyleName(targetBorders.BottomBorderStyle));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "sz", W_NAMESPACE, width.ToString(CultureInfo.InvariantCulture));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "space", W_NAMESPACE, FormatTwipsDecimal(8 * targetBorders.BottomSpace));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "color", W_NAMESPACE, ToColorValue(targetBorders.BottomBorderColor, Drawing.Color.FromArgb(255, 0, 0, 0)));
			}
			else
			{
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, "nil");
			}
			xw.WriteEndElement();
		}

		targetBorders = borders;
		// Left inherits only for the first cell (Index 0): its row's left when positive, otherwise
		// the table's even if that width is also 0, in which case the table's style decides
		// whether the element appears.
		if (targetBorders.LeftBorderWidth == 0 && cell != null && cell.Index == 0)
		{
			targetBorders = (cell.Row.LeftBorderWidth > 0) ? (RtfBorderObject)cell.Row : cell.Table;
		}
		if (forceAll || targetBorders.LeftBorderWidth > 0 || targetBorders.LeftBorderStyle != RtfBorderStyle.Undefined)
		{
			xw.WriteStartElement("left", W_NAMESPACE);
			if (targetBorders.LeftBorderWidth > 0 || targetBorders.LeftBorderStyle != RtfBorderStyle.Undefined)
			{
				width = 8 * targetBorders.LeftBorderWidth;
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, ToBorderStyleName(targetBorders.LeftBorderStyle));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "sz", W_NAMESPACE, width.ToString(CultureInfo.InvariantCulture));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "space", W_NAMESPACE, FormatTwipsDecimal(8 * targetBorders.LeftSpace));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "color", W_NAMESPACE, ToColorValue(targetBorders.LeftBorderColor, Drawing.Color.FromArgb(255, 0, 0, 0)));
			}
			else
			{
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, "nil");
			}
			xw.WriteEndElement();
		}

		targetBorders = borders;
		// Right applies the same rule to the last cell, Cells.Count minus one.
		if (targetBorders.RightBorderWidth == 0 && cell != null && cell.Index == cell.Row.Cells.Count - 1)
		{
			targetBorders = (cell.Row.RightBorderWidth > 0) ? (RtfBorderObject)cell.Row : cell.Table;
		}
		if (forceAll || targetBorders.RightBorderWidth > 0 || targetBorders.RightBorderStyle != RtfBorderStyle.Undefined)
		{
			xw.WriteStartElement("right", W_NAMESPACE);
			if (targetBorders.RightBorderWidth > 0 || targetBorders.RightBorderStyle != RtfBorderStyle.Undefined)
			{
				width = 8 * targetBorders.RightBorderWidth;
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, ToBorderStyleName(targetBorders.RightBorderStyle));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "sz", W_NAMESPACE, width.ToString(CultureInfo.InvariantCulture));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "space", W_NAMESPACE, FormatTwipsDecimal(8 * targetBorders.RightSpace));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "color", W_NAMESPACE, ToColorValue(targetBorders.RightBorderColor, Drawing.Color.FromArgb(255, 0, 0, 0)));
			}
			else
			{
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, "nil");
			}

			xw.WriteEndElement();
		}

		// Inside grid lines check the object's own width, then a cell's row, then its table, with
		// no row or column position test; space is always 0.
		targetBorders = (borders.HorizontalGridWidth > 0) ? borders : ((cell == null) ? borders : ((cell.Row.HorizontalGridWidth > 0) ? (RtfBorderObject)cell.Row : cell.Table));
		if (targetBorders.HorizontalGridWidth > 0 || targetBorders.HorizontalGridStyle != RtfBorderStyle.Undefined)
		{
			xw.WriteStartElement("insideH", W_NAMESPACE);
			width = 8 * targetBorders.HorizontalGridWidth;
			xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, ToBorderStyleName(targetBorders.HorizontalGridStyle));
			xw.WriteAttributeString(W_NAMESPACE_PREFIX, "sz", W_NAMESPACE, width.ToString(CultureInfo.InvariantCulture));
			xw.WriteAttributeString(W_NAMESPACE_PREFIX, "space", W_NAMESPACE, "0");
			xw.WriteAttributeString(W_NAMESPACE_PREFIX, "color", W_NAMESPACE, ToColorValue(targetBorders.HorizontalGridColor, Drawing.Color.FromArgb(255, 0, 0, 0)));
			xw.WriteEndElement();
		}

		targetBorders = (borders.VerticalGridWidth > 0) ? borders : ((cell == null) ? borders : ((cell.Row.VerticalGridWidth > 0) ? (RtfBorderObject)cell.Row : cell.Table));
		if (targetBorders.VerticalGridWidth > 0 || targetBorders.VerticalGridStyle != RtfBorderStyle.Undefined)
		{
			xw.WriteStartElement("insideV", W_NAMESPACE);
			width = 8 * targetBorders.VerticalGridWidth;
			xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, ToBorderStyleName(targetBorders.VerticalGridStyle));
			xw.WriteAttributeString(W_NAMESPACE_PREFIX, "sz", W_NAMESPACE, width.ToString(CultureInfo.InvariantCulture));
			xw.WriteAttributeString(W_NAMESPACE_PREFIX, "space", W_NAMESPACE, "0");
			xw.WriteAttributeString(W_NAMESPACE_PREFIX, "color", W_NAMESPACE, ToColorValue(targetBorders.VerticalGridColor, Drawing.Color.FromArgb(255, 0, 0, 0)));
			xw.WriteEndElement();
		}

		// Diagonals appear only when the object itself is an RtfDiagonalObject; tr2bl takes the
		// forward diagonal and tl2br the backward one, each with the same own, row, table
		// fallback.
		if (borders is RtfDiagonalObject)
		{
			RtfDiagonalObject diagonalBorders = (RtfDiagonalObject)borders;
			diagonalBorders = (diagonalBorders.ForwardDiagonalWidth > 0) ? diagonalBorders : ((cell == null) ? diagonalBorders : ((cell.Row.ForwardDiagonalWidth > 0) ? (RtfDiagonalObject)cell.Row : cell.Table));
			if (diagonalBorders.ForwardDiagonalWidth > 0 || diagonalBorders.ForwardDiagonalStyle != RtfBorderStyle.Undefined)
			{
				xw.WriteStartElement("tr2bl", W_NAMESPACE);
				width = 8 * diagonalBorders.ForwardDiagonalWidth;
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, ToBorderStyleName(diagonalBorders.ForwardDiagonalStyle));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "sz", W_NAMESPACE, width.ToString(CultureInfo.InvariantCulture));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "space", W_NAMESPACE, "0");
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "color", W_NAMESPACE, ToColorValue(diagonalBorders.ForwardDiagonalColor, Drawing.Color.FromArgb(255, 0, 0, 0)));
				xw.WriteEndElement();
			}

			// Starting again from the object itself keeps the forward diagonal's choice from
			// carrying over.
			diagonalBorders = (RtfDiagonalObject)borders;
			diagonalBorders = (diagonalBorders.BackwardDiagonalWidth > 0) ? diagonalBorders : ((cell == null) ? diagonalBorders : ((cell.Row.BackwardDiagonalWidth > 0) ? (RtfDiagonalObject)cell.Row : cell.Table));
			if (diagonalBorders.BackwardDiagonalWidth > 0 || diagonalBorders.BackwardDiagonalStyle != RtfBorderStyle.Undefined)
			{
				xw.WriteStartElement("tl2br", W_NAMESPACE);
				width = 8 * diagonalBorders.BackwardDiagonalWidth;
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "val", W_NAMESPACE, ToBorderStyleName(diagonalBorders.BackwardDiagonalStyle));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "sz", W_NAMESPACE, width.ToString(CultureInfo.InvariantCulture));
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "space", W_NAMESPACE, "0");
				xw.WriteAttributeString(W_NAMESPACE_PREFIX, "color", W_NAMESPACE, ToColorValue(diagonalBorders.BackwardDiagonalColor, Drawing.Color.FromArgb(255, 0, 0, 0)));
				xw.WriteEndElement();
			}
		}

		xw.WriteEndElement();
	}


	/// <summary>
	/// Sets the stream to offset, 3 unless given, rather than 0, then adds it to the archive's
	/// entries under fileName.
	/// </summary>
	private static void AddZipEntry(C1ZipFile zip, Stream file, string fileName, int offset = 3)
	{
		file.Position = offset;
		zip.Entries.Add(file, fileName);
	}

	/// <summary>
	/// Compound line names for shape lines; styles not listed give an empty string.
	/// </summary>
	private static string ToShapeLineStyleName(ShapeLineStyle style)
	{
		switch (style)
		{
			case ShapeLineStyle.Simple:
				return "sng";
			case ShapeLineStyle.Double:
				return "dbl";
			case ShapeLineStyle.ThickThin:
				return "thickThin";
			case ShapeLineStyle.ThinThick:
				return "thinThick";
			case ShapeLineStyle.Triple:
				return "tri";
			default:
				return "";
		}
	}

	/// <summary>
	/// Preset dash names: the sys-prefixed names go to Dash, Dot, DashDot and DashDotDot, while
	/// SquareDot and ShortDash take dot and dash. Unlisted styles give an empty string.
	/// </summary>
	private static string ToDashedLineStyleName(ShapeDashedLineStyle style)
	{
		switch (style)
		{
			case ShapeDashedLineStyle.Solid:
				return "solid";
			case ShapeDashedLineStyle.Dash:
				return "sysDash";
			case ShapeDashedLineStyle.Dot:
				return "sysDot";
			case ShapeDashedLineStyle.DashDot:
				return "sysDashDot";
			case ShapeDashedLineStyle.DashDotDot:
				return "sysDashDotDot";
			case ShapeDashedLineStyle.SquareDot:
				return "dot";
			case ShapeDashedLineStyle.ShortDash:
				return "dash";
			case ShapeDashedLineStyle.LongDash:
				return "lgDash";
			case ShapeDashedLineStyle.ShortDashDot:
				return "dashDot";
			case ShapeDashedLineStyle.LongDashDot:
				return "lgDashDot";
			case ShapeDashedLineStyle.LongDashDotDot:
				return "lgDashDotDot";
			default:
				return "";
		}
	}

	/// <summary>
	/// Space-separated number lists for the same styles, e.g. DashDot gives "3 1 1 1"; Solid and
	/// unlisted styles both give an empty string, so callers cannot tell them apart.
	/// </summary>
	private static string ToDashPattern(ShapeDashedLineStyle style)
	{
		switch (style)
		{
			case ShapeDashedLineStyle.Solid:
				return "";
			case ShapeDashedLineStyle.Dash:
				return "3 1";
			case ShapeDashedLineStyle.Dot:
				return "1 1";
			case ShapeDashedLineStyle.DashDot:
				return "3 1 1 1";
			case ShapeDashedLineStyle.DashDotDot:
				return "3 1 1 1 1 1";
			case ShapeDashedLineStyle.SquareDot:
				return "2 2";
			case ShapeDashedLineStyle.ShortDash:
				return "2 1";
			case ShapeDashedLineStyle.LongDash:
				return "4 1";
			case ShapeDashedLineStyle.ShortDashDot:
				return "2 1 1 1";
			case ShapeDashedLineStyle.LongDashDot:
				return "4 1 1 1";
			case ShapeDashedLineStyle.LongDashDotDot:
				return "4 1 1 1 1 1";
			default:
				return "";
		}
	}

	/// <summary>
	/// Two invariant decimals, then trimmed: exact 0 gives "0", 0.5 gives ".50", -0.25 gives
	/// "-.25", 12 gives "12" and 1.5 stays "1.50". A nonzero value that rounds to zero, such as
	/// 0.001, gives ".00", because the leading-zero branch runs before the ".00" one.
	/// </summary>
	private static string FormatTwipsDecimal(float value)
	{
		if (value == 0)
		{
			return "0";
		}
		string retValue = value.ToString("F2", CultureInfo.InvariantCulture);
		if (retValue.StartsWith("0."))
		{
			retValue = retValue.Substring(1);
		}
		else if (retValue.StartsWith("-0."))
		{
			retValue = "-" + retValue.Substring(2);
		}
		else if (retValue.EndsWith(".00"))
		{
			retValue = retValue.Substring(0, retValue.Length - 3);
		}

		return retValue;
	}

	/// <summary>
	/// Appends pt to FormatTwipsDecimal's text, so 1.5 gives "1.50pt" and 10 gives "10pt"; zero
	/// stays "0" with no unit.
	/// </summary>
	private static string FormatPointValue(float value)
	{
		if (value == 0)
		{
			return "0";
		}
		return string.Format("{0}pt", FormatTwipsDecimal(value));
	}

	/// <summary>
	/// Multiplies by 20 and rounds with Math.Round's default to-even rule at midpoints, so 12.5
	/// gives "250" and 0.3 gives "6".
	/// </summary>
	private static string ToTwips(float twip)
	{
		return ((int)System.Math.Round(twip * 20f)).ToString();
	}

	/// <summary>
	/// All four zero-padded numeral kinds collapse to decimalZero, so padding width is not kept;
	/// None and unlisted types give none.
	/// </summary>
	private static string ToListNumberFormat(RtfListType type)
	{
		switch (type)
		{
			case RtfListType.ArabicNumeral:
				return "decimal";
			case RtfListType.Bullet:
				return "bullet";
			case RtfListType.LowerLetter:
				return "lowerLetter";
			case RtfListType.UpperLetter:
				return "upperLetter";
			case RtfListType.LowerRomanNumeral:
				return "lowerRoman";
			case RtfListType.UpperRomanNumeral:
				return "upperRoman";
			case RtfListType.EnclosedCircle:
				return "decimalEnclosedCircle";
			case RtfListType.FullWidthBullet:
				return "aiueoFullWidth";
			case RtfListType.OrdinalNumber:
				return "ordinal";
			case RtfListType.OrdinalTextNumber:
				return "ordinalText";
			case RtfListType.CardinalTextNumber:
				return "cardinalText";
			case RtfListType.Zero2ArabicNumeral:
			case RtfListType.Zero3ArabicNumeral:
			case RtfListType.Zero4ArabicNumeral:
			case RtfListType.ZeroArabicNumeral:
				return "decimalZero";
			case RtfListType.None:
			default:
				return "none";
		}
	}

	/// <summary>
	/// Justify maps to both; Undefined and unlisted values give none.
	/// </summary>
	private static string ToJustification(RtfHorizontalAlignment type)
	{
		switch (type)
		{
			case RtfHorizontalAlignment.Undefined:
				return "none";
			case RtfHorizontalAlignment.Left:
				return "left";
			case RtfHorizontalAlignment.Right:
				return "right";
			case RtfHorizontalAlignment.Center:
				return "center";
			case RtfHorizontalAlignment.Justify:
				return "both";
			default:
				return "none";
		}
	}

	/// <summary>
	/// Names mostly follow the member names, but the heavy dotted kinds swap word order:
	/// DotDashHeavy gives dashDotHeavy and DotDotDashHeavy gives dashDotDotHeavy. Unlisted styles
	/// give none.
	/// </summary>
	private static string ToUnderlineName(RtfUnderlineStyle style)
	{
		switch (style)
		{
			case RtfUnderlineStyle.None:
				return "none";
			case RtfUnderlineStyle.Single:
				return "single";
			case RtfUnderlineStyle.ByWord:
				return "words";
			case RtfUnderlineStyle.Double:
				return "double";
			case RtfUnderlineStyle.Dotted:
				return "dotted";
			case RtfUnderlineStyle.Hidden:
				return "hidden";
			case RtfUnderlineStyle.Thick:
				return "thick";
			case RtfUnderlineStyle.Dash:
				return "dash";
			case RtfUnderlineStyle.DashedHeavy:
				return "dashedHeavy";
			case RtfUnderlineStyle.DashLong:
				return "dashLong";
			case RtfUnderlineStyle.DashLongHeavy:
				return "dashLongHeavy";
			case RtfUnderlineStyle.Dot:
				return "dot";
			case RtfUnderlineStyle.DotDash:
				return "dotDash";
			case RtfUnderlineStyle.DotDashHeavy:
				return "dashDotHeavy";
			case RtfUnderlineStyle.DotDotDash:
				return "dotDotDash";
			case RtfUnderlineStyle.DotDotDashHeavy:
				return "dashDotDotHeavy";
			case RtfUnderlineStyle.Wave:
				return "wave";
			case RtfUnderlineStyle.WavyDouble:
				return "wavyDouble";
			case RtfUnderlineStyle.WavyHeavy:
				return "wavyHeavy";
			default:
				return "none";
		}
	}

	/// <summary>
	/// Undefined shares the single case, so WriteTableBorders writes a border with a width but no
	/// style as a single line; None and unlisted styles give none.
	/// </summary>
	private static string ToBorderStyleName(RtfBorderStyle val)
	{
		switch (val)
		{
			case RtfBorderStyle.None:
				return "none";
			case RtfBorderStyle.Undefined:
			case RtfBorderStyle.Single:
				return "single";
			case RtfBorderStyle.DoubleThick:
				return "doubleThick";
			case RtfBorderStyle.Shadowed:
				return "shadowed";
			case RtfBorderStyle.Dotted:
				return "dotted";
			case RtfBorderStyle.Dashed:
				return "dashed";
			case RtfBorderStyle.DashSmall:
				return "dashSmallGap";
			case RtfBorderStyle.Hairline:
				return "hairline";
			case RtfBorderStyle.Triple:
				return "triple";
			case RtfBorderStyle.Double:
				return "double";
			case RtfBorderStyle.DotDash:
				return "dotDash";
			case RtfBorderStyle.DotDotDash:
				return "dotDotDash";
			case RtfBorderStyle.ThickThin:
				return "thickThinSmallGap";
			case RtfBorderStyle.ThinThick:
				return "thinThickSmallGap";
			case RtfBorderStyle.ThinThickThin:
				return "thinThickThinSmallGap";
			case RtfBorderStyle.ThickThinMedium:
				return "thickThinMediumGap";
			case RtfBorderStyle.ThinThickMedium:
				return "thinThickMediumGap";
			case RtfBorderStyle.ThinThickThinMedium:
				return "thinThickThinMediumGap";
			case RtfBorderStyle.ThickThinLarge:
				return "thickThinLargeGap";
			case RtfBorderStyle.ThinThickLarge:
				return "thinThickLargeGap";
			case RtfBorderStyle.ThinThickThinLarge:
				return "thinThickThinLargeGap";
			case RtfBorderStyle.Wavy:
				return "wave";
			case RtfBorderStyle.DoubleWavy:
				return "doubleWave";
			case RtfBorderStyle.DashDotStroked:
				return "dashDotStroked";
			case RtfBorderStyle.Emboss:
				return "threeDEmboss";
			case RtfBorderStyle.Engrave:
				return "threeDEngrave";
			default:
				return "none";
		}
	}

	/// <summary>
	/// Dark members take the thick stripe and cross names and their plain counterparts the thin
	/// ones; other members whose names start with Percent become pctN.
	/// </summary>
	private static string ToPatternName(RtfPatternType pattern)
	{
		switch (pattern)
		{
			case RtfPatternType.Automatic:
				return "clear";
			case RtfPatternType.Solid:
				return "solid";
			case RtfPatternType.DarkHorizontal:
				return "horzStripe";
			case RtfPatternType.DarkVertical:
				return "vertStripe";
			case RtfPatternType.DarkForwardDiagonal:
				return "reverseDiagStripe";
			case RtfPatternType.DarkBackwardDiagonal:
				return "diagStripe";
			case RtfPatternType.DarkCross:
				return "horzCross";
			case RtfPatternType.DarkDiagonalCross:
				return "diagCross";
			case RtfPatternType.Horizontal:
				return "thinHorzStripe";
			case RtfPatternType.Vertical:
				return "thinVertStripe";
			case RtfPatternType.ForwardDiagonal:
				return "thinReverseDiagStripe";
			case RtfPatternType.BackwardDiagonal:
				return "thinDiagStripe";
			case RtfPatternType.Cross:
				return "thinHorzCross";
			case RtfPatternType.DiagonalCross:
				return "thinDiagCross";
			default:
				// The name after the seven-letter Percent prefix is read as a number, underscores
				// becoming decimal points, and truncated: a member named Percent12_5 would give
				// 12.5 and so pct12. A name that fails to parse, or a bare number for a value with
				// no member, gives clear.
				string s = pattern.ToString();
				if (s.StartsWith("Percent"))
				{
					s = s.Substring(7).Replace('_', '.');
					float val;
					try
					{
						val = (int)System.Convert.ToSingle(s, CultureInfo.InvariantCulture);
					}
					catch
					{
						return "clear";
					}
					int gsChannel = (int)val;
					return string.Format("pct{0}", gsChannel);
				}
				return "clear";
		}
	}

	/// <summary>
	/// Around maps to square and TopBottom to topAndBottom; any other value gives the string
	/// default.
	/// </summary>
	private static string ToWrapTypeName(ShapeWrapType value)
	{
		switch (value)
		{
			case ShapeWrapType.Around:
				return "square";
			case ShapeWrapType.Through:
				return "through";
			case ShapeWrapType.Tight:
				return "tight";
			case ShapeWrapType.TopBottom:
				return "topAndBottom";
			default:
				return "default";
		}
	}

	/// <summary>
	/// Both linear shade kinds give gradient and the three centred or shaped kinds gradientRadial;
	/// Background and unlisted values give the lower-cased member name, e.g. background.
	/// </summary>
	private static string ToFillTypeName(FillType value)
	{
		switch (value)
		{
			case FillType.Picture:
				return "frame";
			case FillType.Texture:
				return "tile";
			case FillType.Shade:
			case FillType.ShadeScale:
				return "gradient";
			case FillType.ShadeCenter:
			case FillType.ShadeShape:
			case FillType.ShadeTitle:
				return "gradientRadial";
			case FillType.Solid:
				return "solid";
			case FillType.Background:
			default:
				return value.ToString().ToLower();
		}
	}

	/// <summary>
	/// Gives auto when all four ARGB channels equal autoColor's, whatever the colour's name;
	/// otherwise the hex text from ColorToHtmlHEX.
	/// </summary>
	private static string ToColorValue(Drawing.Color color, Drawing.Color autoColor)
	{
		if (color.A == autoColor.A && color.B == autoColor.B && color.G == autoColor.G && color.R == autoColor.R)
		{
			return "auto";
		}
		return C1WordDocument.ColorToHtmlHEX(color);
	}

	/// <summary>
	/// Invariant text with a leading 0 dropped: 0.5 gives ".5", 1.25 stays "1.25". Unlike
	/// FormatTwipsDecimal there is no two-place rounding, and -0.5 keeps its zero.
	/// </summary>
	private static string FormatDecimalNoLeadingZero(float twip)
	{
		string retValue = twip.ToString(CultureInfo.InvariantCulture);
		if (retValue.StartsWith("0."))
		{
			return retValue.Substring(1);
		}
		return retValue;
	}

	/// <summary>
	/// For ids starting with media or ending in .xml, returns the letters of the last path segment
	/// up to its first digit or dot; any other id gives hyperlink.
	/// </summary>
	private static string GetPartName(string id)
	{
		if (id.StartsWith("media") || id.EndsWith(".xml"))
		{
			StringBuilder result = new StringBuilder();
			// A slash or backslash clears what was collected, so only the last segment counts:
			// media/image12.png gives image, word/header3.xml gives header, styles.xml gives
			// styles, and a segment starting with a digit gives an empty string.
			foreach (char ch in id)
			{
				if (ch == '/' || ch == '\\')
				{
					result.Remove(0, result.Length);
				}
				else if (Char.IsDigit(ch) || ch == '.')
				{
					break;
				}
				else
				{
					result.Append(ch);
				}
			}

			return result.ToString();
		}
		return "hyperlink";
	}

	private static string ToIsoDateTime(DateTime dt)
	{
		// The u format writes universal time as date, space, time and a trailing Z; swapping the
		// space for T gives yyyy-MM-ddTHH:mm:ssZ. ToUniversalTime treats an Unspecified kind as
		// local time.
		StringBuilder result = new StringBuilder(dt.ToUniversalTime().ToString("u"));
		result.Replace(' ', 'T');
		return result.ToString();
	}

	private static string ToImageExtension(ImageEncoding value)
	{
		// Normalising comes first, so only the six kinds tested below get their own extension and
		// anything else gets DEFAULT_IMAGE_EXTENSION.
		value = RtfPicture.NormalizeEncoding(value);
		if (value == ImageEncoding.Tiff)
		{
			return "tiff";
		}
		if (value == ImageEncoding.Ico)
		{
			return "ico";
		}
		if (value == ImageEncoding.Jpeg)
		{
			return "jpeg";
		}
		if (value == ImageEncoding.Png)
		{
			return "png";
		}
		if (value == ImageEncoding.Gif)
		{
			return "gif";
		}
		if (value == ImageEncoding.Bmp)
		{
			return "bmp";
		}
		return DEFAULT_IMAGE_EXTENSION;
	}

	/// <summary>
	/// Single-bit values run from 0x1 to 0x2000 with no member at 0x2. CombinedA is 0x2820,
	/// CombinedB adds Bit0, Bit3 and Bit12 for 0x3829, and CombinedC sets every single bit except
	/// Bit12 for 0x2FFD, so CombinedA lies within both others.
	/// </summary>
	[Flags]
	private enum NamespaceFlags
	{
		Bit0 = 0x1,
		Bit2 = 0x4,
		Bit3 = 0x8,
		Bit4 = 0x10,
		Bit5 = 0x20,
		Bit6 = 0x40,
		Bit7 = 0x80,
		Bit8 = 0x100,
		Bit9 = 0x200,
		Bit10 = 0x400,
		Bit11 = 0x800,
		Bit12 = 0x1000,
		Bit13 = 0x2000,
		CombinedA = Bit5 | Bit11 | Bit13,
		CombinedB = Bit0 | Bit3 | Bit5 | Bit11 | Bit12 | Bit13,
		CombinedC = Bit0 | Bit2 | Bit3 | Bit4 | Bit5 | Bit6 | Bit7 | Bit8 | Bit9 | Bit10 | Bit11 | Bit13
	}
	#endregion


}
