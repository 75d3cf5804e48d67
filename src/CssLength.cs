using System;
using System.ComponentModel;
using System.Globalization;

internal struct CssLength
{
    private readonly CssUnit unit;
    private readonly double value;

    public static readonly CssLength Empty;

    internal const int MaxRawValue = 32767;
    internal const int MinRawValue = -32768;

    static CssLength()
    {
        Empty = new CssLength();
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CssLength"/>.
    /// По умолчанию измерение в пикселах.
    /// </summary>
    /// <param name="value">Размер в пикселах.</param>
    public CssLength(int value)
    {
        if (value < MinRawValue || value > MaxRawValue)
            throw new ArgumentOutOfRangeException("value");
        this.value = value;
        unit = CssUnit.Pixel;
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CssLength"/>.
    /// По умолчанию измерение в пикселах.
    /// </summary>
    /// <param name="value">Размер в пикселах.</param>
    public CssLength(double value)
    {
        if (value < MinRawValue || value > MaxRawValue)
            throw new ArgumentOutOfRangeException("value");
        this.value = (int)value;
        unit = CssUnit.Pixel;
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CssLength"/>.
    /// </summary>
    /// <param name="value">Размер.</param>
    /// <param name="type">Единицы измерения.</param>
    public CssLength(double value, CssUnit type)
    {
        if (value < MinRawValue || value > MaxRawValue)
            throw new ArgumentOutOfRangeException("value");
        if (type == CssUnit.Pixel)
            this.value = (int)value;
        else
            this.value = value;
        unit = type;
    }


    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CssLength"/>.
    /// Значение размера имеет строковое представление в текущей культуре (по умолчанию измерение в пикселах), <example>50px</example>.
    /// Можно указать только число: <example>50</example>.
    /// </summary>
    /// <param name="s">Значение представленное в строковом виде.</param>
    public CssLength(string s) : this(s, CultureInfo.CurrentCulture, CssUnit.Pixel)
    {
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CssLength"/>.
    /// </summary>
    /// <param name="s">Значение представленное в строковом виде.</param>
    /// <param name="cultureInfo">Культура идентифицирующая строку.</param>
    public CssLength(string s, CultureInfo cultureInfo) : this(s, cultureInfo, CssUnit.Pixel)
    {
    }

    internal CssLength(string s, CultureInfo cultureInfo, CssUnit defaultUnit)
    {
        if (string.IsNullOrEmpty(s))
        {
            value = 0;
            unit = default(CssUnit);
            return;
        }

        if (cultureInfo == null)
            cultureInfo = CultureInfo.CurrentCulture;

        string text = s.Trim().ToLower(CultureInfo.InvariantCulture);
        int length = text.Length;
        int num = -1;
        for (int i = 0; i < length; i++)
        {
            char c2 = text[i];
            if (((c2 < '0') || (c2 > '9')) && ((c2 != '-') && (c2 != '+') && (c2 != '.') && (c2 != ',')))
                break;
            num = i;
        }
        if (num == -1)
            throw new FormatException("UnitParseNoDigits");
        if (num < length - 1)
            unit = ParseUnit(text.Substring(num + 1).Split(new char[] { '\r', ' ', '\n', '\t', ':' })[0]);
        else
            unit = defaultUnit;

        string number = text.Substring(0, num + 1);
        float num2;
        if (!TryParseNumber(number, cultureInfo, out num2) && (ReferenceEquals(cultureInfo, CultureInfo.CurrentCulture) || !TryParseNumber(number, CultureInfo.CurrentCulture, out num2)))
            throw new FormatException("UnitParseNumericPart");


        value = num2;
        if (unit == CssUnit.Pixel)
            value = (int)value;

        if (value < -99999.9 || value > 99999.9)
            throw new ArgumentOutOfRangeException("value");
    }

    /// <summary>
    /// Неявное приведение типа <see cref="CssLength"/> из int.
    /// По умолчанию измерение в пикселах.
    /// </summary>
    /// <param name="n">Значение приводимое в <see cref="CssLength"/>.</param>
    public static implicit operator CssLength(int n)
    {
        return new CssLength(n);
    }

    private static bool TryParseNumber(string text, CultureInfo culture, out float result)
    {
        result = -1f;
        try
        {
            TypeConverter singleConverter = new SingleConverter();
            result = (float)singleConverter.ConvertFromString(null, culture, text);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Индикатор того, что размер установлен в авто.
    /// </summary>
    public bool IsPixel
    {
        get
        {
            if (unit == CssUnit.Pixel)
                return value <= 0;
            else
                return unit == default(CssUnit);
        }
    }

    /// <summary>
    /// Единицы измерения размера.
    /// </summary>
    public CssUnit Unit
    {
        get
        {
            if (IsPixel)
                return CssUnit.Pixel;
            else
                return unit;
        }
    }

    /// <summary>
    /// Значение размера.
    /// </summary>
    public double Value
    {
        get
        {
            return value;
        }
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current self.</returns>
    public override int GetHashCode()
    {
        return unit.GetHashCode() ^ value.GetHashCode();
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified object.
    /// </summary>
    /// <param name="obj">An object to compare with this instance.</param>
    /// <returns>true if value represents the value of this instance; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null || !(obj is CssLength))
        {
            return false;
        }

        CssLength other = (CssLength)obj;
        return other.unit == unit && other.value == value;
    }

    /// <summary>
    /// Compares two values for equality.
    /// </summary>
    /// <param name="left">The value to the left of the equality operator.</param>
    /// <param name="right">The value to the right of the equality operator.</param>
    /// <returns>true if left and right are equal; otherwise, false.</returns>
    public static bool operator ==(CssLength left, CssLength right)
    {
        return left.unit == right.unit && left.value == right.value;
    }

    /// <summary>
    /// Compares two values for inequality.
    /// </summary>
    public static bool operator !=(CssLength left, CssLength right)
    {
        return left.unit != right.unit || left.value != right.value;
    }

    private static string GetUnitSuffix(CssUnit unit)
    {
        switch (unit)
        {
            case CssUnit.Pixel:
                return "px";
            case CssUnit.Point:
                return "pt";
            case CssUnit.Pica:
                return "pc";
            case CssUnit.Inch:
                return "in";
            case CssUnit.Millimeter:
                return "mm";
            case CssUnit.Centimeter:
                return "cm";
            case CssUnit.Percentage:
                return "%";
            case CssUnit.Em:
                return "em";
            case CssUnit.Ex:
                return "ex";
            default:
                return string.Empty;
        }
    }


    private static CssUnit ParseUnit(string text)
    {
        text = text.Split(new char[] { ' ', '!' })[0];
        if (string.IsNullOrEmpty(text))
            return CssUnit.Pixel;
        if (text.Equals("px"))
            return CssUnit.Pixel;
        if (text.Equals("pt"))
            return CssUnit.Point;
        if (text.Equals("%"))
            return CssUnit.Percentage;
        if (text.Equals("pc"))
            return CssUnit.Pica;
        if (text.Equals("in"))
            return CssUnit.Inch;
        if (text.Equals("mm"))
            return CssUnit.Millimeter;
        if (text.Equals("cm"))
            return CssUnit.Centimeter;
        if (text.Equals("em"))
            return CssUnit.Em;
        if (text.Equals("vh"))
            return CssUnit.Em;
        if (text.Equals("vw"))
            return CssUnit.Em;
        if (text.Equals("vmax"))
            return CssUnit.Em;
        if (text.Equals("vmin"))
            return CssUnit.Em;
        if (text.Equals("rem"))
            return CssUnit.Em;
        if (text.Equals("ex"))
            return CssUnit.Ex;
        throw new ArgumentOutOfRangeException("value");
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CssLength"/>.
    /// Значение размера имеет строковое представление в текущей культуре (по умолчанию измерение в пикселах), <example>50px</example>.
    /// Можно указать только число: <example>50</example>.
    /// </summary>
    /// <param name="s">Значение представленное в строковом виде.</param>
    /// <returns>Значение размера.</returns>
    public static CssLength Parse(string s)
    {
        return new CssLength(s, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CssLength"/>.
    /// </summary>
    /// <param name="s">Значение представленное в строковом виде.</param>
    /// <param name="cultureInfo">Культура идентифицирующая строку.</param>
    /// <returns>Значение размера.</returns>
    public static CssLength ParseWithCulture(string s, CultureInfo cultureInfo)
    {
        return new CssLength(s, cultureInfo);
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CssLength"/>.
    /// В процентах.
    /// </summary>
    /// <param name="value">Размер в процентах.</param>
    /// <returns>Значение размера.</returns>
    public static CssLength FromPercent(double value)
    {
        return new CssLength(value, CssUnit.Percentage);
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CssLength"/>.
    /// По умолчанию измерение в пикселах.
    /// </summary>
    /// <param name="value">Размер в пикселах.</param>
    /// <returns>Значение размера.</returns>
    public static CssLength FromPixels(int value)
    {
        return new CssLength(value);
    }

    /// <summary>
    /// Создает экземпляр <see cref="CssLength"/> в типографских пунктах.
    /// </summary>
    /// <param name="value">Размер в пунктах.</param>
    /// <returns>Размер в пунктах.</returns>
    public static CssLength FromPoints(int value)
    {
        return new CssLength(value, CssUnit.Point);
    }

    /// <summary>
    /// Создает строковое представление размера.
    /// </summary>
    /// <returns>Строка представляющая размер.</returns>
    public override string ToString()
    {
        return ToStringWith(CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Создает строковое представление размера, используя указанный поставщик форматов
    /// </summary>
    /// <param name="formatProvider">Системный объект, предоставляющий методы форматирования.</param>
    /// <returns>Строка представляющая размер.</returns>
    public string ToStringWith(CultureInfo formatProvider)
    {
        return FormatWith(formatProvider);
    }

    /// <summary>
    /// Создает строковое представление размера, используя указанный поставщик форматов
    /// </summary>
    /// <param name="formatProvider">Системный объект, предоставляющий методы форматирования.</param>
    /// <returns>Строка представляющая размер.</returns>
    public string FormatWith(IFormatProvider formatProvider)
    {
        if (IsPixel)
            return string.Empty;
        string text;
        if (unit == CssUnit.Pixel)
            text = ((int)value).ToString(formatProvider);
        else
            text = ((float)value).ToString(formatProvider);
        return string.Concat(text, GetUnitSuffix(unit));
    }
}
