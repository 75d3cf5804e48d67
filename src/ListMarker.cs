/*
 * Builds the marker text for one list item from the owning list's style and the item's number.
 * Bullet styles get a one-character symbol drawn in a smaller symbol font; numbered styles get
 * decimal, alphabetic or Roman text followed by a period. The marker is right-aligned so
 * OrderedList can widen it and leave its text ending just before the item.
 */
#pragma warning disable 1591, 169
using System;
using System.Text;
using C1.Util;

// A Box class that is represent the bullet or number of a list item
internal class ListMarker : StyleBox
{
    private const string DiscSymbol = "l";
    private const string SquareSymbol = "n";
    private const string CircleSymbol = "¡";

    public ListMarker(OrderedList list, int number)
      : base(list.RootBox, (string)null)
    {
        // The style is right-aligned, so when OrderedList widens the marker, its text ends next to
        // the item.
        TextStyle2 style = BoxFactory.CreateStyle((Entry)list);
        style.HorizontalPosition = HorizontalAlignment.Right;
        bool flag = false;
        // A style outside these cases leaves Text unset and uses the plain style.
        switch (list.ListStyle)
        {
            case ListMarkerStyle.None:
                base.Text = (string)null;
                break;
            case ListMarkerStyle.Square:
                flag = true;
                base.Text = "n";
                break;
            case ListMarkerStyle.Circle:
                flag = true;
                base.Text = "¡";
                break;
            case ListMarkerStyle.Disc:
                flag = true;
                base.Text = "l";
                break;
            case ListMarkerStyle.Decimal:
                base.Text = string.Format("{0}.", (object)number);
                break;
            case ListMarkerStyle.LowerAlpha:
                base.Text = string.Format("{0}.", (object)ListMarker.ToAlpha(number, 'a'));
                break;
            case ListMarkerStyle.UpperAlpha:
                base.Text = string.Format("{0}.", (object)ListMarker.ToAlpha(number, 'A'));
                break;
            case ListMarkerStyle.LowerRoman:
                base.Text = string.Format("{0}.", (object)ListMarker.ToRoman(number).ToLower());
                break;
            case ListMarkerStyle.UpperRoman:
                base.Text = string.Format("{0}.", (object)ListMarker.ToRoman(number));
                break;
        }
        if (flag)
        {
            // Bullet symbols use the Wingdings font at two thirds of the list font size, for
            // example size 8 for a list at size 12, bottom-aligned, with the height cut by a fifth
            // of the symbol font height.
            C1.Util.Font font = Entry.FontOf((Entry)list);
            this.RootBox = style.CloneFor(list, false);
            this.RootBox.Font = new C1.Util.Font("Wingdings", 2f * font.Size / 3f);
            this.RootBox.VerticalPosition = VerticalAlignment.Bottom;
            this.LayoutHeight = font.Height - this.RootBox.Font.Height / 5f;
        }
        else
            this.RootBox = style;
    }

    /// <summary>
    /// Bijective base 26: each pass drops one before taking the remainder, so 1 gives "a", 26 gives
    /// "z", 27 gives "aa" and 28 gives "ab" (27 % 26 = 1 gives "b", then 27 / 26 = 1 gives "a").
    /// Values below 1 come back as digits, so 0 gives "0".
    /// </summary>
    private static string ToAlpha(int value, char first)
    {
        if (value < 1)
            return value.ToString();
        StringBuilder stringBuilder = new StringBuilder();
        while (value > 0)
        {
            --value;
            stringBuilder.Insert(0, (char)(first + value % 26));
            value /= 26;
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Takes the thousands, hundreds, tens and units digits in turn and appends the table entry for
    /// each nonzero digit; 1994 gives "M", "CM", "XC", "IV", that is "MCMXCIV". Values outside 1 to
    /// 5999 come back as plain digits, which also keeps the null thousands entries out of reach.
    /// </summary>
    private static string ToRoman(int value)
    {
        if (value < 1 || value >= 6000)
            return value.ToString();
        StringBuilder stringBuilder = new StringBuilder(15);
        for (int index = 0; index < 4; ++index)
        {
            int num1 = (int)Math.Pow(10.0, (double)(3 - index));
            int num2 = value / num1;
            value -= num2 * num1;
            if (num2 > 0)
                stringBuilder.Append(ListMarker.RomanDigits[num2 - 1, index]);
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Row is the digit minus one and column is the place: thousands, hundreds, tens, units. The
    /// thousands column stops at five, which matches the 5999 limit in ToRoman.
    /// </summary>
    private static string[,] RomanDigits = new string[9, 4]
    {
  {
    "M",
    "C",
    "X",
    "I"
  },
  {
    "MM",
    "CC",
    "XX",
    "II"
  },
  {
    "MMM",
    "CCC",
    "XXX",
    "III"
  },
  {
    "MMMM",
    "CD",
    "XL",
    "IV"
  },
  {
    "MMMMM",
    "D",
    "L",
    "V"
  },
  {
    (string) null,
    "DC",
    "LX",
    "VI"
  },
  {
    (string) null,
    "DCC",
    "LXX",
    "VII"
  },
  {
    (string) null,
    "DCCC",
    "LXXX",
    "VIII"
  },
  {
    (string) null,
    "CM",
    "XC",
    "IX"
  }
    };
}
