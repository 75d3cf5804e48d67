/*
 * Declares internal contracts and enumerations shared across the program: product information,
 * drawing and entry hosting, text segmentation classes, RTF tokens and shape types, none with
 * behavior of its own. The global alias lets every file write AutoShapeType for Code. Several
 * enums give one number more than one name; those names compare equal, and converting such a value
 * to a string yields one of its names without saying which.
 */
global using AutoShapeType = Code;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Covariant in TProduct, so an IProductInfo of a derived product type can stand where a base
/// product type is expected. TProduct must derive from ProductBase and have a public parameterless
/// constructor.
/// </summary>
internal interface IProductInfo<out TProduct> where TProduct : ProductBase, new()
{
    TProduct Product { get; }
    string ProductName { get; }
    string ProductCode { get; }
    bool IsTrial { get; }
    bool IsRegistered { get; set; }
    bool IsValid { get; }
    DateTime BaseDate { get; }
}

/// <summary>
/// Off is 0, so it is the value an uninitialized DisplayMode holds.
/// </summary>
internal enum DisplayMode
{
    Off = 0,
    On = 1,
    Auto = 2,
    Manual = 3,
    Hover = 4,
    Press = 5,
}

/// <summary>
/// Numbering starts at 1, so default(AlignKind) is 0, which no member names; a switch over it needs
/// a default branch to cover that value.
/// </summary>
internal enum AlignKind
{
    Left = 1,
    Center = 2,
    Right = 3,
    Justify = 4,
}

/// <summary>
/// A mutable struct: copies are independent, so setting Width on a copy, such as one read from a
/// property, leaves the original unchanged.
/// </summary>
internal struct Dimensions
{
    internal int Width;
    internal int Height;
}

/// <summary>
/// The drawing contract inherited by IItemHolder, IStyled, IHasBorder, IHasShading, IEntryStore and
/// IEntryOwner; DrawIn takes float bounds.
/// </summary>
internal interface IDrawable
{
    void Draw();
    void DrawIn(RectangleF rect);
}

internal enum Direction
{
    Up = 0,
    Down = 1,
    Left = 2,
    Right = 3,
}

/// <summary>
/// Items has only a getter but returns a mutable List, so callers can add or remove entries without
/// replacing the list.
/// </summary>
internal interface IItemHolder : IDrawable
{
    List<Entry> Items { get; }
}

internal interface IStyled : IDrawable
{
    Style Style { get; }
}

internal interface IHasBorder : IDrawable
{
    Border Border { get; }
}

internal interface IHasShading : IDrawable
{
    IBlockContent Shading { get; }
}

/// <summary>
/// Values combine bitwise, so After | Before is 3. Because None is 0, HasFlag(None) is true for
/// every value; test for None by equality instead.
/// </summary>
[Flags]
internal enum PageBreakFlags
{
    None = 0,
    After = 1,
    Before = 2,
}

/// <summary>
/// Byte-backed, so each value takes one byte and only 0 to 255 can be stored.
/// </summary>
internal enum TextSize : byte
{
    Normal = 0,
    Small = 1,
    Large = 2,
}

/// <summary>
/// The numbers follow neither declaration order nor a start at 0: Pixel is 1 and Millimeter is 5.
/// Any code that converts stored numbers to this type depends on these exact values.
/// </summary>
internal enum CssUnit
{
    Centimeter = 6,
    Em = 8,
    Ex = 9,
    Inch = 4,
    Millimeter = 5,
    Percentage = 7,
    Pica = 3,
    Pixel = 1,
    Point = 2,
}

/// <summary>
/// Byte-backed; the names match the Unicode East Asian Width property values, with Ambiguous as 0.
/// </summary>
internal enum EastAsianWidth : byte
{
    Ambiguous = 0,
    Fullwidth = 1,
    Halfwidth = 2,
    Neutral = 3,
    Narrow = 4,
    Wide = 5,
}

/// <summary>
/// Byte-backed; the names match the Unicode grapheme cluster break property values, with Other and
/// Zwj numbered last as 16 and 17.
/// </summary>
internal enum GraphemeBreak : byte
{
    Control = 0,
    CR = 1,
    EBase = 2,
    EBaseGaz = 3,
    EModifier = 4,
    Extend = 5,
    GlueAfterZwj = 6,
    L = 7,
    LF = 8,
    LV = 9,
    LVT = 10,
    Prepend = 11,
    RegionalIndicator = 12,
    SpacingMark = 13,
    T = 14,
    V = 15,
    Other = 16,
    Zwj = 17,
}

/// <summary>
/// Byte-backed; the names match the Unicode word break property values, with Other and Zwj numbered
/// last as 20 and 21.
/// </summary>
internal enum WordBreak : byte
{
    CR = 0,
    DoubleQuote = 1,
    EBase = 2,
    EBaseGaz = 3,
    EModifier = 4,
    ExtendNumLet = 5,
    Extend = 6,
    Format = 7,
    GlueAfterZwj = 8,
    HebrewLetter = 9,
    Katakana = 10,
    ALetter = 11,
    LF = 12,
    MidNumLet = 13,
    MidLetter = 14,
    MidNum = 15,
    Newline = 16,
    Numeric = 17,
    RegionalIndicator = 18,
    SingleQuote = 19,
    Other = 20,
    Zwj = 21,
}

/// <summary>
/// StepN equals N for 0 to 10. Casting any other int, such as (Step)11, gives an unnamed value
/// without an exception, and Enum.IsDefined returns false for it.
/// </summary>
internal enum Step
{
    Step0 = 0,
    Step1 = 1,
    Step2 = 2,
    Step3 = 3,
    Step4 = 4,
    Step5 = 5,
    Step6 = 6,
    Step7 = 7,
    Step8 = 8,
    Step9 = 9,
    Step10 = 10,
}

internal enum BorderCollapseMode
{
    Separate = 0,
    Collapse = 1,
    Inherit = 2,
}

internal enum LineBreakMode
{
    Normal = 0,
    BreakAll = 1,
    KeepAll = 2,
}

/// <summary>
/// Combines IEntryHost and drawing with an entry list. Entries returns a mutable List alongside
/// Add, and Depth and IsDirty are read-write, so implementations hold them as state.
/// </summary>
internal interface IEntryStore : IEntryHost, IDrawable
{
    List<Entry> Entries { get; }
    int Depth { get; set; }
    bool IsDirty { get; set; }
    void Add(Entry entry);
    void Set(string name, TextStyle2 style);
}

internal enum InputType
{
    Text = 0,
    Password = 1,
    Radio = 2,
    Checkbox = 3,
    Hidden = 4,
    Submit = 5,
    Reset = 6,
    Image = 7,
}

/// <summary>
/// Decimal through UpperRoman (1 to 5) come before Disc, Circle and Square (6 to 8), so a range
/// test such as value &gt;= Disc depends on this order being kept.
/// </summary>
internal enum ListMarkerStyle
{
    None = 0,
    Decimal = 1,
    LowerAlpha = 2,
    UpperAlpha = 3,
    LowerRoman = 4,
    UpperRoman = 5,
    Disc = 6,
    Circle = 7,
    Square = 8,
    Level9 = 9,
}

/// <summary>
/// Reaches its IEntryStore through Store, while sharing the host and drawing members that the store
/// also has.
/// </summary>
internal interface IEntryOwner : IEntryHost, IDrawable
{
    IEntryStore Store { get; }
}

internal enum RtfTokenKind : byte
{
    None = 0,
    NewLine = 1,
    Semicolon = 2,
    Group = 3,
    IgnorableGroup = 4,
    ControlWord = 5,
    ValuedControlWord = 6,
    Text = 7,
    UnicodeSkipCount = 8,
}

internal enum Mode
{
    Mode0 = 0,
    Mode1 = 1,
    Mode2 = 2,
    Mode3 = 3,
}

/// <summary>
/// Members are listed out of numeric order, and each name ends in its own value. With 47 members
/// and none at 0, default(Locale) is unnamed, and Enum.IsDefined tells named values from the rest.
/// </summary>
internal enum Locale
{
    Locale1024 = 1024,
    Locale1052 = 1052,
    Locale1025 = 1025,
    Locale1057 = 1057,
    Locale2067 = 2067,
    Locale2060 = 2060,
    Locale1046 = 1046,
    Locale1026 = 1026,
    Locale1027 = 1027,
    Locale1050 = 1050,
    Locale1029 = 1029,
    Locale1030 = 1030,
    Locale1043 = 1043,
    Locale3081 = 3081,
    Locale2057 = 2057,
    Locale1033 = 1033,
    Locale1035 = 1035,
    Locale1036 = 1036,
    Locale3084 = 3084,
    Locale1031 = 1031,
    Locale1032 = 1032,
    Locale1037 = 1037,
    Locale1038 = 1038,
    Locale1039 = 1039,
    Locale1040 = 1040,
    Locale1041 = 1041,
    Locale1042 = 1042,
    Locale1044 = 1044,
    Locale2068 = 2068,
    Locale1045 = 1045,
    Locale2070 = 2070,
    Locale1047 = 1047,
    Locale1048 = 1048,
    Locale1049 = 1049,
    Locale2074 = 2074,
    Locale2052 = 2052,
    Locale1051 = 1051,
    Locale1034 = 1034,
    Locale2058 = 2058,
    Locale1053 = 1053,
    Locale4108 = 4108,
    Locale2055 = 2055,
    Locale2064 = 2064,
    Locale1054 = 1054,
    Locale1028 = 1028,
    Locale1055 = 1055,
    Locale1056 = 1056,
}

internal enum FieldPart
{
    None = 0,
    Begin = 1,
    Separate = 2,
    End = 3,
    Instruction = 4,
    Result = 5,
}

/// <summary>
/// Submit takes a batch of values, while Fetch hands back one value through an out parameter that
/// every implementation must assign before returning.
/// </summary>
internal interface IDataSink
{
    void Submit(string[] values);
    void Fetch(out string value);
}

/// <summary>
/// Adds non-generic IEnumerable to IRtfContent, so items enumerate as object; TryAdd takes an
/// RtfReader and returns a bool.
/// </summary>
internal interface IRtfItemList : C1.Word.Objects.IRtfContent, IEnumerable
{
    bool TryAdd(RtfReader reader);
}

/// <summary>
/// ushort-backed flags with single-bit values 1 to 64, so combinations span 0 to 127; Flag1 | Flag4
/// is 5, and 0 has no name.
/// </summary>
[Flags]
internal enum Flags2 : ushort
{
    Flag1 = 1,
    Flag2 = 2,
    Flag4 = 4,
    Flag8 = 8,
    Flag16 = 16,
    Flag32 = 32,
    Flag64 = 64,
}

/// <summary>
/// ushort-backed; 1 has no name, so (Tag)1 is legal but Enum.IsDefined returns false for it.
/// </summary>
internal enum Tag : ushort
{
    Tag0 = 0,
    Tag2 = 2,
    Tag3 = 3,
}

/// <summary>
/// Every number from 0 to 202, plus 65535, has an ItemN name. The block below adds aliases at the
/// same numbers, so Item1 and Rectangle are one value and compare equal.
/// </summary>
internal enum Code
{
    Item0 = 0,
    Item1 = 1,
    Item2 = 2,
    Item3 = 3,
    Item4 = 4,
    Item5 = 5,
    Item6 = 6,
    Item7 = 7,
    Item8 = 8,
    Item9 = 9,
    Item10 = 10,
    Item11 = 11,
    Item12 = 12,
    Item13 = 13,
    Item14 = 14,
    Item15 = 15,
    Item16 = 16,
    Item17 = 17,
    Item18 = 18,
    Item19 = 19,
    Item20 = 20,
    Item21 = 21,
    Item22 = 22,
    Item23 = 23,
    Item24 = 24,
    Item25 = 25,
    Item26 = 26,
    Item27 = 27,
    Item28 = 28,
    Item29 = 29,
    Item30 = 30,
    Item31 = 31,
    Item32 = 32,
    Item33 = 33,
    Item34 = 34,
    Item35 = 35,
    Item36 = 36,
    Item37 = 37,
    Item38 = 38,
    Item39 = 39,
    Item40 = 40,
    Item41 = 41,
    Item42 = 42,
    Item43 = 43,
    Item44 = 44,
    Item45 = 45,
    Item46 = 46,
    Item47 = 47,
    Item48 = 48,
    Item49 = 49,
    Item50 = 50,
    Item51 = 51,
    Item52 = 52,
    Item53 = 53,
    Item54 = 54,
    Item55 = 55,
    Item56 = 56,
    Item57 = 57,
    Item58 = 58,
    Item59 = 59,
    Item60 = 60,
    Item61 = 61,
    Item62 = 62,
    Item63 = 63,
    Item64 = 64,
    Item65 = 65,
    Item66 = 66,
    Item67 = 67,
    Item68 = 68,
    Item69 = 69,
    Item70 = 70,
    Item71 = 71,
    Item72 = 72,
    Item73 = 73,
    Item74 = 74,
    Item75 = 75,
    Item76 = 76,
    Item77 = 77,
    Item78 = 78,
    Item79 = 79,
    Item80 = 80,
    Item81 = 81,
    Item82 = 82,
    Item83 = 83,
    Item84 = 84,
    Item85 = 85,
    Item86 = 86,
    Item87 = 87,
    Item88 = 88,
    Item89 = 89,
    Item90 = 90,
    Item91 = 91,
    Item92 = 92,
    Item93 = 93,
    Item94 = 94,
    Item95 = 95,
    Item96 = 96,
    Item97 = 97,
    Item98 = 98,
    Item99 = 99,
    Item100 = 100,
    Item101 = 101,
    Item102 = 102,
    Item103 = 103,
    Item104 = 104,
    Item105 = 105,
    Item106 = 106,
    Item107 = 107,
    Item108 = 108,
    Item109 = 109,
    Item110 = 110,
    Item111 = 111,
    Item112 = 112,
    Item113 = 113,
    Item114 = 114,
    Item115 = 115,
    Item116 = 116,
    Item117 = 117,
    Item118 = 118,
    Item119 = 119,
    Item120 = 120,
    Item121 = 121,
    Item122 = 122,
    Item123 = 123,
    Item124 = 124,
    Item125 = 125,
    Item126 = 126,
    Item127 = 127,
    Item128 = 128,
    Item129 = 129,
    Item130 = 130,
    Item131 = 131,
    Item132 = 132,
    Item133 = 133,
    Item134 = 134,
    Item135 = 135,
    Item136 = 136,
    Item137 = 137,
    Item138 = 138,
    Item139 = 139,
    Item140 = 140,
    Item141 = 141,
    Item142 = 142,
    Item143 = 143,
    Item144 = 144,
    Item145 = 145,
    Item146 = 146,
    Item147 = 147,
    Item148 = 148,
    Item149 = 149,
    Item150 = 150,
    Item151 = 151,
    Item152 = 152,
    Item153 = 153,
    Item154 = 154,
    Item155 = 155,
    Item156 = 156,
    Item157 = 157,
    Item158 = 158,
    Item159 = 159,
    Item160 = 160,
    Item161 = 161,
    Item162 = 162,
    Item163 = 163,
    Item164 = 164,
    Item165 = 165,
    Item166 = 166,
    Item167 = 167,
    Item168 = 168,
    Item169 = 169,
    Item170 = 170,
    Item171 = 171,
    Item172 = 172,
    Item173 = 173,
    Item174 = 174,
    Item175 = 175,
    Item176 = 176,
    Item177 = 177,
    Item178 = 178,
    Item179 = 179,
    Item180 = 180,
    Item181 = 181,
    Item182 = 182,
    Item183 = 183,
    Item184 = 184,
    Item185 = 185,
    Item186 = 186,
    Item187 = 187,
    Item188 = 188,
    Item189 = 189,
    Item190 = 190,
    Item191 = 191,
    Item192 = 192,
    Item193 = 193,
    Item194 = 194,
    Item195 = 195,
    Item196 = 196,
    Item197 = 197,
    Item198 = 198,
    Item199 = 199,
    Item200 = 200,
    Item201 = 201,
    Item202 = 202,
    /// <summary>
    /// Item65535 shares its number with Group below; Unknown, at 4095, has no ItemN counterpart.
    /// </summary>
    Item65535 = 65535,

    // The names the code uses, at the same shape-type numbers.
    a = 0, Freeform = 0,
    b = 1, Rectangle = 1,
    c = 2, RoundRectangle = 2,
    d = 3, Ellipse = 3,
    e = 4,
    f = 5, IsoscelesTriangle = 5,
    g = 6, RightTriangle = 6,
    h = 7,
    i = 8,
    j = 9,
    k = 10,
    l = 11,
    m = 12,
    n = 13,
    o = 14,
    p = 15,
    q = 16,
    r = 17,
    s = 18,
    t = 19, Arc = 19,
    u = 20, Line = 20,
    v = 21,
    w = 22,
    x = 23,
    y = 24, TextSimple = 24,
    z = 25,
    aa = 26,
    ab = 27,
    ac = 28,
    ad = 29,
    ae = 30,
    af = 31,
    ag = 32,
    ah = 33,
    ai = 34,
    aj = 35,
    ak = 36,
    al = 37,
    am = 38,
    an = 39,
    ao = 40,
    ap = 41, Callout1 = 41,
    aq = 42, Callout2 = 42,
    ar = 43, Callout3 = 43,
    /// <summary>
    /// The @ prefix lets the keyword as serve as a member name; the name itself is as.
    /// </summary>
    @as = 44, AccentCallout1 = 44,
    at = 45, AccentCallout2 = 45,
    au = 46, AccentCallout3 = 46,
    av = 47, BorderCallout1 = 47,
    aw = 48, BorderCallout2 = 48,
    ax = 49, BorderCallout3 = 49,
    ay = 50, AccentBorderCallout1 = 50,
    az = 51, AccentBorderCallout2 = 51,
    ba = 52, AccentBorderCallout3 = 52,
    bb = 53, Ribbon = 53,
    bc = 54, Ribbon2 = 54,
    bd = 55,
    be = 56,
    bf = 57,
    bg = 58,
    bh = 59,
    bi = 60,
    bj = 61, WedgeRectCallout = 61,
    bk = 62, WedgeRRectCallout = 62,
    bl = 63, WedgeEllipseCallout = 63,
    bm = 64,
    bn = 65,
    bo = 66, LeftArrow = 66,
    bp = 67, DownArrow = 67,
    bq = 68, UpArrow = 68,
    br = 69, LeftRightArrow = 69,
    bs = 70, UpDownArrow = 70,
    bt = 71, IrregularSeal1 = 71,
    bu = 72, IrregularSeal2 = 72,
    bv = 73, LightningBolt = 73,
    bw = 74, Heart = 74,
    bx = 75, PictureFrame = 75,
    by = 76, QuadArrow = 76,
    bz = 77, LeftArrowCallout = 77,
    ca = 78, RightArrowCallout = 78,
    cb = 79, UpArrowCallout = 79,
    cc = 80, DownArrowCallout = 80,
    cd = 81, LeftRightArrowCallout = 81,
    ce = 82, UpDownArrowCallout = 82,
    cf = 83, QuadArrowCallout = 83,
    cg = 84, Bevel = 84,
    ch = 85, LeftBracket = 85,
    ci = 86, RightBracket = 86,
    cj = 87, LeftBrace = 87,
    ck = 88, RightBrace = 88,
    cl = 89, LeftUpArrow = 89,
    cm = 90, BentUpArrow = 90,
    cn = 91, BentArrow = 91,
    co = 92, Seal24 = 92,
    cp = 93, StripedRightArrow = 93,
    cq = 94, NotchedRightArrow = 94,
    cr = 95, BlockArc = 95,
    cs = 96, SmileyFace = 96,
    ct = 97, VerticalScroll = 97,
    cu = 98, HorizontalScroll = 98,
    cv = 99, CircularArrow = 99,
    cw = 100, NotchedCircularArrow = 100,
    cx = 101, UturnArrow = 101,
    cy = 102, CurvedRightArrow = 102,
    cz = 103, CurvedLeftArrow = 103,
    da = 104, CurvedUpArrow = 104,
    db = 105, CurvedDownArrow = 105,
    dc = 106, CloudCallout = 106,
    dd = 107, EllipseRibbon = 107,
    de = 108, EllipseRibbon2 = 108,
    df = 109,
    dg = 110,
    dh = 111,
    di = 112,
    dj = 113,
    dk = 114,
    dl = 115,
    dm = 116,
    dn = 117,
    dp = 118,
    dq = 119,
    dr = 120,
    ds = 121,
    dt = 122,
    du = 123,
    dv = 124,
    dw = 125,
    dx = 126,
    dy = 127,
    dz = 128,
    ea = 129,
    eb = 130,
    ec = 131,
    ed = 132,
    ee = 133,
    ef = 134,
    eg = 135,
    eh = 136,
    ei = 137,
    ej = 138,
    ek = 139,
    el = 140,
    em = 141,
    en = 142,
    eo = 143,
    ep = 144,
    eq = 145,
    er = 146,
    es = 147,
    et = 148,
    eu = 149,
    ev = 150,
    ew = 151,
    ex = 152,
    ey = 153,
    ez = 154,
    fa = 155,
    fb = 156,
    fc = 157,
    fd = 158,
    fe = 159,
    ff = 160,
    fg = 161,
    fh = 162,
    fi = 163,
    fj = 164,
    fk = 165, TextDeflateTop = 165,
    fl = 166, TextDeflateInflate = 166,
    fm = 167, TextDeflateInflateDeflate = 167,
    fn = 168, TextFadeRight = 168,
    fo = 169, TextFadeLeft = 169,
    fp = 170, TextFadeUp = 170,
    fq = 171, TextFadeDown = 171,
    fr = 172, TextSlantUp = 172,
    fs = 173, TextSlantDown = 173,
    ft = 174, TextCanUp = 174,
    fu = 175, TextCanDown = 175,
    fv = 176,
    fw = 177,
    fx = 178,
    fy = 179,
    fz = 180,
    ga = 181,
    gb = 182, LeftRightUpArrow = 182,
    gc = 183, Sun = 183,
    gd = 184, Moon = 184,
    ge = 185, BracketPair = 185,
    gf = 186, BracePair = 186,
    gg = 187, Seal4 = 187,
    gh = 188, DoubleWave = 188,
    gi = 189, ActionButtonBlank = 189,
    gj = 190, ActionButtonHome = 190,
    gk = 191, ActionButtonHelp = 191,
    gl = 192, ActionButtonInformation = 192,
    gm = 193, ActionButtonForwardNext = 193,
    gn = 194, ActionButtonBackPrevious = 194,
    go = 195, ActionButtonEnd = 195,
    gp = 196, ActionButtonBeginning = 196,
    gq = 197, ActionButtonReturn = 197,
    gr = 198, ActionButtonDocument = 198,
    gs = 199, ActionButtonSound = 199,
    gt = 200, ActionButtonMovie = 200,
    gu = 201,
    gv = 202, TextBox = 202,
    Group = 65535,
    Unknown = 4095,
}

/// <summary>
/// Choice1, Choice1Alias and Choice1Alt are one value. They compare equal, and ToString on 1
/// returns one of the three names with no guarantee which.
/// </summary>
internal enum Choice
{
    Choice0 = 0,
    Choice1 = 1,
    Choice2 = 2,
    Choice1Alias = 1,
    Choice1Alt = 1,
}

internal enum Band
{
    Band0 = 0,
    Band1 = 1,
    Band2 = 2,
    Band3 = 3,
    Band4 = 4,
    Band5 = 5,
}

/// <summary>
/// Group0 to Group5 equal 0 to 5; this type is distinct from Code.Group, which is a member of Code.
/// </summary>
internal enum Group
{
    Group0 = 0,
    Group1 = 1,
    Group2 = 2,
    Group3 = 3,
    Group4 = 4,
    Group5 = 5,
}

/// <summary>
/// The names and order match the twelve separable blend modes of PDF and CSS compositing, from
/// Normal (0) through Exclusion (11).
/// </summary>
internal enum BlendMode
{
    Normal = 0,
    Multiply = 1,
    Screen = 2,
    Overlay = 3,
    Darken = 4,
    Lighten = 5,
    ColorDodge = 6,
    ColorBurn = 7,
    HardLight = 8,
    SoftLight = 9,
    Difference = 10,
    Exclusion = 11,
}

/// <summary>
/// Base of IEntryStore and IEntryOwner: a settable tag name, a settable root TextStyle2 and a Parse
/// step that takes a RenderContext.
/// </summary>
internal interface IEntryHost
{
    string TagName { get; set; }
    void Parse(RenderContext context);
    TextStyle2 RootBox { get; set; }
}

/// <summary>
/// Declared as an interface; ITableBlock inherits its Style getter and adds no members.
/// </summary>
internal interface GridContext
{
    TextStyle2 Style { get; }
}

internal interface ITableBlock : GridContext
{
}

/// <summary>
/// ILayoutNode, IStyled2, IBlockContent, IRenderable and IRowBlock declare no members, so
/// implementing one adds only a type that can be tested or used as a constraint.
/// </summary>
internal interface ILayoutNode
{
}

internal interface IStyled2
{
}

internal interface IBlockContent
{
}

internal interface IRenderable
{
}

internal interface IRowBlock
{
}

/// <summary>
/// Declared as an interface with no members; IHasBorder exposes it as Border.
/// </summary>
internal interface Border
{
}

/// <summary>
/// A sealed class with no members, returned by IStyled.Style; it is a separate type from the
/// TextStyle2 used by IEntryHost and GridContext.
/// </summary>
internal sealed class Style
{
}
