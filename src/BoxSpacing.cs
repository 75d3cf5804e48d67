/*
 * Holds four float side widths and applies them to rectangles. Offset and Mirror return new
 * values; Deflate moves a rectangle's origin inward and shrinks it, and Inflate moves it outward
 * and grows it, each with a mirror flag choosing which side shifts X. Equality compares the four
 * floats exactly, the hash rounds them to twentieths, and ToString emits the same one-, two- or
 * four-value shapes that ThicknessConverter formats.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

/// <summary>
/// Represents the spacing around the four sides of a box.
/// </summary>
/// <threadsafety static="true" instance="false"/>
internal struct BoxSpacing
{
  private float left;
  private float top;
  private float right;
  private float bottom;
  /// <summary>
  /// Never assigned, so it keeps the default all-zero value; Empty returns a copy of it.
  /// </summary>
  private static BoxSpacing empty;

  /// <summary>
  /// Initializes a new instance of the <see cref="BoxSpacing"/> class.
  /// </summary>
  /// <param name="left">The left padding.</param>
  /// <param name="top">The top padding.</param>
  /// <param name="right">The right padding.</param>
  /// <param name="bottom">The bottom padding.</param>
  public BoxSpacing(float left, float top, float right, float bottom)
  {
    this.left = left;
    this.top = top;
    this.right = right;
    this.bottom = bottom;
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="BoxSpacing"/> class.
  /// </summary>
  /// <param name="horizontal">Horizontal padding (left and right).</param>
  /// <param name="vertical">Vertical padding (top and bottom).</param>
  public BoxSpacing(float horizontal, float vertical) : this(horizontal, vertical, horizontal, vertical)
  { }

  /// <summary>
  /// Initializes a new instance of the <see cref="BoxSpacing"/> class.
  /// </summary>
  /// <param name="all">The padding.</param>
  public BoxSpacing(float all) : this(all, all, all, all)
  { }

  /// <summary>
  /// Gets a default padding.
  /// </summary>
  /// <value>A <see cref="BoxSpacing"/> with left, right, top and bottom padding set to 0.</value>
  public static BoxSpacing Empty { get { return empty; } }

  /// <summary>
  /// Gets or sets the left padding.
  /// </summary>
  /// <returns>The left padding.</returns>
  [DefaultValue(0)]
  public float Left
  {
    get { return left; }
    set
    {
      left = value;
    }
  }

  /// <summary>
  /// Gets or sets the top padding.
  /// </summary>
  /// <returns>The top padding.</returns>
  [DefaultValue(0)]
  public float Top
  {
    get { return top; }
    set
    {
      top = value;
    }
  }

  /// <summary>
  /// Gets or sets the right padding.
  /// </summary>
  /// <returns>The right padding.</returns>
  [DefaultValue(0)]
  public float Right
  {
    get { return right; }
    set
    {
      right = value;
    }
  }

  /// <summary>
  /// Gets or sets the bottom padding.
  /// </summary>
  /// <returns>The bottom padding.</returns>
  [DefaultValue(0)]
  public float Bottom
  {
    get { return bottom; }
    set
    {
      bottom = value;
    }
  }

  /// <summary>
  /// Checks whether this object has default padding values, i.e. left, top, right, bottom are 0.
  /// </summary>
  /// <returns>true if current padding is default; false otherwise.</returns>
  [Browsable(false)]
  public bool IsZero
  {
    // Negative sides count as zero here. Example: (-1,0,0,0) is zero, and (0,0,0.5,0) is not.
    get { return (left <= 0f) && (right <= 0f) && (top <= 0f) && (bottom <= 0f); }
  }

  /// <summary>
  /// Gets the vertical padding (the sum of top and bottom padding).
  /// </summary>
  /// <returns>The vertical padding value.</returns>
  [Browsable(false)]
  public float Vertical
  {
    get { return top + bottom; }
  }

  /// <summary>
  /// Gets the horizontal padding (the sum of left and right padding).
  /// </summary>
  /// <returns>The horizontal padding value.</returns>
  [Browsable(false)]
  public float Horizontal
  {
    get { return left + right; }
  }

  public BoxSpacing Offset(float horizontal, float vertical)
  {
    // Adds horizontal to both left and right and vertical to both top and bottom, returning a new
    // value and leaving this one unchanged. Example: (1,2,3,4).Offset(1,1) gives (2,3,4,5).
    return new BoxSpacing(left + horizontal, top + vertical, right + horizontal, bottom + vertical);
  }

  /// <summary>
  /// Increases each padding value by <paramref name="amount"/> length unit.
  /// </summary>
  /// <param name="amount">The padding increase value.</param>
  /// <returns>Inflated Padding value.</returns>
  public BoxSpacing OffsetAll(float amount)
  {
    return this.Offset(amount, amount);
  }

  /// <summary>
  /// Applies the padding to a RectangleF.
  /// </summary>
  /// <param name="rect">The RectangleF.</param>
  /// <param name="mirror">if set to <c>true</c> [mirror].</param>
  /// <returns>The inflated RectangleF.</returns>
  public RectangleF Inflate(RectangleF rect, bool mirror = false)
  {
    // Width and height grow by both sides. X moves left by left, or by right when mirrored, and Y
    // moves up by top, undoing Deflate. Example: rect (10,10,100,50) with sides (2,3,5,4) gives
    // (8,7,107,57), or (5,7,107,57) mirrored.
    if (mirror)
    {
      rect.X -= right;
    }
    else
    {
      rect.X -= left;
    }
    rect.Y -= top;
    rect.Width += (left + right);
    rect.Height += (top + bottom);
    return rect;
  }

  /// <summary>
  /// Adjusts a RectangleF by the current padding.
  /// </summary>
  /// <param name="rect">The RectangleF to adjust.</param>
  /// <param name="mirror">if set to <c>true</c>, the padding is mirrored.</param>
  /// <returns>The adjusted RectangleF.</returns>
  public RectangleF Deflate(RectangleF rect, bool mirror = false)
  {
    // X moves right by left, or by right when mirrored. Example: rect (10,10,100,50) with sides
    // (2,3,5,4) gives (12,13,93,43), or (15,13,93,43) mirrored. Sides larger than the rectangle
    // leave a negative size.
    if (mirror)
    {
      rect.X += right;
    }
    else
    {
      rect.X += left;
    }
    rect.Y += top;
    rect.Width -= (left + right);
    rect.Height -= (top + bottom);
    return rect;
  }

  /// <summary>
  /// Returns a new padding with left and right switched.
  /// </summary>
  /// <returns>Padding with switched values.</returns>
  public BoxSpacing Mirror()
  {
    // Top and bottom keep their places; only left and right swap.
    return new BoxSpacing(right, top, left, bottom);
  }

  /// <summary>
  /// Converts a specified <see cref="int"/> value to a <see cref="BoxSpacing"/>.
  /// </summary>
  /// <param name="width">The width to convert.</param>
  /// <returns>The <see cref="BoxSpacing"/> that was converted.</returns>
  public static implicit operator BoxSpacing(int width)
  {
    // Lets an int stand for equal sides, so 3 becomes (3,3,3,3).
    return new BoxSpacing(width);
  }

  /// <summary>
  /// Serves as the default hash function. 
  /// </summary>
  /// <returns>The hash code for the object.</returns>
  public override int GetHashCode()
  {
    // Each side is scaled by 20 and rounded, and the four results are rotated by different bit
    // counts and combined with XOR. Sides closer than about 0.025 can share a hash; equal values
    // always round alike. Example: left 1.5 becomes 30.
    var leftHash = (int)Math.Round(this.left * 20f);
    var topHash = (int)Math.Round(this.top * 20f);
    var rightHash = (int)Math.Round(this.right * 20f);
    var bottomHash = (int)Math.Round(this.bottom * 20f);
    return leftHash ^ (topHash << 13 | topHash >> 19) ^ (rightHash << 26 | rightHash >> 6) ^ (bottomHash << 7 | bottomHash >> 25);
  }

  /// <summary>
  /// Returns a value indicating whether this padding value is equal to
  /// another object or padding value.
  /// </summary>
  /// <param name="obj">The object or padding value to compare to.</param>
  /// <returns><c>true</c> if the object or padding value are equal; otherwise, <c>false</c>.</returns>
  public override bool Equals(object obj)
  {
    if (obj is BoxSpacing)
    {
      var t = (BoxSpacing)obj;
      // Only a boxed BoxSpacing can be equal. Sides are compared with exact float equality, so
      // values that differ in the last bit are unequal.
      return t.Left == this.left && t.Top == this.top && t.Right == this.right && t.Bottom == this.bottom;
    }
    return false;
  }

  /// <summary>
  /// Tests whether two specified <see cref="BoxSpacing"/> are equal.
  /// </summary>
  /// <param name="t1">A padding value.</param>
  /// <param name="t2">A padding value.</param>
  /// <returns><c>true</c> if t1 has the same padding values as t2; otherwise, <c>false</c>.</returns>
  public static bool operator ==(BoxSpacing t1, BoxSpacing t2)
  {
    // Boxes t2 and calls Equals, so == and != use the same exact comparison.
    return t1.Equals(t2);
  }

  /// <summary>
  /// Tests whether two specified <see cref="BoxSpacing"/> are different.
  /// </summary>
  /// <param name="t1">A padding value.</param>
  /// <param name="t2">A padding value.</param>
  /// <returns><c>true</c> if t1 has different left, top, right and bottom padding values from t2; otherwise, <c>false</c>.</returns>
  public static bool operator !=(BoxSpacing t1, BoxSpacing t2)
  {
    return !t1.Equals(t2);
  }

  /// <summary>
  /// Converts the current padding into a string of one, two or four values.
  /// </summary>
  /// <returns>The string representation of this object.</returns>
  public override string ToString()
  {
    var culture = System.Globalization.CultureInfo.InvariantCulture;
    // The invariant list separator is a comma, so values are joined by ", ".
    string sep = (culture.TextInfo.ListSeparator + " ");
    string[] parts;
    // Example: (2,2,2,2) gives "2", (4,1,4,1) gives "4, 1" as left and top, and (1,2,3,4) gives
    // "1, 2, 3, 4".
    if (left == right && left == top && left == bottom)
    {
      parts = new string[1];
      parts[0] = left.ToString(culture);
    }
    else if (left == right && top == bottom)
    {
      parts = new string[2];
      parts[0] = left.ToString(culture);
      parts[1] = top.ToString(culture);
    }
    else
    {
      parts = new string[4];
      parts[0] = left.ToString(culture);
      parts[1] = top.ToString(culture);
      parts[2] = right.ToString(culture);
      parts[3] = bottom.ToString(culture);
    }
    return string.Join(sep, parts);
  }
}
