/*
 * Answers per-character Unicode property questions for code points passed as ints. Bracket pairs
 * come from two dictionaries filled in code. Most other properties come from eleven EntryTable
 * instances loaded from embedded .dat resources when the type initializes. Most getters follow one
 * pattern: ask the table for the index of the entry covering the character, read that entry's
 * Primary value or resolve it through ResolveByte, and fall back to a range-based default when no
 * entry exists. Script lookups add a second step through arrays indexed by the stored value. The
 * remaining predicates are plain arithmetic tests that touch no table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using C1.Util;

/// <summary>
/// All state lives in private static fields, written only by the static constructor and Initialize.
/// Every other member only reads it, so lookups see fixed tables once type initialization has
/// finished.
/// </summary>
internal static class UnicodeTables
{
  /// <summary>
  /// Fallback set used only by GetVerticalOrientation. A character with no entry in the vertical
  /// orientation table gets U when this set's Contains reports it and R otherwise, so editing these
  /// pairs changes that default for every unlisted character they cover.
  /// </summary>
  private static CodeRangeSet s_nonCharArray = new CodeRangeSet(new CodeRange2[31]
  {
    new CodeRange2(6320, 6399),
    new CodeRange2(8293, 8293),
    new CodeRange2(8528, 8591),
    new CodeRange2(9216, 9311),
    new CodeRange2(11192, 11263),
    new CodeRange2(11904, 42191),
    new CodeRange2(43360, 43391),
    new CodeRange2(44032, 55295),
    new CodeRange2(57344, 64255),
    new CodeRange2(65040, 65055),
    new CodeRange2(65104, 65135),
    new CodeRange2(65511, 65511),
    new CodeRange2(65520, 65528),
    new CodeRange2(71040, 71167),
    new CodeRange2(72192, 72367),
    new CodeRange2(77824, 78895),
    new CodeRange2(82944, 83583),
    new CodeRange2(94176, 101119),
    new CodeRange2(110848, 110895),
    new CodeRange2(110960, 111359),
    new CodeRange2(118784, 119295),
    new CodeRange2(119552, 119679),
    new CodeRange2(120832, 121519),
    new CodeRange2(126976, 127231),
    new CodeRange2(127232, 127743),
    new CodeRange2(128640, 129023),
    new CodeRange2(129280, 129535),
    new CodeRange2(131072, 196605),
    new CodeRange2(196608, 262141),
    new CodeRange2(983040, 1048573),
    new CodeRange2(1048576, 1114109)
  });
  /// <summary>
  /// Signed pairing map read by GetPairedBracket. An opening character maps to its partner as a
  /// positive value and a closing character maps to its partner negated: 40 maps to 41 and 41 maps
  /// to -40, so the sign tells callers which side of the pair they hold. The capacity of 120
  /// matches the number of Add calls in the static constructor.
  /// </summary>
  private static readonly IDictionary<int, int> s_bracketKnownOpen = (IDictionary<int, int>) new Dictionary<int, int>(120);
  /// <summary>
  /// Unsigned counterpart map read by GetMirroredBracket, filled with 364 entries to match its
  /// capacity. Pairs are added in both directions, as with 8725 to 10741 and 10741 to 8725. It also
  /// holds characters absent from the signed map, such as 60 and 62 or 171 and 187, so the two maps
  /// answer different questions.
  /// </summary>
  private static readonly IDictionary<int, int> s_bracketKnownClose = (IDictionary<int, int>) new Dictionary<int, int>(364);
  /// <summary>
  /// Script code sets indexed directly by the integer value of a ScriptExtension. Entries run from
  /// single codes up to a seventeen-code set, grouped by set size, and the first two entries are
  /// null. Because GetScriptCodes applies no mapping, the position of each entry must match the
  /// ScriptExtension numbering; inserting or removing an entry shifts every later set.
  /// </summary>
  private static readonly ScriptCode[][] s_scriptCodeByExtension = new ScriptCode[][]
  {
    (ScriptCode[]) null,
    (ScriptCode[]) null,
    new ScriptCode[1]{ ScriptCode.Beng },
    new ScriptCode[1]{ ScriptCode.Deva },
    new ScriptCode[1]{ ScriptCode.Dupl },
    new ScriptCode[1]{ ScriptCode.Grek },
    new ScriptCode[1]{ ScriptCode.Hani },
    new ScriptCode[1]{ ScriptCode.Latn },
    new ScriptCode[2]{ ScriptCode.Arab, ScriptCode.Copt },
    new ScriptCode[2]{ ScriptCode.Arab, ScriptCode.Syrc },
    new ScriptCode[2]{ ScriptCode.Arab, ScriptCode.Thaa },
    new ScriptCode[2]{ ScriptCode.Armn, ScriptCode.Geor },
    new ScriptCode[2]{ ScriptCode.Beng, ScriptCode.Deva },
    new ScriptCode[2]{ ScriptCode.Bopo, ScriptCode.Hani },
    new ScriptCode[2]{ ScriptCode.Bugi, ScriptCode.Java },
    new ScriptCode[2]{ ScriptCode.Cprt, ScriptCode.Linb },
    new ScriptCode[2]{ ScriptCode.Cyrl, ScriptCode.Glag },
    new ScriptCode[2]{ ScriptCode.Cyrl, ScriptCode.Latn },
    new ScriptCode[2]{ ScriptCode.Cyrl, ScriptCode.Perm },
    new ScriptCode[2]{ ScriptCode.Deva, ScriptCode.Gran },
    new ScriptCode[2]{ ScriptCode.Deva, ScriptCode.Knda },
    new ScriptCode[2]{ ScriptCode.Deva, ScriptCode.Shrd },
    new ScriptCode[2]{ ScriptCode.Deva, ScriptCode.Taml },
    new ScriptCode[2]{ ScriptCode.Geor, ScriptCode.Latn },
    new ScriptCode[2]{ ScriptCode.Gran, ScriptCode.Taml },
    new ScriptCode[2]{ ScriptCode.Gujr, ScriptCode.Khoj },
    new ScriptCode[2]{ ScriptCode.Guru, ScriptCode.Mult },
    new ScriptCode[2]{ ScriptCode.Hira, ScriptCode.Kana },
    new ScriptCode[2]{ ScriptCode.Mong, ScriptCode.Phag },
    new ScriptCode[3]{ ScriptCode.Arab, ScriptCode.Syrc, ScriptCode.Thaa },
    new ScriptCode[3]{ ScriptCode.Beng, ScriptCode.Cakm, ScriptCode.Sylo },
    new ScriptCode[3]{ ScriptCode.Cakm, ScriptCode.Mymr, ScriptCode.Tale },
    new ScriptCode[3]{ ScriptCode.Cprt, ScriptCode.Lina, ScriptCode.Linb },
    new ScriptCode[3]{ ScriptCode.Deva, ScriptCode.Gran, ScriptCode.Latn },
    new ScriptCode[3]{ ScriptCode.Deva, ScriptCode.Kthi, ScriptCode.Mahj },
    new ScriptCode[3]{ ScriptCode.Hani, ScriptCode.Hira, ScriptCode.Kana },
    new ScriptCode[3]{ ScriptCode.Kali, ScriptCode.Latn, ScriptCode.Mymr },
    new ScriptCode[4]{ ScriptCode.Buhd, ScriptCode.Hano, ScriptCode.Tagb, ScriptCode.Tglg },
    new ScriptCode[5]{ ScriptCode.Bopo, ScriptCode.Hang, ScriptCode.Hani, ScriptCode.Hira, ScriptCode.Kana },
    new ScriptCode[5]{ ScriptCode.Deva, ScriptCode.Knda, ScriptCode.Mlym, ScriptCode.Taml, ScriptCode.Telu },
    new ScriptCode[6]{ ScriptCode.Adlm, ScriptCode.Arab, ScriptCode.Mand, ScriptCode.Mani, ScriptCode.Phlp, ScriptCode.Syrc },
    new ScriptCode[6]{ ScriptCode.Bopo, ScriptCode.Hang, ScriptCode.Hani, ScriptCode.Hira, ScriptCode.Kana, ScriptCode.Yiii },
    new ScriptCode[9]{ ScriptCode.Deva, ScriptCode.Gujr, ScriptCode.Guru, ScriptCode.Kthi, ScriptCode.Mahj, ScriptCode.Modi, ScriptCode.Sind, ScriptCode.Takr, ScriptCode.Tirh },
    new ScriptCode[10]{ ScriptCode.Deva, ScriptCode.Gujr, ScriptCode.Guru, ScriptCode.Knda, ScriptCode.Kthi, ScriptCode.Mahj, ScriptCode.Modi, ScriptCode.Sind, ScriptCode.Takr, ScriptCode.Tirh },
    new ScriptCode[11]{ ScriptCode.Beng, ScriptCode.Deva, ScriptCode.Gran, ScriptCode.Gujr, ScriptCode.Guru, ScriptCode.Knda, ScriptCode.Latn, ScriptCode.Mlym, ScriptCode.Orya, ScriptCode.Taml, ScriptCode.Telu },
    new ScriptCode[12]{ ScriptCode.Beng, ScriptCode.Deva, ScriptCode.Gran, ScriptCode.Gujr, ScriptCode.Guru, ScriptCode.Knda, ScriptCode.Latn, ScriptCode.Mlym, ScriptCode.Orya, ScriptCode.Shrd, ScriptCode.Taml, ScriptCode.Telu },
    new ScriptCode[16]{ ScriptCode.Beng, ScriptCode.Deva, ScriptCode.Gran, ScriptCode.Gujr, ScriptCode.Guru, ScriptCode.Knda, ScriptCode.Mahj, ScriptCode.Mlym, ScriptCode.Orya, ScriptCode.Sind, ScriptCode.Sinh, ScriptCode.Sylo, ScriptCode.Takr, ScriptCode.Taml, ScriptCode.Telu, ScriptCode.Tirh },
    new ScriptCode[17]{ ScriptCode.Beng, ScriptCode.Deva, ScriptCode.Gran, ScriptCode.Gujr, ScriptCode.Guru, ScriptCode.Knda, ScriptCode.Limb, ScriptCode.Mahj, ScriptCode.Mlym, ScriptCode.Orya, ScriptCode.Sind, ScriptCode.Sinh, ScriptCode.Sylo, ScriptCode.Takr, ScriptCode.Taml, ScriptCode.Telu, ScriptCode.Tirh }
  };
  /// <summary>
  /// Turns the raw script value stored in the Scripts.dat table into a ScriptCode. GetScriptCode
  /// uses the entry's Primary value as an index here. The 143 codes are listed alphabetically, with
  /// Inherited, Common and Unknown last, and reordering them changes which code each stored value
  /// produces.
  /// </summary>
  private static readonly ScriptCode[] s_scriptCodeArray = new ScriptCode[]
  {
    ScriptCode.Adlm,
    ScriptCode.Aghb,
    ScriptCode.Ahom,
    ScriptCode.Arab,
    ScriptCode.Armi,
    ScriptCode.Armn,
    ScriptCode.Avst,
    ScriptCode.Bali,
    ScriptCode.Bamu,
    ScriptCode.Bass,
    ScriptCode.Batk,
    ScriptCode.Beng,
    ScriptCode.Bhks,
    ScriptCode.Bopo,
    ScriptCode.Brah,
    ScriptCode.Brai,
    ScriptCode.Bugi,
    ScriptCode.Buhd,
    ScriptCode.Cakm,
    ScriptCode.Cans,
    ScriptCode.Cari,
    ScriptCode.Cham,
    ScriptCode.Cher,
    ScriptCode.Copt,
    ScriptCode.Cprt,
    ScriptCode.Cyrl,
    ScriptCode.Deva,
    ScriptCode.Dsrt,
    ScriptCode.Dupl,
    ScriptCode.Egyp,
    ScriptCode.Elba,
    ScriptCode.Ethi,
    ScriptCode.Geor,
    ScriptCode.Glag,
    ScriptCode.Gonm,
    ScriptCode.Goth,
    ScriptCode.Gran,
    ScriptCode.Grek,
    ScriptCode.Gujr,
    ScriptCode.Guru,
    ScriptCode.Hang,
    ScriptCode.Hani,
    ScriptCode.Hano,
    ScriptCode.Hatr,
    ScriptCode.Hebr,
    ScriptCode.Hira,
    ScriptCode.Hluw,
    ScriptCode.Hmng,
    ScriptCode.Hrkt,
    ScriptCode.Hung,
    ScriptCode.Ital,
    ScriptCode.Java,
    ScriptCode.Kali,
    ScriptCode.Kana,
    ScriptCode.Khar,
    ScriptCode.Khmr,
    ScriptCode.Khoj,
    ScriptCode.Knda,
    ScriptCode.Kthi,
    ScriptCode.Lana,
    ScriptCode.Laoo,
    ScriptCode.Latn,
    ScriptCode.Lepc,
    ScriptCode.Limb,
    ScriptCode.Lina,
    ScriptCode.Linb,
    ScriptCode.Lisu,
    ScriptCode.Lyci,
    ScriptCode.Lydi,
    ScriptCode.Mahj,
    ScriptCode.Mand,
    ScriptCode.Mani,
    ScriptCode.Marc,
    ScriptCode.Mend,
    ScriptCode.Merc,
    ScriptCode.Mero,
    ScriptCode.Mlym,
    ScriptCode.Modi,
    ScriptCode.Mong,
    ScriptCode.Mroo,
    ScriptCode.Mtei,
    ScriptCode.Mult,
    ScriptCode.Mymr,
    ScriptCode.Narb,
    ScriptCode.Nbat,
    ScriptCode.Newa,
    ScriptCode.Nkoo,
    ScriptCode.Nshu,
    ScriptCode.Ogam,
    ScriptCode.Olck,
    ScriptCode.Orkh,
    ScriptCode.Orya,
    ScriptCode.Osge,
    ScriptCode.Osma,
    ScriptCode.Palm,
    ScriptCode.Pauc,
    ScriptCode.Perm,
    ScriptCode.Phag,
    ScriptCode.Phli,
    ScriptCode.Phlp,
    ScriptCode.Phnx,
    ScriptCode.Plrd,
    ScriptCode.Prti,
    ScriptCode.Rjng,
    ScriptCode.Runr,
    ScriptCode.Samr,
    ScriptCode.Sarb,
    ScriptCode.Saur,
    ScriptCode.Sgnw,
    ScriptCode.Shaw,
    ScriptCode.Shrd,
    ScriptCode.Sidd,
    ScriptCode.Sind,
    ScriptCode.Sinh,
    ScriptCode.Sora,
    ScriptCode.Soyo,
    ScriptCode.Sund,
    ScriptCode.Sylo,
    ScriptCode.Syrc,
    ScriptCode.Tagb,
    ScriptCode.Takr,
    ScriptCode.Tale,
    ScriptCode.Talu,
    ScriptCode.Taml,
    ScriptCode.Tang,
    ScriptCode.Tavt,
    ScriptCode.Telu,
    ScriptCode.Tfng,
    ScriptCode.Tglg,
    ScriptCode.Thaa,
    ScriptCode.Thai,
    ScriptCode.Tibt,
    ScriptCode.Tirh,
    ScriptCode.Ugar,
    ScriptCode.Vaii,
    ScriptCode.Wara,
    ScriptCode.Xpeo,
    ScriptCode.Xsux,
    ScriptCode.Yiii,
    ScriptCode.Zanb,
    ScriptCode.Inherited,
    ScriptCode.Common,
    ScriptCode.Unknown
  };
  /// <summary>
  /// Property tables, each assigned once by Initialize. Every getter asks its table for FindIndex
  /// and treats a negative index as "no entry", then falls back to its own default. This one is
  /// read by GetBidiClass and IsBidiSpecialClass, both through Entries[i].Primary.
  /// </summary>
  private static EntryTable s_bidiClassProp;
  /// <summary>
  /// Read by GetJoiningGroup through Entries[i].Primary.
  /// </summary>
  private static EntryTable s_joiningGroupProp;
  /// <summary>
  /// Read by GetJoiningType through Entries[i].Primary.
  /// </summary>
  private static EntryTable s_joiningTypeProp;
  /// <summary>
  /// Read by GetEastAsianWidth through ResolveByte, which receives the character as well as the
  /// entry index.
  /// </summary>
  private static EntryTable s_eastAsianWidthProp;
  /// <summary>
  /// Read by GetGeneralCategory through ResolveByte.
  /// </summary>
  private static EntryTable s_generalCategoryProp;
  /// <summary>
  /// Read by GetGraphemeBreak through Entries[i].Primary.
  /// </summary>
  private static EntryTable s_graphemeBreakProp;
  /// <summary>
  /// Read by GetLineBreakingClass through ResolveByte.
  /// </summary>
  private static EntryTable s_lineBreakProp;
  /// <summary>
  /// Read by GetScriptExtension. Its Primary values are cast to ScriptExtension and can then be
  /// passed to GetScriptCodes to obtain the code set.
  /// </summary>
  private static EntryTable s_scriptExtensionProp;
  /// <summary>
  /// Read by GetScriptCode. Its Primary values are indexes into s_scriptCodeArray, not ScriptCode
  /// values.
  /// </summary>
  private static EntryTable s_scriptProp;
  /// <summary>
  /// Read by GetVerticalOrientation, which falls back to s_nonCharArray for unlisted characters.
  /// </summary>
  private static EntryTable s_verticalOrientationProp;
  /// <summary>
  /// Read by GetWordBreak through Entries[i].Primary.
  /// </summary>
  private static EntryTable s_wordBreakProp;

  /// <summary>
  /// Runs once, after the field initializers above and before any member is used. The arrays are
  /// resized first, the bracket maps are filled next, and the property tables load last. An
  /// exception here, such as ArgumentException from a duplicate key passed to Add or a failure
  /// while loading a table, surfaces as TypeInitializationException, and the type stays unusable
  /// for the rest of the process.
  /// </summary>
  static UnicodeTables()
  {
    // Array.Resize allocates a new array and copies the existing entries. Slots past the 48
    // literal sets therefore become null, and if ScriptExtension has fewer names than that, the
    // tail is dropped. Enum.GetNames counts names, not distinct values.
    Array.Resize<ScriptCode[]>(ref UnicodeTables.s_scriptCodeByExtension, Enum.GetNames(typeof (ScriptExtension)).Length);
    // The same resizing for the script code array, sized to the number of UnicodeScript names. Any
    // slot past the 143 listed codes holds the default ScriptCode value.
    Array.Resize<ScriptCode>(ref UnicodeTables.s_scriptCodeArray, Enum.GetNames(typeof (UnicodeScript)).Length);
    // Signed entries: the first key of each pair gets its partner as a positive value, and the
    // second gets the first key negated.
    UnicodeTables.s_bracketKnownOpen.Add(40, 41);
    UnicodeTables.s_bracketKnownOpen.Add(41, -40);
    UnicodeTables.s_bracketKnownOpen.Add(91, 93);
    UnicodeTables.s_bracketKnownOpen.Add(93, -91);
    UnicodeTables.s_bracketKnownOpen.Add(123, 125);
    UnicodeTables.s_bracketKnownOpen.Add(125, -123);
    UnicodeTables.s_bracketKnownOpen.Add(3898, 3899);
    UnicodeTables.s_bracketKnownOpen.Add(3899, -3898);
    UnicodeTables.s_bracketKnownOpen.Add(3900, 3901);
    UnicodeTables.s_bracketKnownOpen.Add(3901, -3900);
    UnicodeTables.s_bracketKnownOpen.Add(5787, 5788);
    UnicodeTables.s_bracketKnownOpen.Add(5788, -5787);
    UnicodeTables.s_bracketKnownOpen.Add(8261, 8262);
    UnicodeTables.s_bracketKnownOpen.Add(8262, -8261);
    UnicodeTables.s_bracketKnownOpen.Add(8317, 8318);
    UnicodeTables.s_bracketKnownOpen.Add(8318, -8317);
    UnicodeTables.s_bracketKnownOpen.Add(8333, 8334);
    UnicodeTables.s_bracketKnownOpen.Add(8334, -8333);
    UnicodeTables.s_bracketKnownOpen.Add(8968, 8969);
    UnicodeTables.s_bracketKnownOpen.Add(8969, -8968);
    UnicodeTables.s_bracketKnownOpen.Add(8970, 8971);
    UnicodeTables.s_bracketKnownOpen.Add(8971, -8970);
    UnicodeTables.s_bracketKnownOpen.Add(9001, 9002);
    UnicodeTables.s_bracketKnownOpen.Add(9002, -9001);
    UnicodeTables.s_bracketKnownOpen.Add(10088, 10089);
    UnicodeTables.s_bracketKnownOpen.Add(10089, -10088);
    UnicodeTables.s_bracketKnownOpen.Add(10090, 10091);
    UnicodeTables.s_bracketKnownOpen.Add(10091, -10090);
    UnicodeTables.s_bracketKnownOpen.Add(10092, 10093);
    UnicodeTables.s_bracketKnownOpen.Add(10093, -10092);
    UnicodeTables.s_bracketKnownOpen.Add(10094, 10095);
    UnicodeTables.s_bracketKnownOpen.Add(10095, -10094);
    UnicodeTables.s_bracketKnownOpen.Add(10096, 10097);
    UnicodeTables.s_bracketKnownOpen.Add(10097, -10096);
    UnicodeTables.s_bracketKnownOpen.Add(10098, 10099);
    UnicodeTables.s_bracketKnownOpen.Add(10099, -10098);
    UnicodeTables.s_bracketKnownOpen.Add(10100, 10101);
    UnicodeTables.s_bracketKnownOpen.Add(10101, -10100);
    UnicodeTables.s_bracketKnownOpen.Add(10181, 10182);
    UnicodeTables.s_bracketKnownOpen.Add(10182, -10181);
    UnicodeTables.s_bracketKnownOpen.Add(10214, 10215);
    UnicodeTables.s_bracketKnownOpen.Add(10215, -10214);
    UnicodeTables.s_bracketKnownOpen.Add(10216, 10217);
    UnicodeTables.s_bracketKnownOpen.Add(10217, -10216);
    UnicodeTables.s_bracketKnownOpen.Add(10218, 10219);
    UnicodeTables.s_bracketKnownOpen.Add(10219, -10218);
    UnicodeTables.s_bracketKnownOpen.Add(10220, 10221);
    UnicodeTables.s_bracketKnownOpen.Add(10221, -10220);
    UnicodeTables.s_bracketKnownOpen.Add(10222, 10223);
    UnicodeTables.s_bracketKnownOpen.Add(10223, -10222);
    UnicodeTables.s_bracketKnownOpen.Add(10627, 10628);
    UnicodeTables.s_bracketKnownOpen.Add(10628, -10627);
    UnicodeTables.s_bracketKnownOpen.Add(10629, 10630);
    UnicodeTables.s_bracketKnownOpen.Add(10630, -10629);
    UnicodeTables.s_bracketKnownOpen.Add(10631, 10632);
    UnicodeTables.s_bracketKnownOpen.Add(10632, -10631);
    UnicodeTables.s_bracketKnownOpen.Add(10633, 10634);
    UnicodeTables.s_bracketKnownOpen.Add(10634, -10633);
    UnicodeTables.s_bracketKnownOpen.Add(10635, 10636);
    UnicodeTables.s_bracketKnownOpen.Add(10636, -10635);
    // These four entries pair 10637 with 10640 and 10639 with 10638. The opener is therefore not
    // always the lower code: 10639 maps to a positive 10638, while 10638 maps to -10639.
    UnicodeTables.s_bracketKnownOpen.Add(10637, 10640);
    UnicodeTables.s_bracketKnownOpen.Add(10638, -10639);
    UnicodeTables.s_bracketKnownOpen.Add(10639, 10638);
    UnicodeTables.s_bracketKnownOpen.Add(10640, -10637);
    UnicodeTables.s_bracketKnownOpen.Add(10641, 10642);
    UnicodeTables.s_bracketKnownOpen.Add(10642, -10641);
    UnicodeTables.s_bracketKnownOpen.Add(10643, 10644);
    UnicodeTables.s_bracketKnownOpen.Add(10644, -10643);
    UnicodeTables.s_bracketKnownOpen.Add(10645, 10646);
    UnicodeTables.s_bracketKnownOpen.Add(10646, -10645);
    UnicodeTables.s_bracketKnownOpen.Add(10647, 10648);
    UnicodeTables.s_bracketKnownOpen.Add(10648, -10647);
    UnicodeTables.s_bracketKnownOpen.Add(10712, 10713);
    UnicodeTables.s_bracketKnownOpen.Add(10713, -10712);
    UnicodeTables.s_bracketKnownOpen.Add(10714, 10715);
    UnicodeTables.s_bracketKnownOpen.Add(10715, -10714);
    UnicodeTables.s_bracketKnownOpen.Add(10748, 10749);
    UnicodeTables.s_bracketKnownOpen.Add(10749, -10748);
    UnicodeTables.s_bracketKnownOpen.Add(11810, 11811);
    UnicodeTables.s_bracketKnownOpen.Add(11811, -11810);
    UnicodeTables.s_bracketKnownOpen.Add(11812, 11813);
    UnicodeTables.s_bracketKnownOpen.Add(11813, -11812);
    UnicodeTables.s_bracketKnownOpen.Add(11814, 11815);
    UnicodeTables.s_bracketKnownOpen.Add(11815, -11814);
    UnicodeTables.s_bracketKnownOpen.Add(11816, 11817);
    UnicodeTables.s_bracketKnownOpen.Add(11817, -11816);
    UnicodeTables.s_bracketKnownOpen.Add(12296, 12297);
    UnicodeTables.s_bracketKnownOpen.Add(12297, -12296);
    UnicodeTables.s_bracketKnownOpen.Add(12298, 12299);
    UnicodeTables.s_bracketKnownOpen.Add(12299, -12298);
    UnicodeTables.s_bracketKnownOpen.Add(12300, 12301);
    UnicodeTables.s_bracketKnownOpen.Add(12301, -12300);
    UnicodeTables.s_bracketKnownOpen.Add(12302, 12303);
    UnicodeTables.s_bracketKnownOpen.Add(12303, -12302);
    UnicodeTables.s_bracketKnownOpen.Add(12304, 12305);
    UnicodeTables.s_bracketKnownOpen.Add(12305, -12304);
    UnicodeTables.s_bracketKnownOpen.Add(12308, 12309);
    UnicodeTables.s_bracketKnownOpen.Add(12309, -12308);
    UnicodeTables.s_bracketKnownOpen.Add(12310, 12311);
    UnicodeTables.s_bracketKnownOpen.Add(12311, -12310);
    UnicodeTables.s_bracketKnownOpen.Add(12312, 12313);
    UnicodeTables.s_bracketKnownOpen.Add(12313, -12312);
    UnicodeTables.s_bracketKnownOpen.Add(12314, 12315);
    UnicodeTables.s_bracketKnownOpen.Add(12315, -12314);
    UnicodeTables.s_bracketKnownOpen.Add(65113, 65114);
    UnicodeTables.s_bracketKnownOpen.Add(65114, -65113);
    UnicodeTables.s_bracketKnownOpen.Add(65115, 65116);
    UnicodeTables.s_bracketKnownOpen.Add(65116, -65115);
    UnicodeTables.s_bracketKnownOpen.Add(65117, 65118);
    UnicodeTables.s_bracketKnownOpen.Add(65118, -65117);
    UnicodeTables.s_bracketKnownOpen.Add(65288, 65289);
    UnicodeTables.s_bracketKnownOpen.Add(65289, -65288);
    UnicodeTables.s_bracketKnownOpen.Add(65339, 65341);
    UnicodeTables.s_bracketKnownOpen.Add(65341, -65339);
    UnicodeTables.s_bracketKnownOpen.Add(65371, 65373);
    UnicodeTables.s_bracketKnownOpen.Add(65373, -65371);
    UnicodeTables.s_bracketKnownOpen.Add(65375, 65376);
    UnicodeTables.s_bracketKnownOpen.Add(65376, -65375);
    UnicodeTables.s_bracketKnownOpen.Add(65378, 65379);
    UnicodeTables.s_bracketKnownOpen.Add(65379, -65378);
    // Unsigned entries: each character maps to its counterpart, with no sign marking which side it
    // is on.
    UnicodeTables.s_bracketKnownClose.Add(40, 41);
    UnicodeTables.s_bracketKnownClose.Add(41, 40);
    // 60 and 62 appear here but not in the signed map, so GetPairedBracket returns 0 for them
    // while GetMirroredBracket returns the counterpart.
    UnicodeTables.s_bracketKnownClose.Add(60, 62);
    UnicodeTables.s_bracketKnownClose.Add(62, 60);
    UnicodeTables.s_bracketKnownClose.Add(91, 93);
    UnicodeTables.s_bracketKnownClose.Add(93, 91);
    UnicodeTables.s_bracketKnownClose.Add(123, 125);
    UnicodeTables.s_bracketKnownClose.Add(125, 123);
    UnicodeTables.s_bracketKnownClose.Add(171, 187);
    UnicodeTables.s_bracketKnownClose.Add(187, 171);
    UnicodeTables.s_bracketKnownClose.Add(3898, 3899);
    UnicodeTables.s_bracketKnownClose.Add(3899, 3898);
    UnicodeTables.s_bracketKnownClose.Add(3900, 3901);
    UnicodeTables.s_bracketKnownClose.Add(3901, 3900);
    UnicodeTables.s_bracketKnownClose.Add(5787, 5788);
    UnicodeTables.s_bracketKnownClose.Add(5788, 5787);
    UnicodeTables.s_bracketKnownClose.Add(8249, 8250);
    UnicodeTables.s_bracketKnownClose.Add(8250, 8249);
    UnicodeTables.s_bracketKnownClose.Add(8261, 8262);
    UnicodeTables.s_bracketKnownClose.Add(8262, 8261);
    UnicodeTables.s_bracketKnownClose.Add(8317, 8318);
    UnicodeTables.s_bracketKnownClose.Add(8318, 8317);
    UnicodeTables.s_bracketKnownClose.Add(8333, 8334);
    UnicodeTables.s_bracketKnownClose.Add(8334, 8333);
    // Some counterparts are not neighbouring codes: 8712 pairs with 8715, 8713 with 8716 and 8714
    // with 8717, each added in both directions.
    UnicodeTables.s_bracketKnownClose.Add(8712, 8715);
    UnicodeTables.s_bracketKnownClose.Add(8713, 8716);
    UnicodeTables.s_bracketKnownClose.Add(8714, 8717);
    UnicodeTables.s_bracketKnownClose.Add(8715, 8712);
    UnicodeTables.s_bracketKnownClose.Add(8716, 8713);
    UnicodeTables.s_bracketKnownClose.Add(8717, 8714);
    // Pairs whose members are far apart, like 8725 and 10741, have their reverse entry added
    // further down, where the key order places it.
    UnicodeTables.s_bracketKnownClose.Add(8725, 10741);
    UnicodeTables.s_bracketKnownClose.Add(8764, 8765);
    UnicodeTables.s_bracketKnownClose.Add(8765, 8764);
    UnicodeTables.s_bracketKnownClose.Add(8771, 8909);
    UnicodeTables.s_bracketKnownClose.Add(8786, 8787);
    UnicodeTables.s_bracketKnownClose.Add(8787, 8786);
    UnicodeTables.s_bracketKnownClose.Add(8788, 8789);
    UnicodeTables.s_bracketKnownClose.Add(8789, 8788);
    UnicodeTables.s_bracketKnownClose.Add(8804, 8805);
    UnicodeTables.s_bracketKnownClose.Add(8805, 8804);
    UnicodeTables.s_bracketKnownClose.Add(8806, 8807);
    UnicodeTables.s_bracketKnownClose.Add(8807, 8806);
    UnicodeTables.s_bracketKnownClose.Add(8808, 8809);
    UnicodeTables.s_bracketKnownClose.Add(8809, 8808);
    UnicodeTables.s_bracketKnownClose.Add(8810, 8811);
    UnicodeTables.s_bracketKnownClose.Add(8811, 8810);
    UnicodeTables.s_bracketKnownClose.Add(8814, 8815);
    UnicodeTables.s_bracketKnownClose.Add(8815, 8814);
    UnicodeTables.s_bracketKnownClose.Add(8816, 8817);
    UnicodeTables.s_bracketKnownClose.Add(8817, 8816);
    UnicodeTables.s_bracketKnownClose.Add(8818, 8819);
    UnicodeTables.s_bracketKnownClose.Add(8819, 8818);
    UnicodeTables.s_bracketKnownClose.Add(8820, 8821);
    UnicodeTables.s_bracketKnownClose.Add(8821, 8820);
    UnicodeTables.s_bracketKnownClose.Add(8822, 8823);
    UnicodeTables.s_bracketKnownClose.Add(8823, 8822);
    UnicodeTables.s_bracketKnownClose.Add(8824, 8825);
    UnicodeTables.s_bracketKnownClose.Add(8825, 8824);
    UnicodeTables.s_bracketKnownClose.Add(8826, 8827);
    UnicodeTables.s_bracketKnownClose.Add(8827, 8826);
    UnicodeTables.s_bracketKnownClose.Add(8828, 8829);
    UnicodeTables.s_bracketKnownClose.Add(8829, 8828);
    UnicodeTables.s_bracketKnownClose.Add(8830, 8831);
    UnicodeTables.s_bracketKnownClose.Add(8831, 8830);
    UnicodeTables.s_bracketKnownClose.Add(8832, 8833);
    UnicodeTables.s_bracketKnownClose.Add(8833, 8832);
    UnicodeTables.s_bracketKnownClose.Add(8834, 8835);
    UnicodeTables.s_bracketKnownClose.Add(8835, 8834);
    UnicodeTables.s_bracketKnownClose.Add(8836, 8837);
    UnicodeTables.s_bracketKnownClose.Add(8837, 8836);
    UnicodeTables.s_bracketKnownClose.Add(8838, 8839);
    UnicodeTables.s_bracketKnownClose.Add(8839, 8838);
    UnicodeTables.s_bracketKnownClose.Add(8840, 8841);
    UnicodeTables.s_bracketKnownClose.Add(8841, 8840);
    UnicodeTables.s_bracketKnownClose.Add(8842, 8843);
    UnicodeTables.s_bracketKnownClose.Add(8843, 8842);
    UnicodeTables.s_bracketKnownClose.Add(8847, 8848);
    UnicodeTables.s_bracketKnownClose.Add(8848, 8847);
    UnicodeTables.s_bracketKnownClose.Add(8849, 8850);
    UnicodeTables.s_bracketKnownClose.Add(8850, 8849);
    UnicodeTables.s_bracketKnownClose.Add(8856, 10680);
    UnicodeTables.s_bracketKnownClose.Add(8866, 8867);
    UnicodeTables.s_bracketKnownClose.Add(8867, 8866);
    UnicodeTables.s_bracketKnownClose.Add(8870, 10974);
    UnicodeTables.s_bracketKnownClose.Add(8872, 10980);
    UnicodeTables.s_bracketKnownClose.Add(8873, 10979);
    UnicodeTables.s_bracketKnownClose.Add(8875, 10981);
    UnicodeTables.s_bracketKnownClose.Add(8880, 8881);
    UnicodeTables.s_bracketKnownClose.Add(8881, 8880);
    UnicodeTables.s_bracketKnownClose.Add(8882, 8883);
    UnicodeTables.s_bracketKnownClose.Add(8883, 8882);
    UnicodeTables.s_bracketKnownClose.Add(8884, 8885);
    UnicodeTables.s_bracketKnownClose.Add(8885, 8884);
    UnicodeTables.s_bracketKnownClose.Add(8886, 8887);
    UnicodeTables.s_bracketKnownClose.Add(8887, 8886);
    UnicodeTables.s_bracketKnownClose.Add(8905, 8906);
    UnicodeTables.s_bracketKnownClose.Add(8906, 8905);
    UnicodeTables.s_bracketKnownClose.Add(8907, 8908);
    UnicodeTables.s_bracketKnownClose.Add(8908, 8907);
    UnicodeTables.s_bracketKnownClose.Add(8909, 8771);
    UnicodeTables.s_bracketKnownClose.Add(8912, 8913);
    UnicodeTables.s_bracketKnownClose.Add(8913, 8912);
    UnicodeTables.s_bracketKnownClose.Add(8918, 8919);
    UnicodeTables.s_bracketKnownClose.Add(8919, 8918);
    UnicodeTables.s_bracketKnownClose.Add(8920, 8921);
    UnicodeTables.s_bracketKnownClose.Add(8921, 8920);
    UnicodeTables.s_bracketKnownClose.Add(8922, 8923);
    UnicodeTables.s_bracketKnownClose.Add(8923, 8922);
    UnicodeTables.s_bracketKnownClose.Add(8924, 8925);
    UnicodeTables.s_bracketKnownClose.Add(8925, 8924);
    UnicodeTables.s_bracketKnownClose.Add(8926, 8927);
    UnicodeTables.s_bracketKnownClose.Add(8927, 8926);
    UnicodeTables.s_bracketKnownClose.Add(8928, 8929);
    UnicodeTables.s_bracketKnownClose.Add(8929, 8928);
    UnicodeTables.s_bracketKnownClose.Add(8930, 8931);
    UnicodeTables.s_bracketKnownClose.Add(8931, 8930);
    UnicodeTables.s_bracketKnownClose.Add(8932, 8933);
    UnicodeTables.s_bracketKnownClose.Add(8933, 8932);
    UnicodeTables.s_bracketKnownClose.Add(8934, 8935);
    UnicodeTables.s_bracketKnownClose.Add(8935, 8934);
    UnicodeTables.s_bracketKnownClose.Add(8936, 8937);
    UnicodeTables.s_bracketKnownClose.Add(8937, 8936);
    UnicodeTables.s_bracketKnownClose.Add(8938, 8939);
    UnicodeTables.s_bracketKnownClose.Add(8939, 8938);
    UnicodeTables.s_bracketKnownClose.Add(8940, 8941);
    UnicodeTables.s_bracketKnownClose.Add(8941, 8940);
    UnicodeTables.s_bracketKnownClose.Add(8944, 8945);
    UnicodeTables.s_bracketKnownClose.Add(8945, 8944);
    UnicodeTables.s_bracketKnownClose.Add(8946, 8954);
    UnicodeTables.s_bracketKnownClose.Add(8947, 8955);
    UnicodeTables.s_bracketKnownClose.Add(8948, 8956);
    UnicodeTables.s_bracketKnownClose.Add(8950, 8957);
    UnicodeTables.s_bracketKnownClose.Add(8951, 8958);
    UnicodeTables.s_bracketKnownClose.Add(8954, 8946);
    UnicodeTables.s_bracketKnownClose.Add(8955, 8947);
    UnicodeTables.s_bracketKnownClose.Add(8956, 8948);
    UnicodeTables.s_bracketKnownClose.Add(8957, 8950);
    UnicodeTables.s_bracketKnownClose.Add(8958, 8951);
    UnicodeTables.s_bracketKnownClose.Add(8968, 8969);
    UnicodeTables.s_bracketKnownClose.Add(8969, 8968);
    UnicodeTables.s_bracketKnownClose.Add(8970, 8971);
    UnicodeTables.s_bracketKnownClose.Add(8971, 8970);
    UnicodeTables.s_bracketKnownClose.Add(9001, 9002);
    UnicodeTables.s_bracketKnownClose.Add(9002, 9001);
    UnicodeTables.s_bracketKnownClose.Add(10088, 10089);
    UnicodeTables.s_bracketKnownClose.Add(10089, 10088);
    UnicodeTables.s_bracketKnownClose.Add(10090, 10091);
    UnicodeTables.s_bracketKnownClose.Add(10091, 10090);
    UnicodeTables.s_bracketKnownClose.Add(10092, 10093);
    UnicodeTables.s_bracketKnownClose.Add(10093, 10092);
    UnicodeTables.s_bracketKnownClose.Add(10094, 10095);
    UnicodeTables.s_bracketKnownClose.Add(10095, 10094);
    UnicodeTables.s_bracketKnownClose.Add(10096, 10097);
    UnicodeTables.s_bracketKnownClose.Add(10097, 10096);
    UnicodeTables.s_bracketKnownClose.Add(10098, 10099);
    UnicodeTables.s_bracketKnownClose.Add(10099, 10098);
    UnicodeTables.s_bracketKnownClose.Add(10100, 10101);
    UnicodeTables.s_bracketKnownClose.Add(10101, 10100);
    UnicodeTables.s_bracketKnownClose.Add(10179, 10180);
    UnicodeTables.s_bracketKnownClose.Add(10180, 10179);
    UnicodeTables.s_bracketKnownClose.Add(10181, 10182);
    UnicodeTables.s_bracketKnownClose.Add(10182, 10181);
    UnicodeTables.s_bracketKnownClose.Add(10184, 10185);
    UnicodeTables.s_bracketKnownClose.Add(10185, 10184);
    UnicodeTables.s_bracketKnownClose.Add(10187, 10189);
    UnicodeTables.s_bracketKnownClose.Add(10189, 10187);
    UnicodeTables.s_bracketKnownClose.Add(10197, 10198);
    UnicodeTables.s_bracketKnownClose.Add(10198, 10197);
    UnicodeTables.s_bracketKnownClose.Add(10205, 10206);
    UnicodeTables.s_bracketKnownClose.Add(10206, 10205);
    UnicodeTables.s_bracketKnownClose.Add(10210, 10211);
    UnicodeTables.s_bracketKnownClose.Add(10211, 10210);
    UnicodeTables.s_bracketKnownClose.Add(10212, 10213);
    UnicodeTables.s_bracketKnownClose.Add(10213, 10212);
    UnicodeTables.s_bracketKnownClose.Add(10214, 10215);
    UnicodeTables.s_bracketKnownClose.Add(10215, 10214);
    UnicodeTables.s_bracketKnownClose.Add(10216, 10217);
    UnicodeTables.s_bracketKnownClose.Add(10217, 10216);
    UnicodeTables.s_bracketKnownClose.Add(10218, 10219);
    UnicodeTables.s_bracketKnownClose.Add(10219, 10218);
    UnicodeTables.s_bracketKnownClose.Add(10220, 10221);
    UnicodeTables.s_bracketKnownClose.Add(10221, 10220);
    UnicodeTables.s_bracketKnownClose.Add(10222, 10223);
    UnicodeTables.s_bracketKnownClose.Add(10223, 10222);
    UnicodeTables.s_bracketKnownClose.Add(10627, 10628);
    UnicodeTables.s_bracketKnownClose.Add(10628, 10627);
    UnicodeTables.s_bracketKnownClose.Add(10629, 10630);
    UnicodeTables.s_bracketKnownClose.Add(10630, 10629);
    UnicodeTables.s_bracketKnownClose.Add(10631, 10632);
    UnicodeTables.s_bracketKnownClose.Add(10632, 10631);
    UnicodeTables.s_bracketKnownClose.Add(10633, 10634);
    UnicodeTables.s_bracketKnownClose.Add(10634, 10633);
    UnicodeTables.s_bracketKnownClose.Add(10635, 10636);
    UnicodeTables.s_bracketKnownClose.Add(10636, 10635);
    UnicodeTables.s_bracketKnownClose.Add(10637, 10640);
    UnicodeTables.s_bracketKnownClose.Add(10638, 10639);
    UnicodeTables.s_bracketKnownClose.Add(10639, 10638);
    UnicodeTables.s_bracketKnownClose.Add(10640, 10637);
    UnicodeTables.s_bracketKnownClose.Add(10641, 10642);
    UnicodeTables.s_bracketKnownClose.Add(10642, 10641);
    UnicodeTables.s_bracketKnownClose.Add(10643, 10644);
    UnicodeTables.s_bracketKnownClose.Add(10644, 10643);
    UnicodeTables.s_bracketKnownClose.Add(10645, 10646);
    UnicodeTables.s_bracketKnownClose.Add(10646, 10645);
    UnicodeTables.s_bracketKnownClose.Add(10647, 10648);
    UnicodeTables.s_bracketKnownClose.Add(10648, 10647);
    UnicodeTables.s_bracketKnownClose.Add(10680, 8856);
    UnicodeTables.s_bracketKnownClose.Add(10688, 10689);
    UnicodeTables.s_bracketKnownClose.Add(10689, 10688);
    UnicodeTables.s_bracketKnownClose.Add(10692, 10693);
    UnicodeTables.s_bracketKnownClose.Add(10693, 10692);
    UnicodeTables.s_bracketKnownClose.Add(10703, 10704);
    UnicodeTables.s_bracketKnownClose.Add(10704, 10703);
    UnicodeTables.s_bracketKnownClose.Add(10705, 10706);
    UnicodeTables.s_bracketKnownClose.Add(10706, 10705);
    UnicodeTables.s_bracketKnownClose.Add(10708, 10709);
    UnicodeTables.s_bracketKnownClose.Add(10709, 10708);
    UnicodeTables.s_bracketKnownClose.Add(10712, 10713);
    UnicodeTables.s_bracketKnownClose.Add(10713, 10712);
    UnicodeTables.s_bracketKnownClose.Add(10714, 10715);
    UnicodeTables.s_bracketKnownClose.Add(10715, 10714);
    UnicodeTables.s_bracketKnownClose.Add(10741, 8725);
    UnicodeTables.s_bracketKnownClose.Add(10744, 10745);
    UnicodeTables.s_bracketKnownClose.Add(10745, 10744);
    UnicodeTables.s_bracketKnownClose.Add(10748, 10749);
    UnicodeTables.s_bracketKnownClose.Add(10749, 10748);
    UnicodeTables.s_bracketKnownClose.Add(10795, 10796);
    UnicodeTables.s_bracketKnownClose.Add(10796, 10795);
    UnicodeTables.s_bracketKnownClose.Add(10797, 10798);
    UnicodeTables.s_bracketKnownClose.Add(10798, 10797);
    UnicodeTables.s_bracketKnownClose.Add(10804, 10805);
    UnicodeTables.s_bracketKnownClose.Add(10805, 10804);
    UnicodeTables.s_bracketKnownClose.Add(10812, 10813);
    UnicodeTables.s_bracketKnownClose.Add(10813, 10812);
    UnicodeTables.s_bracketKnownClose.Add(10852, 10853);
    UnicodeTables.s_bracketKnownClose.Add(10853, 10852);
    UnicodeTables.s_bracketKnownClose.Add(10873, 10874);
    UnicodeTables.s_bracketKnownClose.Add(10874, 10873);
    UnicodeTables.s_bracketKnownClose.Add(10877, 10878);
    UnicodeTables.s_bracketKnownClose.Add(10878, 10877);
    UnicodeTables.s_bracketKnownClose.Add(10879, 10880);
    UnicodeTables.s_bracketKnownClose.Add(10880, 10879);
    UnicodeTables.s_bracketKnownClose.Add(10881, 10882);
    UnicodeTables.s_bracketKnownClose.Add(10882, 10881);
    UnicodeTables.s_bracketKnownClose.Add(10883, 10884);
    UnicodeTables.s_bracketKnownClose.Add(10884, 10883);
    UnicodeTables.s_bracketKnownClose.Add(10891, 10892);
    UnicodeTables.s_bracketKnownClose.Add(10892, 10891);
    UnicodeTables.s_bracketKnownClose.Add(10897, 10898);
    UnicodeTables.s_bracketKnownClose.Add(10898, 10897);
    UnicodeTables.s_bracketKnownClose.Add(10899, 10900);
    UnicodeTables.s_bracketKnownClose.Add(10900, 10899);
    UnicodeTables.s_bracketKnownClose.Add(10901, 10902);
    UnicodeTables.s_bracketKnownClose.Add(10902, 10901);
    UnicodeTables.s_bracketKnownClose.Add(10903, 10904);
    UnicodeTables.s_bracketKnownClose.Add(10904, 10903);
    UnicodeTables.s_bracketKnownClose.Add(10905, 10906);
    UnicodeTables.s_bracketKnownClose.Add(10906, 10905);
    UnicodeTables.s_bracketKnownClose.Add(10907, 10908);
    UnicodeTables.s_bracketKnownClose.Add(10908, 10907);
    UnicodeTables.s_bracketKnownClose.Add(10913, 10914);
    UnicodeTables.s_bracketKnownClose.Add(10914, 10913);
    UnicodeTables.s_bracketKnownClose.Add(10918, 10919);
    UnicodeTables.s_bracketKnownClose.Add(10919, 10918);
    UnicodeTables.s_bracketKnownClose.Add(10920, 10921);
    UnicodeTables.s_bracketKnownClose.Add(10921, 10920);
    UnicodeTables.s_bracketKnownClose.Add(10922, 10923);
    UnicodeTables.s_bracketKnownClose.Add(10923, 10922);
    UnicodeTables.s_bracketKnownClose.Add(10924, 10925);
    UnicodeTables.s_bracketKnownClose.Add(10925, 10924);
    UnicodeTables.s_bracketKnownClose.Add(10927, 10928);
    UnicodeTables.s_bracketKnownClose.Add(10928, 10927);
    UnicodeTables.s_bracketKnownClose.Add(10931, 10932);
    UnicodeTables.s_bracketKnownClose.Add(10932, 10931);
    UnicodeTables.s_bracketKnownClose.Add(10939, 10940);
    UnicodeTables.s_bracketKnownClose.Add(10940, 10939);
    UnicodeTables.s_bracketKnownClose.Add(10941, 10942);
    UnicodeTables.s_bracketKnownClose.Add(10942, 10941);
    UnicodeTables.s_bracketKnownClose.Add(10943, 10944);
    UnicodeTables.s_bracketKnownClose.Add(10944, 10943);
    UnicodeTables.s_bracketKnownClose.Add(10945, 10946);
    UnicodeTables.s_bracketKnownClose.Add(10946, 10945);
    UnicodeTables.s_bracketKnownClose.Add(10947, 10948);
    UnicodeTables.s_bracketKnownClose.Add(10948, 10947);
    UnicodeTables.s_bracketKnownClose.Add(10949, 10950);
    UnicodeTables.s_bracketKnownClose.Add(10950, 10949);
    UnicodeTables.s_bracketKnownClose.Add(10957, 10958);
    UnicodeTables.s_bracketKnownClose.Add(10958, 10957);
    UnicodeTables.s_bracketKnownClose.Add(10959, 10960);
    UnicodeTables.s_bracketKnownClose.Add(10960, 10959);
    UnicodeTables.s_bracketKnownClose.Add(10961, 10962);
    UnicodeTables.s_bracketKnownClose.Add(10962, 10961);
    UnicodeTables.s_bracketKnownClose.Add(10963, 10964);
    UnicodeTables.s_bracketKnownClose.Add(10964, 10963);
    UnicodeTables.s_bracketKnownClose.Add(10965, 10966);
    UnicodeTables.s_bracketKnownClose.Add(10966, 10965);
    UnicodeTables.s_bracketKnownClose.Add(10974, 8870);
    UnicodeTables.s_bracketKnownClose.Add(10979, 8873);
    UnicodeTables.s_bracketKnownClose.Add(10980, 8872);
    UnicodeTables.s_bracketKnownClose.Add(10981, 8875);
    UnicodeTables.s_bracketKnownClose.Add(10988, 10989);
    UnicodeTables.s_bracketKnownClose.Add(10989, 10988);
    UnicodeTables.s_bracketKnownClose.Add(10999, 11000);
    UnicodeTables.s_bracketKnownClose.Add(11000, 10999);
    UnicodeTables.s_bracketKnownClose.Add(11001, 11002);
    UnicodeTables.s_bracketKnownClose.Add(11002, 11001);
    UnicodeTables.s_bracketKnownClose.Add(11778, 11779);
    UnicodeTables.s_bracketKnownClose.Add(11779, 11778);
    UnicodeTables.s_bracketKnownClose.Add(11780, 11781);
    UnicodeTables.s_bracketKnownClose.Add(11781, 11780);
    UnicodeTables.s_bracketKnownClose.Add(11785, 11786);
    UnicodeTables.s_bracketKnownClose.Add(11786, 11785);
    UnicodeTables.s_bracketKnownClose.Add(11788, 11789);
    UnicodeTables.s_bracketKnownClose.Add(11789, 11788);
    UnicodeTables.s_bracketKnownClose.Add(11804, 11805);
    UnicodeTables.s_bracketKnownClose.Add(11805, 11804);
    UnicodeTables.s_bracketKnownClose.Add(11808, 11809);
    UnicodeTables.s_bracketKnownClose.Add(11809, 11808);
    UnicodeTables.s_bracketKnownClose.Add(11810, 11811);
    UnicodeTables.s_bracketKnownClose.Add(11811, 11810);
    UnicodeTables.s_bracketKnownClose.Add(11812, 11813);
    UnicodeTables.s_bracketKnownClose.Add(11813, 11812);
    UnicodeTables.s_bracketKnownClose.Add(11814, 11815);
    UnicodeTables.s_bracketKnownClose.Add(11815, 11814);
    UnicodeTables.s_bracketKnownClose.Add(11816, 11817);
    UnicodeTables.s_bracketKnownClose.Add(11817, 11816);
    UnicodeTables.s_bracketKnownClose.Add(12296, 12297);
    UnicodeTables.s_bracketKnownClose.Add(12297, 12296);
    UnicodeTables.s_bracketKnownClose.Add(12298, 12299);
    UnicodeTables.s_bracketKnownClose.Add(12299, 12298);
    UnicodeTables.s_bracketKnownClose.Add(12300, 12301);
    UnicodeTables.s_bracketKnownClose.Add(12301, 12300);
    UnicodeTables.s_bracketKnownClose.Add(12302, 12303);
    UnicodeTables.s_bracketKnownClose.Add(12303, 12302);
    UnicodeTables.s_bracketKnownClose.Add(12304, 12305);
    UnicodeTables.s_bracketKnownClose.Add(12305, 12304);
    UnicodeTables.s_bracketKnownClose.Add(12308, 12309);
    UnicodeTables.s_bracketKnownClose.Add(12309, 12308);
    UnicodeTables.s_bracketKnownClose.Add(12310, 12311);
    UnicodeTables.s_bracketKnownClose.Add(12311, 12310);
    UnicodeTables.s_bracketKnownClose.Add(12312, 12313);
    UnicodeTables.s_bracketKnownClose.Add(12313, 12312);
    UnicodeTables.s_bracketKnownClose.Add(12314, 12315);
    UnicodeTables.s_bracketKnownClose.Add(12315, 12314);
    UnicodeTables.s_bracketKnownClose.Add(65113, 65114);
    UnicodeTables.s_bracketKnownClose.Add(65114, 65113);
    UnicodeTables.s_bracketKnownClose.Add(65115, 65116);
    UnicodeTables.s_bracketKnownClose.Add(65116, 65115);
    UnicodeTables.s_bracketKnownClose.Add(65117, 65118);
    UnicodeTables.s_bracketKnownClose.Add(65118, 65117);
    UnicodeTables.s_bracketKnownClose.Add(65124, 65125);
    UnicodeTables.s_bracketKnownClose.Add(65125, 65124);
    UnicodeTables.s_bracketKnownClose.Add(65288, 65289);
    UnicodeTables.s_bracketKnownClose.Add(65289, 65288);
    UnicodeTables.s_bracketKnownClose.Add(65308, 65310);
    UnicodeTables.s_bracketKnownClose.Add(65310, 65308);
    UnicodeTables.s_bracketKnownClose.Add(65339, 65341);
    UnicodeTables.s_bracketKnownClose.Add(65341, 65339);
    UnicodeTables.s_bracketKnownClose.Add(65371, 65373);
    UnicodeTables.s_bracketKnownClose.Add(65373, 65371);
    UnicodeTables.s_bracketKnownClose.Add(65375, 65376);
    UnicodeTables.s_bracketKnownClose.Add(65376, 65375);
    UnicodeTables.s_bracketKnownClose.Add(65378, 65379);
    UnicodeTables.s_bracketKnownClose.Add(65379, 65378);
    // Loads the property tables from this class's own assembly, after both bracket maps are
    // complete.
    UnicodeTables.Initialize(typeof (UnicodeTables).Assembly);
  }

  /// <summary>
  /// Fills the eleven property tables one after another from resources located by
  /// FindResourceStream. Each stream is disposed as soon as its EntryTable constructor returns, so
  /// every table receives its data during construction. When a resource is not found, null reaches
  /// the EntryTable constructor, because a using statement accepts a null resource; the outcome
  /// then depends on EntryTable.
  /// </summary>
  private static void Initialize(Assembly assembly)
  {
    // The name is matched as a suffix, so a resource carrying a namespace prefix in front of this
    // file name is still found.
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "DerivedBidiClass.dat"))
      UnicodeTables.s_bidiClassProp = new EntryTable(stream);
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "DerivedJoiningGroup.dat"))
      UnicodeTables.s_joiningGroupProp = new EntryTable(stream);
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "DerivedJoiningType.dat"))
      UnicodeTables.s_joiningTypeProp = new EntryTable(stream);
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "EastAsianWidth.dat"))
      UnicodeTables.s_eastAsianWidthProp = new EntryTable(stream);
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "GeneralCategory.dat"))
      UnicodeTables.s_generalCategoryProp = new EntryTable(stream);
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "GraphemeBreak.dat"))
      UnicodeTables.s_graphemeBreakProp = new EntryTable(stream);
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "LineBreak.dat"))
      UnicodeTables.s_lineBreakProp = new EntryTable(stream);
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "ScriptExtensions.dat"))
      UnicodeTables.s_scriptExtensionProp = new EntryTable(stream);
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "Scripts.dat"))
      UnicodeTables.s_scriptProp = new EntryTable(stream);
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "VerticalOrientation.dat"))
      UnicodeTables.s_verticalOrientationProp = new EntryTable(stream);
    using (Stream stream = UnicodeTables.FindResourceStream(assembly, "WordBreaks.dat"))
      UnicodeTables.s_wordBreakProp = new EntryTable(stream);
  }

  /// <summary>
  /// Scans the manifest resource names in the order GetManifestResourceNames returns them. It opens
  /// the first name that ends with name, ignoring case. A longer name that merely ends with the
  /// same text also matches, and whichever appears first wins. Returns null when nothing matches.
  /// The caller owns the returned stream and must dispose it, as Initialize does with using.
  /// </summary>
  internal static Stream FindResourceStream(Assembly assembly, string name)
  {
    foreach (string manifestResourceName in assembly.GetManifestResourceNames())
    {
      // OrdinalIgnoreCase compares characters without culture rules, so "scripts.dat" matches
      // "Scripts.dat".
      if (manifestResourceName.EndsWith(name, StringComparison.OrdinalIgnoreCase))
        return assembly.GetManifestResourceStream(manifestResourceName);
    }
    // No resource name ended with the requested text.
    return (Stream) null;
  }

  /// <summary>
  /// Returns the signed partner from s_bracketKnownOpen: positive for an opening character,
  /// negative for a closing one, and 0 when the character is not in the map. For 91 the result is
  /// 93; for 93 it is -91, whose absolute value is the opener's code.
  /// </summary>
  internal static int GetPairedBracket(int character)
  {
    int num;
    return UnicodeTables.s_bracketKnownOpen.TryGetValue(character, out num) ? num : 0;
  }

  /// <summary>
  /// Fixed swap between two pairs of codes, in both directions: 9001 with 12296 and 9002 with
  /// 12297. Anything else returns 0. These four codes also appear in the bracket maps with other
  /// partners; there 9001 pairs with 9002. This switch links the two pairs to each other instead.
  /// </summary>
  internal static int GetAngleBracketMirror(int canonical)
  {
    switch (canonical)
    {
      case 9001:
        return 12296;
      case 9002:
        return 12297;
      case 12296:
        return 9001;
      case 12297:
        return 9002;
      default:
        return 0;
    }
  }

  /// <summary>
  /// Returns the unsigned counterpart from s_bracketKnownClose, or 0 when the character has no
  /// entry. For 171 the result is 187 and for 187 it is 171, although GetPairedBracket returns 0
  /// for both.
  /// </summary>
  internal static int GetMirroredBracket(int character)
  {
    int num;
    return UnicodeTables.s_bracketKnownClose.TryGetValue(character, out num) ? num : 0;
  }

  /// <summary>
  /// True only when the bidi table has an entry for the character and that entry's raw Primary
  /// value is 13. Unlisted characters return false without consulting the range defaults that
  /// GetBidiClass applies.
  /// </summary>
  internal static bool IsBidiSpecialClass(int character)
  {
    int fromCharacter = UnicodeTables.s_bidiClassProp.FindIndex(character);
    if (fromCharacter < 0)
      return false;
    // Compares the raw Primary value as an int rather than casting it to BidiClass.
    return (int) UnicodeTables.s_bidiClassProp.Entries[fromCharacter].Primary == 13;
  }

  /// <summary>
  /// Uses the table value when an entry exists. Otherwise it applies range defaults in a fixed
  /// order, where the first match returns: AL ranges, then R ranges, then ET, then BN for
  /// noncharacters and default ignorables, and L for everything else.
  /// </summary>
  internal static BidiClass GetBidiClass(int character)
  {
    int fromCharacter = UnicodeTables.s_bidiClassProp.FindIndex(character);
    if (fromCharacter >= 0)
      return (BidiClass) UnicodeTables.s_bidiClassProp.Entries[fromCharacter].Primary;
    // AL default: 1536 to 2303 except 1984 to 2143 and 2160 to 2207; 64336 to 65279 except 64976
    // to 65007 and 65024 to 65135; and any value whose bits under mask 130816 equal 126464, such
    // as 126464 to 126719. Example: unlisted 2150 lies in 1536 to 2303 and in 2144 to 2159, so it
    // is AL.
    if (character >= 1536 && character <= 2303 && (character <= 1983 || character >= 2208 || character >= 2144 && character <= 2159) || (character >= 64336 && character <= 65279 && (character <= 64975 || character >= 65136 || character >= 65008 && character <= 65023) || (character & 130816) == 126464))
      return BidiClass.AL;
    // R covers 1424 to 1535, 1984 to 2143, 2160 to 2207, 64285 to 64335, 124928 to 126463, values
    // whose bits under mask 129024 equal 67584 (e.g. 67584 to 69631), and values whose bits under
    // mask 130816 equal 126720 (e.g. 126720 to 126975). Example: 2000 fails every AL test and
    // lands here as R. Otherwise 8352 to 8399 gives ET, then IsNoncharacter or IsDefaultIgnorable
    // gives BN, else L.
    return character >= 1984 && character <= 2143 || character >= 124928 && character <= 126463 || (character >= 1424 && character <= 1535 || character >= 2160 && character <= 2207 || character >= 64285 && character <= 64335 || (character & 129024) == 67584) || (character & 130816) == 126720 ? BidiClass.R : (character >= 8352 && character <= 8399 ? BidiClass.ET : (UnicodeTables.IsNoncharacter(character) || UnicodeTables.IsDefaultIgnorable(character) ? BidiClass.BN : BidiClass.L));
  }

  /// <summary>
  /// Fixed membership test that ignores the bidi table: 1564, 8206, 8207, 8234 to 8238 and 8294 to
  /// 8297 return true, and every other value returns false.
  /// </summary>
  internal static bool IsBidiControl(int character)
  {
    // The three single values are tested first. Any other value is decided by the two ranges, so
    // 8236 gives true and 8239 gives false.
    if (character != 8206 && character != 8207 && character != 1564)
      return character >= 8294 && character <= 8297 || character >= 8234 && character <= 8238;
    return true;
  }

  /// <summary>
  /// Returns the table value, or No_Joining_Group when the character has no entry.
  /// </summary>
  internal static JoiningGroup GetJoiningGroup(int character)
  {
    int fromCharacter = UnicodeTables.s_joiningGroupProp.FindIndex(character);
    if (fromCharacter >= 0)
      return (JoiningGroup) UnicodeTables.s_joiningGroupProp.Entries[fromCharacter].Primary;
    return JoiningGroup.No_Joining_Group;
  }

  /// <summary>
  /// Returns the table value, or U when the character has no entry.
  /// </summary>
  internal static JoiningType GetJoiningType(int character)
  {
    int fromCharacter = UnicodeTables.s_joiningTypeProp.FindIndex(character);
    if (fromCharacter >= 0)
      return (JoiningType) UnicodeTables.s_joiningTypeProp.Entries[fromCharacter].Primary;
    return JoiningType.U;
  }

  /// <summary>
  /// Unlike the getters that read Entries[i].Primary, this one passes both the entry index and the
  /// character to ResolveByte. Unlisted characters in 13312 to 19903, 19968 to 40959, 63744 to
  /// 64255, 131072 to 196605 or 196608 to 262141 default to Wide, and anything else to Neutral.
  /// Example: unlisted 20000 is Wide; unlisted 262142 is Neutral.
  /// </summary>
  internal static EastAsianWidth GetEastAsianWidth(int character)
  {
    int fromCharacter = UnicodeTables.s_eastAsianWidthProp.FindIndex(character);
    if (fromCharacter >= 0)
      return (EastAsianWidth) UnicodeTables.s_eastAsianWidthProp.ResolveByte(fromCharacter, character);
    return character >= 13312 && character <= 19903 || character >= 19968 && character <= 40959 || character >= 63744 && character <= 64255 || character >= 131072 && character <= 196605 || character >= 196608 && character <= 262141 ? EastAsianWidth.Wide : EastAsianWidth.Neutral;
  }

  /// <summary>
  /// Resolves through ResolveByte with the entry index and the character, like the width lookup. An
  /// unlisted character is Cn.
  /// </summary>
  internal static GeneralCategory GetGeneralCategory(int character)
  {
    int fromCharacter = UnicodeTables.s_generalCategoryProp.FindIndex(character);
    if (fromCharacter >= 0)
      return (GeneralCategory) UnicodeTables.s_generalCategoryProp.ResolveByte(fromCharacter, character);
    return GeneralCategory.Cn;
  }

  /// <summary>
  /// Returns the table value, or Other when the character has no entry.
  /// </summary>
  internal static GraphemeBreak GetGraphemeBreak(int character)
  {
    int fromCharacter = UnicodeTables.s_graphemeBreakProp.FindIndex(character);
    if (fromCharacter >= 0)
      return (GraphemeBreak) UnicodeTables.s_graphemeBreakProp.Entries[fromCharacter].Primary;
    return GraphemeBreak.Other;
  }

  /// <summary>
  /// Returns the table value, or Other when the character has no entry.
  /// </summary>
  internal static WordBreak GetWordBreak(int character)
  {
    int fromCharacter = UnicodeTables.s_wordBreakProp.FindIndex(character);
    if (fromCharacter >= 0)
      return (WordBreak) UnicodeTables.s_wordBreakProp.Entries[fromCharacter].Primary;
    return WordBreak.Other;
  }

  /// <summary>
  /// Uses ResolveByte when an entry exists. Otherwise it returns ID for the wide ranges used by
  /// GetEastAsianWidth plus 126976 to 131069, then PR for 8352 to 8399, and XX for anything else.
  /// Example: unlisted 8360 misses every ID range and gets PR; unlisted 131070 falls in the gap
  /// between 131069 and 131072 and gets XX.
  /// </summary>
  internal static LineBreakingClass GetLineBreakingClass(int character)
  {
    int fromCharacter = UnicodeTables.s_lineBreakProp.FindIndex(character);
    if (fromCharacter >= 0)
      return (LineBreakingClass) UnicodeTables.s_lineBreakProp.ResolveByte(fromCharacter, character);
    if (character >= 13312 && character <= 19903 || character >= 19968 && character <= 40959 || (character >= 63744 && character <= 64255 || character >= 126976 && character <= 131069 || character >= 131072 && character <= 196605) || character >= 196608 && character <= 262141)
      return LineBreakingClass.ID;
    return character >= 8352 && character <= 8399 ? LineBreakingClass.PR : LineBreakingClass.XX;
  }

  /// <summary>
  /// Returns the table value, or NoExtension when the character has no entry. The result can be
  /// passed to GetScriptCodes to obtain the set of script codes.
  /// </summary>
  internal static ScriptExtension GetScriptExtension(int character)
  {
    int fromCharacter = UnicodeTables.s_scriptExtensionProp.FindIndex(character);
    if (fromCharacter >= 0)
      return (ScriptExtension) UnicodeTables.s_scriptExtensionProp.Entries[fromCharacter].Primary;
    return ScriptExtension.NoExtension;
  }

  /// <summary>
  /// Indexes s_scriptCodeByExtension directly by the enum's integer value. The result is null for
  /// values 0 and 1 and for any value past the literal sets. A value outside the resized array
  /// throws IndexOutOfRangeException. The array returned is the stored instance itself, so writing
  /// into it changes what later calls return.
  /// </summary>
  internal static ScriptCode[] GetScriptCodes(ScriptExtension extension)
  {
    return UnicodeTables.s_scriptCodeByExtension[(int) extension];
  }

  /// <summary>
  /// Two-step lookup: the entry's Primary value indexes s_scriptCodeArray, which yields the
  /// ScriptCode. A stored value at or beyond the array's length throws IndexOutOfRangeException. An
  /// unlisted character is Unknown.
  /// </summary>
  internal static ScriptCode GetScriptCode(int character)
  {
    int fromCharacter = UnicodeTables.s_scriptProp.FindIndex(character);
    if (fromCharacter >= 0)
      return UnicodeTables.s_scriptCodeArray[(int) UnicodeTables.s_scriptProp.Entries[fromCharacter].Primary];
    return ScriptCode.Unknown;
  }

  /// <summary>
  /// Returns the table value when an entry exists. Otherwise it returns U when s_nonCharArray
  /// contains the character and R for the rest.
  /// </summary>
  internal static VerticalOrientation GetVerticalOrientation(int character)
  {
    int fromCharacter = UnicodeTables.s_verticalOrientationProp.FindIndex(character);
    if (fromCharacter >= 0)
      return (VerticalOrientation) UnicodeTables.s_verticalOrientationProp.Entries[fromCharacter].Primary;
    return UnicodeTables.s_nonCharArray.Contains(character) ? VerticalOrientation.U : VerticalOrientation.R;
  }

  /// <summary>
  /// Pure value test with no table. The values 32, 9 to 13, 28 to 31, 8192 to 8202 except 8199, and
  /// 133, 5760, 8232, 8233, 8287 and 12288 count as white space.
  /// </summary>
  internal static bool IsWhiteSpace(int character)
  {
    if (character == 32)
      return true;
    // Control ranges are accepted before the ternary below, so 10 returns true without reaching
    // the wider checks.
    if (character >= 9 && character <= 13 || character >= 28 && character <= 31)
      return true;
    // Inside 8192 to 8202 only 8199 is rejected, so 8200 returns true. Outside that range the
    // result comes from the equality list alone.
    return character >= 8192 && character <= 8202 ? character != 8199 : character == 133 || character == 5760 || character == 8232 || character == 8233 || character == 8287 || character == 12288;
  }

  /// <summary>
  /// Single-value test for 65532.
  /// </summary>
  internal static bool IsObjectReplacementChar(int character)
  {
    return character == 65532;
  }

  /// <summary>
  /// Single-value test for 9.
  /// </summary>
  internal static bool IsTab(int character)
  {
    return character == 9;
  }

  /// <summary>
  /// Single-value test for 173.
  /// </summary>
  internal static bool IsSoftHyphen(int character)
  {
    return character == 173;
  }

  /// <summary>
  /// True for three ranges: 6155 to 6157, 65024 to 65039 and 917760 to 917999. Example: 65030
  /// passes the first test, is below 917760, and 65030 &lt;= 65039 holds, so it is true.
  /// </summary>
  internal static bool IsVariationSelector(int character)
  {
    // The split at 917760 makes every value from 65040 to 917759 false.
    if (character >= 65024)
      return character >= 917760 ? character <= 917999 : character <= 65039;
    // Below 65024, only the three-value range 6155 to 6157 is accepted.
    return character >= 6155 && character <= 6157;
  }

  /// <summary>
  /// True for the nine listed values, for 65520 to 65528, and for 917506 to 921599 except 917536 to
  /// 917631 and 917760 to 917999. Values below 65520 that are not listed return false.
  /// </summary>
  internal static bool IsDefaultIgnorable(int character)
  {
    switch (character)
    {
      case 847:
      case 4447:
      case 4448:
      case 6068:
      case 6069:
      case 8293:
      case 12644:
      case 65440:
      case 917504:
        return true;
      default:
        // Example: 917520 is true; 917600 falls in the excluded gap 917536 to 917631 and is false;
        // 917505 is neither listed nor inside a range, so it is false too.
        if (character >= 65520)
          return character <= 65528 || character >= 917506 && character <= 921599 && (character <= 917535 || character >= 918000 || character >= 917632 && character <= 917759);
        return false;
    }
  }

  /// <summary>
  /// Mask test: (character &amp; 65534) == 65534 holds when the low 16 bits are 65534 or 65535,
  /// whatever the higher bits are. Both 65535 and 131070 therefore return true.
  /// </summary>
  internal static bool IsNoncharacter(int character)
  {
    // When the mask test fails, 64976 to 65007 is the only remaining range that returns true.
    // GetBidiClass relies on this result to assign BN to unlisted characters.
    if ((character & 65534) != 65534)
      return character >= 64976 && character <= 65007;
    return true;
  }
}
