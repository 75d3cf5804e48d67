#!/usr/bin/env python3
# Writes the 11 Unicode property tables (*.dat) that src/UnicodeTables.cs loads as embedded resources,
# from the Unicode Character Database files of Debian's unicode-data package (15.0, in /usr/share/unicode).
# Run from anywhere:  apt-get install unicode-data && python3 make_tables.py [UCD folder]
# Format (src/EntryTable.cs, src/TableEntry.cs): u16 big-endian count, then count entries of 6 bytes, sorted and
# not overlapping: 3-byte first code (bit 23 clear), u16 offset (range = [code, code+offset]), 1 value byte.
# Values are the C# enum values, read from the enum declarations in ../C1/Util/UnicodeEnums.cs; EastAsianWidth,
# GraphemeBreak and WordBreak (in src/InternalTypes.cs) are numbered in the ordinal order of the short
# UCD value aliases. Values the lookup returns by itself when a code is absent are left out where it is a constant.
# Unicode 15 to the Unicode 10 era enums: scripts and joining groups the enums lack are left out (the lookup then
# gives Unknown / No_Joining_Group), WSegSpace becomes XX, Extended_Pictographic becomes EBG (grapheme and word).
import os, re, sys

here = os.path.dirname(os.path.abspath(__file__))
ucd = sys.argv[1] if len(sys.argv) > 1 else '/usr/share/unicode'
src = open(os.path.join(here, '..', 'C1', 'Util', 'UnicodeEnums.cs')).read()

def enum(name):
    body = re.search(r'enum ' + name + r'\b[^{]*\{(.*?)\}', src, re.S).group(1)
    return {k: int(v) for k, v in re.findall(r'(\w+)\s*=\s*(\d+)', body)}

def ordinal(names):
    return {n: i for i, n in enumerate(names)}

def fields(path):
    for line in open(os.path.join(ucd, path), encoding='utf-8'):
        f = [x.strip() for x in line.split('#')[0].split(';')]
        if len(f) > 1:
            yield f

def read(path):
    """Yields (first, last, value) for the data lines of a UCD file."""
    for f in fields(path):
        a, _, b = f[0].partition('..')
        yield int(a, 16), int(b or a, 16), f[1]

def write(name, ranges, values, default=None):
    """ranges: (first, last, UCD value); values: UCD value -> byte; unknown values and the default are left out."""
    prop = {}
    for a, b, v in ranges:
        if v in values and values[v] != default:
            for c in range(a, b + 1):
                prop[c] = values[v]
    entries = []
    for c in sorted(prop):
        e = entries[-1] if entries else None
        if e and e[1] == c - 1 and e[2] == prop[c] and c - e[0] <= 0xFFFF:
            e[1] = c
        else:
            entries.append([c, c, prop[c]])
    out = bytearray(len(entries).to_bytes(2, 'big'))
    for a, b, v in entries:
        out += a.to_bytes(3, 'big') + (b - a).to_bytes(2, 'big') + bytes([v])
    open(os.path.join(here, name), 'wb').write(out)
    print(name, len(entries), 'entries', len(out), 'bytes')

stage = ordinal('CN CR EB EBG EM EX GAZ L LF LV LVT PP RI SM T V XX ZWJ'.split())
phase = ordinal('CR DQ EB EBG EM EX Extend FO GAZ HL KA LE LF MB ML MN NL NU RI SQ XX ZWJ'.split())
gcb_alias = {'Control': 'CN', 'Extend': 'EX', 'Prepend': 'PP', 'Regional_Indicator': 'RI', 'SpacingMark': 'SM'}
wb_alias = {'Double_Quote': 'DQ', 'ExtendNumLet': 'EX', 'Format': 'FO', 'Hebrew_Letter': 'HL', 'Katakana': 'KA',
            'ALetter': 'LE', 'MidNumLet': 'MB', 'MidLetter': 'ML', 'MidNum': 'MN', 'Newline': 'NL', 'Numeric': 'NU',
            'Regional_Indicator': 'RI', 'Single_Quote': 'SQ', 'WSegSpace': 'XX'}
# Extended_Pictographic codes without a grapheme/word break value of their own take E_Base_GAZ (EBG).
pictographic = [(a, b, 'EBG') for a, b, v in read('emoji/emoji-data.txt') if v == 'Extended_Pictographic']
gcb = [(a, b, gcb_alias.get(v, v)) for a, b, v in read('auxiliary/GraphemeBreakProperty.txt')]
wb = [(a, b, wb_alias.get(v, v)) for a, b, v in read('auxiliary/WordBreakProperty.txt')]

# Script short codes (Arab) -> long names (Arabic), for ScriptExtensions.txt.
long_name = {f[1]: f[2] for f in fields('PropertyValueAliases.txt') if f[0] == 'sc'}
scripts = enum('UnicodeScript')
extensions = enum('ScriptExtension')

def extension(codes):
    """The sorted set of known scripts joined by '_', else OtherExtension; no known script: left out."""
    known = sorted(c for c in codes.split() if long_name.get(c) in scripts)
    return '_'.join(known) if not known or '_'.join(known) in extensions else 'OtherExtension'

write('DerivedBidiClass.dat', read('extracted/DerivedBidiClass.txt'), enum('BidiClass'))
write('DerivedJoiningGroup.dat', read('extracted/DerivedJoiningGroup.txt'), enum('JoiningGroup'), enum('JoiningGroup')['No_Joining_Group'])
write('DerivedJoiningType.dat', read('extracted/DerivedJoiningType.txt'), enum('JoiningType'), enum('JoiningType')['U'])
write('EastAsianWidth.dat', read('EastAsianWidth.txt'), ordinal('A F H N Na W'.split()))
write('GeneralCategory.dat', read('extracted/DerivedGeneralCategory.txt'), enum('GeneralCategory'), enum('GeneralCategory')['Cn'])
write('GraphemeBreak.dat', pictographic + gcb, stage, stage['XX'])
write('LineBreak.dat', read('LineBreak.txt'), enum('LineBreakingClass'))
write('ScriptExtensions.dat', ((a, b, extension(v)) for a, b, v in read('ScriptExtensions.txt')), extensions, extensions['NoExtension'])
write('Scripts.dat', read('Scripts.txt'), scripts, scripts['Unknown'])
write('VerticalOrientation.dat', read('VerticalOrientation.txt'), enum('VerticalOrientation'))
write('WordBreaks.dat', pictographic + wb, phase, phase['XX'])
