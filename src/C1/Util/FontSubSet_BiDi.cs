/*
 * Resolves bidirectional embedding levels for each isolating run, assigns a script to every code
 * point, turns code points into a linked list of glyphs with substitution and positioning run
 * boundaries, and finally sets each glyph's flags and advance. All methods work on shared
 * per-code-point arrays of the partial class (codePointBuffer, bidiClasses, embeddingLevels,
 * codePointFlags, textFormats, scriptCodes, scriptTags), indexed by code-point position up to
 * codePointTotal. Script codes are filled, overridden by explicit format scripts and resolved per
 * grapheme before being turned into tags. BuildGlyphRuns reads the final levels and tags, and
 * LayoutRuns walks the glyph list BuildGlyphRuns creates.
 */
using System;

namespace C1.Util
{
	public partial class FontSubSet
	{
		/// <summary>
		/// Resolves one isolating run sequence that begins at start, whose code points all share
		/// levels[start], and raises their levels by the implicit rules. Members of the sequence
		/// are marked in reserveBits, and every later pass skips unmarked indices, so text inside a
		/// nested isolate is left for its own call. Classes in bidiClasses are rewritten in place.
		/// </summary>
		private void ResolveBidiRun(int start, int end)
		{
			BidiClass[] tc = this.bidiClasses;
			byte[] levels = this.embeddingLevels;
			uint[] breakBits = this.lineBreakBits;
			int runEnd = end;
			uint[] bits = this.reserveBits;
			// Clears membership bits over the whole range so marks from a previous call don't leak
			// into this one.
			BitSetHelper.ClearWordRange(bits, start, runEnd);
			BidiClass sos;
			int startLevel = levels[start];
			// The start-of-sequence type comes from the higher of this level and the level before
			// it, or the paragraph level (1 for right-to-left, else 0) at text start; odd means R.
			// Example: start level 2 after level 1 gives max 2, which is even, so L.
			if ((Math.Max(start > 0 ? levels[start - 1] : isRightToLeft ? 1 : 0, startLevel) & 1) != 0)
				sos = BidiClass.R;
			else
				sos = BidiClass.L;

			// X.10, BD13
			int limit = runEnd - 1;
			for (int i = start; i <= limit; i++)
			{
				// The sequence stops at the first level change; runEnd then limits all later
				// passes.
				if (levels[i] != startLevel)
				{
					runEnd = i;
					break;
				}

				BitSetHelper.SetBit(bits, i);
				BitSetHelper.SetBit(breakBits, i);
				var isolate = tc[i];
				if (isolate == BidiClass.RLI || isolate == BidiClass.LRI || isolate == BidiClass.FSI)
				{
					// An isolate initiator followed by deeper text jumps over that text to the PDI
					// at the same level, which joins the sequence. If none is found, runEnd stays
					// just after the initiator and the outer loop ends because i has reached
					// limit.
					if (i < limit && levels[i + 1] > startLevel)
					{
						runEnd = i + 1;
						for (i++; ; i++)
						{
							if (tc[i] == BidiClass.PDI && levels[i] == startLevel)
							{
								BitSetHelper.SetBit(bits, i);
								BitSetHelper.SetBit(breakBits, i);
								runEnd = end;
								break;
							}
							if (i >= limit)
								break;
						}
					}
				}
			}

			BidiClass eos;
			// The end-of-sequence type uses the same rule on the level just after runEnd, or on
			// the paragraph level when the sequence reaches codePointTotal.
			if ((Math.Max(runEnd < codePointTotal ? levels[runEnd] : isRightToLeft ? 1 : 0, startLevel) & 1) != 0)
				eos = BidiClass.R;
			else
				eos = BidiClass.L;

			BidiClass last = sos;

			// W1, process NSM
			for (int i = start; i < runEnd; i++)
			{
				if (BitSetHelper.TestBit(bits, i))
				{
					var tcI = tc[i];
					// A non-spacing mark takes the previous class, or ON after an isolate
					// initiator or PDI; at the start it takes sos.
					if (tcI == BidiClass.NSM)
					{
						switch (last)
						{
						case BidiClass.FSI:
						case BidiClass.LRI:
						case BidiClass.PDI:
						case BidiClass.RLI:
							tcI = BidiClass.ON;
							break;
						default:
							tcI = last;
							break;
						}
						tc[i] = tcI;
					}

					last = tcI;
					if (tcI == BidiClass.EN)
					{
						// W2, EN -> AN after AL
						for (int j = i - 1; j >= start; j--)
						{
							// Scans back to the nearest marked strong class; an AL found first
							// turns this EN into AN, while L or R ends the search with no change.
							if (BitSetHelper.TestBit(bits, j))
							{
								tcI = tc[j];
								if (tcI == BidiClass.R || tcI == BidiClass.L)
									break;
								if (tcI == BidiClass.AL)
								{
									tc[i] = BidiClass.AN;
									break;
								}
							}
						}
					}
				}
			}

			// W3, AL -> R
			last = sos;
			for (int i = start; i < runEnd; i++)
			{
				if (BitSetHelper.TestBit(bits, i))
				{
					var tcI = tc[i];
					bool done = false;
					// last holds the already rewritten class of the previous marked code point, so
					// a chain like ET ET EN becomes EN EN EN, and EN CS EN keeps the separator as
					// EN.
					switch (tcI)
					{
					case BidiClass.AL:
						tcI = BidiClass.R;
						done = true;
						break;
					case BidiClass.ES:
						// W4
						if (last == BidiClass.EN)
						{
							// A single ES counts as a number only if the very next marked code
							// point is EN; otherwise it falls to ON.
							for (int j = i + 1; j < runEnd; j++)
							{
								if (BitSetHelper.TestBit(bits, j))
								{
									if (tc[j] != BidiClass.EN) break;
									tcI = BidiClass.EN;
									done = true;
									break;
								}
							}
						}
						if (!done)
						{
							tcI = BidiClass.ON;
							done = true;
						}
						break;
					case BidiClass.CS:
						// A CS between two numbers of the same kind (EN and EN, or AN and AN)
						// takes that kind.
						if (last == BidiClass.EN || last == BidiClass.AN)
						{
							for (int j = i + 1; j < runEnd; j++)
							{
								if (BitSetHelper.TestBit(bits, j))
								{
									var tcJ = tc[j];
									if (tcJ != last) break;
									tcI = last;
									done = true;
									break;
								}
							}
						}
						if (!done)
						{
							tcI = BidiClass.ON;
							done = true;
						}
						break;
					// An ET touching an EN becomes EN, either directly after one or when a run of
					// ETs ahead ends in EN; anything else makes it ON.
					case BidiClass.ET:
						// W5
						if (last == BidiClass.EN)
						{
							tcI = BidiClass.EN;
							done = true;
						}
						else for (int j = i + 1; j < runEnd; j++)
						{
							if (BitSetHelper.TestBit(bits, j))
							{
								var tcJ = tc[j];
								if (tcJ == BidiClass.EN)
								{
									tcI = BidiClass.EN;
									done = true;
								}
								if (tcJ != BidiClass.ET) break;
							}
						}
						if (!done)
						{
							tcI = BidiClass.ON;
							done = true;
						}
						break;
					case BidiClass.EN:
						break;
					}
					if (done)
						tc[i] = tcI;
					last = tcI;
				}
			}

			// W7
			last = sos; // must be R or L
			for (int i = start; i < runEnd; i++)
			{
				if (BitSetHelper.TestBit(bits, i))
				{
					var tcI = tc[i];
					// European numbers become L when the last strong type, or sos, is L; an R
					// resets that.
					if (tcI == BidiClass.R || tcI == BidiClass.L)
						last = tcI;
					else if (tcI == BidiClass.EN && last == BidiClass.L)
						tc[i] = BidiClass.L;
				}
			}

			// Refills pendingLigatures with this sequence's bracket pairs, sorted by opening
			// index.
			this.MatchBracketPairs(start, runEnd);
			// bcStrong1 is the embedding direction of this level and bcStrong2 the opposite one.
			var bcStrong1 = ((startLevel & 1) != 0) ? BidiClass.R : BidiClass.L;
			var bcStrong2 = ((startLevel & 1) == 0) ? BidiClass.R : BidiClass.L;

			// N0
			int numBPairs = pendingLigatures.Count;
			for (int i = 0; i < numBPairs; i++)
			{
				var pair = pendingLigatures[i];
				int open = pair.Open;
				int close = pair.Close;
				bool strongD = false;
				bool oContS = false;
				// Numbers count as R here. A strong type matching the embedding direction inside
				// the pair settles both brackets to it at once.
				for (int j = open + 1; j < close; j++)
				{
					if (BitSetHelper.TestBit(bits, j))
					{
						var cls = tc[j];
						if (cls == BidiClass.EN || cls == BidiClass.AN)
							cls = BidiClass.R;
						if (cls == bcStrong1)
						{
							this.SetRunClass(open, runEnd, bcStrong1);
							this.SetRunClass(close, runEnd, bcStrong1);
							strongD = true;
							break;
						}
						if (cls == bcStrong2)
							oContS = true;
					}
				}
				// If only the opposite direction was found inside, the brackets take the first
				// strong type before the opening bracket, or sos if there is none. A pair with no
				// strong type inside keeps its classes for N1 and N2.
				if (!strongD && oContS)
				{
					for (int j = open - 1; j >= start; j--)
					{
						if (BitSetHelper.TestBit(bits, j))
						{
							var cls = tc[j];
							if (cls == BidiClass.EN || cls == BidiClass.AN)
								cls = BidiClass.R;
							if (cls == bcStrong2 || cls == bcStrong1)
							{
								this.SetRunClass(open, runEnd, cls);
								this.SetRunClass(close, runEnd, cls);
								strongD = true;
								break;
							}
						}
					}
					if (!strongD)
					{
						this.SetRunClass(open, runEnd, sos);
						this.SetRunClass(close, runEnd, sos);
					}
				}
			}

			// N1, N2
			last = sos;
			for (int i = start; i < runEnd; i++)
			{
				if (BitSetHelper.TestBit(bits, i))
				{
					var ni = tc[i];
					if (ni == BidiClass.EN || ni == BidiClass.AN)
						ni = BidiClass.R;
					if (ni == BidiClass.R || ni == BidiClass.L)
						last = ni;
					else
					{
						bool neutralsDone = false;
						// A run of neutrals between two strong types gets that type when both
						// sides agree, else the embedding direction. Example at level 0: R ON R
						// gives R, and L ON R gives L. i then jumps to the closing strong code
						// point.
						for (int j = i + 1; j < runEnd; j++)
						{
							if (BitSetHelper.TestBit(bits, j))
							{
								var nj = tc[j];
								if (nj == BidiClass.EN || nj == BidiClass.AN)
									nj = BidiClass.R;
								if (nj == BidiClass.R || nj == BidiClass.L)
								{
									if (nj != last)
										last = bcStrong1;
									for (int jj = i; jj < j; jj++)
									{
										if (BitSetHelper.TestBit(bits, jj))
											tc[jj] = last;
									}
									last = nj;
									neutralsDone = true;
									i = j;
									break;
								}
							}
						}
						// When no strong type follows, eos closes the run and the loop ends.
						if (!neutralsDone)
						{
							if (eos != last)
								last = bcStrong1;
							for (int jj = i; jj < runEnd; jj++)
							{
								if (BitSetHelper.TestBit(bits, jj))
									tc[jj] = last;
							}
							break; // for (...i...)
						}
					}
				}
			}

			// I1, I2
			bool levelNotRtl1 = (startLevel & 1) == 0;
			// At an even level, R adds 1 and EN and AN add 2, so at level 0 they end at 1 and 2.
			// At an odd level, L, EN and AN add 1, so at level 1 they end at 2.
			for (int i = start; i < runEnd; i++)
			{
				if (BitSetHelper.TestBit(bits, i))
				{
					var cls = tc[i];
					if (levelNotRtl1)
					{
						if (cls == BidiClass.R)
							levels[i]++;
						else if (cls == BidiClass.EN || cls == BidiClass.AN)
							levels[i] += 2;
					}
					else
					{
						if (cls == BidiClass.L || cls == BidiClass.EN || cls == BidiClass.AN)
							levels[i]++;
					}
				}
			}
		}

		/// <summary>
		/// Sets the class at index and carries it forward over the next marked code points as long
		/// as UnicodeTables.IsBidiSpecialClass accepts their code point; the first one it rejects
		/// stops the spread. end bounds the scan.
		/// </summary>
		private void SetRunClass(int index, int end, BidiClass cls)
		{
			var bp = this.codePointBuffer;
			var bits = this.reserveBits;
			BidiClass[] tc = this.bidiClasses;
			tc[index] = cls;
			for (int i = index + 1; i < end; i++)
			{
				if (BitSetHelper.TestBit(bits, i))
				{
					if (!UnicodeTables.IsBidiSpecialClass(bp[i]))
						break;
					tc[i] = cls;
				}
			}
		}

		// Finds the bracket pairs for rule N0 of the Unicode Bidi Algorithm.
		private void MatchBracketPairs(int start, int end)
		{
			// shapingRecords serves as a stack of open brackets, holding the stored bracket value
			// and the code-point index.
			var chars = this.shapingRecords;
			var pairs = this.pendingLigatures;
			var bits = this.reserveBits;
			var bp = this.codePointBuffer;
			int charsCount = 0;
			pairs.Clear();
			for (int i = start; i < end; i++)
			{
				if (BitSetHelper.TestBit(bits, i))
				{
					int ch = bp[i];
					int open = UnicodeTables.GetPairedBracket(ch);
					// A positive lookup marks an opening bracket; its value is stored and later
					// compared with a closing code point. A negative value marks a closing
					// bracket.
					if (open > 0)
					{
						// Once 63 openers are pending, scanning stops altogether and only the
						// pairs found so far are kept.
						if (charsCount == 63)
							break;
						chars[charsCount] = new ShapingRecord() { Bracket = open, Index = i };
						charsCount++;
					}
					else if (open < 0)
					{
						// Searches down the stack for a matching opener, also accepting the angle
						// bracket mirror; a match pops it and every opener above it. A closer with
						// no match is ignored.
						int r = charsCount - 1;
						while (r >= 0)
						{
							ShapingRecord paren = chars[r];
							if (paren.Bracket == ch || paren.Bracket == UnicodeTables.GetAngleBracketMirror(ch))
							{
								pairs.Add(new ShapingLigature() { Open = paren.Index, Close = i });
								charsCount = r;
								break;
							}
							r--;
						}
					}
				}
			}
			// Sorted by opening index, so N0 handles an outer pair before the pairs nested in it.
			pairs.Sort(ComparePairsByStart);
		}

		/// <summary>
		/// Indices are never negative, so the difference can't overflow.
		/// </summary>
		private static int ComparePairsByStart(ShapingLigature first, ShapingLigature second)
		{
			return first.Open - second.Open;
		}

		/// <summary>
		/// Looks up the default script code and script extension of every code point.
		/// </summary>
		private void FillScriptCodes()
		{
			ScriptCode[] codes = this.scriptCodes;
			var s = this.codePointBuffer;
			ScriptExtension[] extensions = this.scriptExtensions;
			int count = this.codePointTotal;
			for (int i = 0; i < count; i++)
			{
				int ch = s[i];
				codes[i] = UnicodeTables.GetScriptCode(ch);
				extensions[i] = UnicodeTables.GetScriptExtension(ch);
			}
		}

		/// <summary>
		/// Overrides script codes wherever a format names a script explicitly (nonzero). The
		/// conversion result is cached while consecutive formats repeat the same tag.
		/// </summary>
		private void AssignScriptCodes()
		{
			int count = this.codePointTotal;
			TextFormat[] src = this.textFormats;
			ScriptTag script = ScriptTag.Unknown;
			ScriptCode code1 = ScriptCode.Unknown;
			ScriptCode[] dst = this.scriptCodes;
			for (int i = 0; i < count; i++)
			{
				ScriptTag script2 = src[i].Script;
				if (script2 != 0)
				{
					if (script2 != script)
					{
						code1 = TextFormat.ToScriptCode(script2);
						script = script2;
					}
					dst[i] = code1;
				}
			}
		}

		/// <summary>
		/// Replaces Inherited, Common and Unknown script codes so that every grapheme gets one real
		/// script, then gives all its code points that script.
		/// </summary>
		private void ResolveScriptRuns(ScriptCode[] codes, int count)
		{
			CodePointFlags[] flags = this.codePointFlags;
			ScriptExtension[] extensions = this.scriptExtensions;
			TextFormat[] formats = this.textFormats;

			int i = 0;
			ScriptCode script = ScriptCode.Unknown;
			// The first real script in the text becomes the fallback.
			for (; i < count; i++)
			{
				var scriptC = codes[i];
				switch (scriptC)
				{
				case ScriptCode.Inherited:
					continue;
				case ScriptCode.Common:
					continue;
				}
				if (scriptC != ScriptCode.Unknown)
				{
					script = scriptC;
					break;
				}
			}

			// failed to find a major script, use script extensions
			bool enableCommonPropagation = true;
			// With no real script at all, the first code point that has extensions picks Hani,
			// then Deva, then its first extension; failing that, Latn is used. Borrowing from
			// neighbouring code points is then switched off.
			if (script == ScriptCode.Unknown)
			{
				enableCommonPropagation = false;
				for (i = 0; i < count; i++)
				{
					ScriptCode[] exts = UnicodeTables.GetScriptCodes(extensions[i]);
					if (exts != null)
					{
						if (ContainsScript(ScriptCode.Hani, exts))
							script = ScriptCode.Hani;
						else if (ContainsScript(ScriptCode.Deva, exts))
							script = ScriptCode.Deva;
						else
							script = exts[0];
						break;
					}
				}
				if (script == ScriptCode.Unknown)
					script = ScriptCode.Latn;
			}

			// loop text segments with common language
			i = 0;
			while (i < count)
			{
				var lang = formats[i].Language;
				var scriptC = codes[i];
				// Tries these in order: a real script later in the same grapheme; the previous
				// code point's script if there is no break after it and the language matches; a
				// forward search in the same language up to the next break opportunity; the same
				// two steps without the break condition; and finally the fallback.
				if (scriptC == ScriptCode.Inherited || scriptC == ScriptCode.Common || scriptC == ScriptCode.Unknown)
				{
					bool segOK = false;
					if (enableCommonPropagation)
					{
						for (int j = i + 1; j < count && (flags[j] & CodePointFlags.GraphemeStart) == 0; j++)
						{
							var scriptC2 = codes[j];
							switch (scriptC2)
							{
							case ScriptCode.Inherited:
								continue;
							case ScriptCode.Common:
								continue;
							}
							if (scriptC2 != ScriptCode.Unknown)
							{
								scriptC = scriptC2;
								segOK = true;
								break;
							}
						}
					}
					if (!segOK)
					{
						if (i > 0 && (flags[i - 1] & CodePointFlags.BreakAfterMask) == 0 && formats[i - 1].Language == lang)
						{
							scriptC = codes[i - 1];
							segOK = true;
						}
						else if (enableCommonPropagation)
						{
							for (int j = i + 1; j < count && (flags[j - 1] & CodePointFlags.BreakAfterMask) == 0 && formats[j].Language == lang; j++)
							{
								var scriptC2 = codes[j];
								switch (scriptC2)
								{
								case ScriptCode.Inherited:
									continue;
								case ScriptCode.Common:
									continue;
								}
								if (scriptC2 != ScriptCode.Unknown)
								{
									scriptC = scriptC2;
									segOK = true;
									break;
								}
							}
						}
					}
					if (!segOK)
					{
						if (i > 0 && formats[i - 1].Language == lang)
						{
							scriptC = codes[i - 1];
							segOK = true;
						}
						else if (enableCommonPropagation)
						{
							for (int j = i + 1; j < count && formats[j].Language == lang; j++)
							{
								var scriptC2 = codes[j];
								switch (scriptC2)
								{
								case ScriptCode.Inherited:
									continue;
								case ScriptCode.Common:
									continue;
								}
								if (scriptC2 != ScriptCode.Unknown)
								{
									scriptC = scriptC2;
									segOK = true;
									break;
								}
							}
						}
					}
					if (!segOK)
					{
						ScriptCode[] exts = UnicodeTables.GetScriptCodes(extensions[i]);
						if (exts != null)
						{
							if (ContainsScript(ScriptCode.Hani, exts))
								scriptC = ScriptCode.Hani;
							else if (ContainsScript(ScriptCode.Deva, exts))
								scriptC = ScriptCode.Deva;
							else
								scriptC = exts[0];
						}
						else
							scriptC = script;
					}
				}
				// The chosen code goes to the first code point and to every following one until
				// the next grapheme start.
				codes[i++] = scriptC;
				for (; i < count && (flags[i] & CodePointFlags.GraphemeStart) == 0; i++)
					codes[i] = scriptC;
			}
		}

		private static bool ContainsScript(ScriptCode chk, ScriptCode[] codes)
		{
			for (int i = 0; i < codes.Length; i++)
			{
				if (codes[i] == chk)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Converts each script code to its tag, passing useDefaultScript to
		/// TextFormat.ToScriptTag.
		/// </summary>
		private void FillScriptTags()
		{
			ScriptTag[] dst = this.scriptTags;
			ScriptCode[] src = this.scriptCodes;
			int count = this.codePointTotal;
			bool useDefault = useDefaultScript;
			for (int i = 0; i < count; i++)
				dst[i] = TextFormat.ToScriptTag(src[i], useDefault);
		}

		/// <summary>
		/// An explicit script in the format wins over the converted tag.
		/// </summary>
		private void AssignScriptTags()
		{
			int count = this.codePointTotal;
			TextFormat[] src = this.textFormats;
			ScriptTag[] dst = this.scriptTags;
			for (int i = 0; i < count; i++)
			{
				ScriptTag script = src[i].Script;
				if (script != 0)
					dst[i] = script;
			}
		}

		/// <summary>
		/// Creates one GlyphInfo per code point, except that a variation selector shares the
		/// previous glyph, and chains them through PrevGlyph and NextGlyph. glyphList is indexed by
		/// code-point position. Flags mark where substitution runs, positioning runs, positioning
		/// context and output runs begin.
		/// </summary>
		private void BuildGlyphRuns()
		{
			TextFormat[] formats = this.textFormats;
			int[] codePoints = this.codePointBuffer;
			ScriptTag[] tags = this.scriptTags;
			byte[] levels = this.embeddingLevels;
			CodePointFlags[] cpFlags = this.codePointFlags;

			// The first code point always opens every kind of run; this reads index 0, so
			// codePointTotal must be at least 1.
			int cp = codePoints[0];
			CodePointFlags f = cpFlags[0];
			bool isTabOrInline = (f & (CodePointFlags.Tabulation | CodePointFlags.InlineObject)) != 0;
			TextFormat prevFormat = formats[0];
			ScriptTag prevScript = tags[0];
			GlyphFeatureSet prevLookupGroup = null;
			if (!isTabOrInline)
				prevLookupGroup = FindLangSys(prevFormat, prevScript);

			GlyphInfo lastGlyph = new GlyphInfo()
			{
				CodePointIndex = 0,
				BidiLevel = levels[0],
				Flags = GlyphFlags.ClusterStart | GlyphFlags.RunStart | GlyphFlags.GSubRunStart | GlyphFlags.GPosRunStart | GlyphFlags.BreakGPosContext,
				FeatureSet = prevLookupGroup,
			};
			if ((f & CodePointFlags.Tabulation) != 0)
			{
				// A tab is drawn as the space glyph but never advances by itself.
				lastGlyph.GlyphIndex = GetMetrics(' ', isVertical).Index;
				lastGlyph.Flags |= GlyphFlags.IsTab | GlyphFlags.NoAdvance;
			}
			byte lastLevel = lastGlyph.BidiLevel;
			GlyphClass[] GDEF = glyphClasses;
			GlyphInfo attachTo = null;
			bool attachXR = false;
			if (!isTabOrInline)
			{
				SetupGlyph(GDEF, lastGlyph, this, cp, ref attachTo, ref attachXR);
			}
			// isMustBreak holds the mandatory-break flag of the previous code point when the next
			// one is examined.
			bool isMustBreak = (f & CodePointFlags.BreakAfterMask) == CodePointFlags.MustBreak;
			bool isSideways = (f & CodePointFlags.SidewaysIfNotTransformed) == CodePointFlags.Sideways;

			glyphList[0] = lastGlyph;
			glyphCount = 1;
			for (int i = 1; i < codePointTotal; i++)
			{
				cp = codePoints[i];
				f = cpFlags[i];
				bool wasTabOrInline = isTabOrInline;
				isTabOrInline = (f & (CodePointFlags.Tabulation | CodePointFlags.InlineObject)) != 0;
				if (!IsVariationSelector(cp))
				{
					bool newGSub = false, newGPos = false, newBreakGPos = false, newRun = false;

					// Any boundary touching a tab or inline object starts a fresh run of every
					// kind; a lookup group is fetched only for ordinary text.
					if (wasTabOrInline | isTabOrInline)
					{
						// tab or inline object
						newGSub = newGPos = newBreakGPos = newRun = true;
						// restart new run
						prevFormat = formats[i];
						prevLookupGroup = null;
						if (!isTabOrInline)
						{
							GDEF = glyphClasses;
							prevScript = tags[i];
							prevLookupGroup = FindLangSys(prevFormat, prevScript);
						}
					}
					else if ((f & CodePointFlags.GraphemeStart) == 0)
					{
						// same grapheme cluster
						formats[i] = prevFormat;
						// Code points inside a grapheme take the format, level and script of the
						// code point before, so a cluster never splits a run.
						levels[i] = lastLevel;
						tags[i] = prevScript;
					}
					else
					{
						TextFormat format = formats[i];
						ScriptTag script = tags[i];
						bool isSameFormat = ReferenceEquals(prevFormat, format);
						if (!isSameFormat || script != prevScript)
						{
							// lookup group changed?
							GlyphFeatureSet lookupGroup = prevLookupGroup;
							// A new lookup group is fetched only when the script, the font object
							// or the language differs.
							if (script != prevScript || !ReferenceEquals(prevFormat.Font, format.Font) || prevFormat.Language != format.Language)
							{
								lookupGroup = FindLangSys(format, script);
							}
							// Changes in font, size, transverse offset or style break positioning
							// context; changes in decoration, colour or line gap only start a new
							// run and a new substitution run.
							if (!isSameFormat)
							{
								// prevent fallback (hard ligature boundary)
								newBreakGPos =
									  !ReferenceEquals(prevFormat.Font, format.Font)
									| prevFormat.FontSize != format.FontSize
									| prevFormat.FontSizeInGraphicUnits != format.FontSizeInGraphicUnits
									| prevFormat.TransverseOffset != format.TransverseOffset
									| prevFormat.FontStyle != format.FontStyle
								;

								if ((
									  prevFormat.TextDecorations != format.TextDecorations
									| prevFormat.ForeColor != format.ForeColor
									| prevFormat.BackColor != format.BackColor
									| !prevFormat.LineGapEquals(format.LineGap)
								))
								{
									newGSub = true;
									newRun = true;
								}
							}
							if (newBreakGPos)
							{
								prevLookupGroup = lookupGroup;
								newGSub = true;
								newGPos = true;
								newRun = true;
							}
							else
							{
								if (!ReferenceEquals(prevLookupGroup, lookupGroup))
								{
									prevLookupGroup = lookupGroup;
									newGSub = true;
								}
								// Differing feature lists restart both substitution and
								// positioning without breaking context.
								if (!FontFeature.AreEqual(prevFormat.FontFeatures, format.FontFeatures))
								{
									newGSub = true;
									newGPos = true;
								}
							}
							prevFormat = format;
							GDEF = glyphClasses;
							prevScript = script;
						}
						// A mandatory break after the previous code point restarts every kind of
						// run.
						if (isMustBreak)
						{
							newGSub = true;
							newGPos = true;
							newBreakGPos = true;
							newRun = true;
						}
					}

					var newGlyph = new GlyphInfo()
					{
						CodePointIndex = i,
						BidiLevel = levels[i],
						Flags = GlyphFlags.ClusterStart,
					};
					if ((f & CodePointFlags.Tabulation) != 0)
					{
						newGlyph.GlyphIndex = GetMetrics(' ', false).Index;
						newGlyph.Flags |= GlyphFlags.IsTab | GlyphFlags.NoAdvance;
					}

					isMustBreak = (f & CodePointFlags.BreakAfterMask) == CodePointFlags.MustBreak;
					bool thisIsSidewaysChk = (f & CodePointFlags.SidewaysIfNotTransformed) == CodePointFlags.Sideways;
					if (isSideways != thisIsSidewaysChk)
					{
						isSideways = thisIsSidewaysChk;
						newGSub = true;
					}
					// A bidi level change also restarts every kind of run.
					if (lastLevel != newGlyph.BidiLevel)
					{
						lastLevel = newGlyph.BidiLevel;
						newGSub = true;
						newGPos = true;
						newBreakGPos = true;
						newRun = true;
					}

					// A mark glyph that stays in the same substitution run points to its base: the
					// previous glyph, or that glyph's own base when it is also a mark.
					if (!isTabOrInline && SetupGlyph(GDEF, newGlyph, this, cp, ref attachTo, ref attachXR))
					{
						if (!newGSub)
						{
							// link mark to base
							newGlyph.MarkBase = lastGlyph.MarkClass ? lastGlyph.MarkBase : lastGlyph;
						}
					}

					if (newGSub)
					{
						newGlyph.Flags |= GlyphFlags.GSubRunStart;
						newGlyph.FeatureSet = prevLookupGroup;
					}
					if (newGPos)
					{
						newGlyph.Flags |= GlyphFlags.GPosRunStart;
					}
					if (newBreakGPos)
					{
						newGlyph.Flags |= GlyphFlags.BreakGPosContext;
					}
					if (newRun)
					{
						newGlyph.Flags |= GlyphFlags.RunStart;
					}

					// glyphList and the chain are updated together; glyphCount counts glyphs, not
					// code points.
					glyphList[i] = newGlyph;
					lastGlyph.NextGlyph = newGlyph;
					newGlyph.PrevGlyph = lastGlyph;
					lastGlyph = newGlyph;
					glyphCount++;
				}
				else
				{
					// variation selector
					if (lastGlyph.ExtraCodePointCount > 0)
						throw new FormatException("Repeated variation selector");
					// A variation selector adds one extra code point to the previous glyph; a
					// second one on the same glyph throws FormatException.
					lastGlyph.ExtraCodePointCount = 1;
					glyphList[i] = lastGlyph;

					formats[i] = prevFormat;
					levels[i] = lastLevel;
					tags[i] = prevScript;
				}
			}
		}

		/// <summary>
		/// Picks the substitution feature set for a format and script: the group for that script,
		/// else the DFLT group, which is recognised only as the first entry. Within the group, the
		/// format's language is preferred, then the default language system. Returns null when
		/// neither group exists.
		/// </summary>
		private GlyphFeatureSet FindLangSys(TextFormat fmt, ScriptTag script)
		{
			ScriptTable langGroup = null;
			ScriptTable dfltGroup = null;
			ScriptTable[] scriptGroups = this.gsubScripts;
			if (scriptGroups != null && scriptGroups.Length > 0)
			{
				int i = 0;
				if (scriptGroups[0].Script == ScriptTag.DFLT)
				{
					dfltGroup = scriptGroups[0];
					i = 1;
				}
				for (; i < scriptGroups.Length; i++)
				{
					ScriptTable group = scriptGroups[i];
					if (group.Script == script)
					{
						langGroup = group;
						break;
					}
				}
			}
			if (langGroup == null)
			{
				if (dfltGroup == null)
					return null;
				langGroup = dfltGroup;
			}
			var lang = fmt.Language;
			GlyphFeatureSet langSys = null;
			foreach (var l in langGroup.LangSysList)
			{
				if (l.Language == lang)
				{
					langSys = l;
					break;
				}
			}
			return langSys ?? langGroup.DefaultLangSys;
		}

		/// <summary>
		/// Sets joining and kerning flags, the glyph index and the class flags of one glyph.
		/// attachTo and attachXR carry joining state between calls: attachTo is the earlier glyph
		/// that can join forward, and attachXR says whether the next glyph may join back. Returns
		/// true for a mark.
		/// </summary>
		private static bool SetupGlyph(GlyphClass[] classDefs, GlyphInfo glyph, FontSubSet fontSubSet, int cp, ref GlyphInfo attachTo, ref bool attachXR)
		{
			GlyphInfo newAttachTo = null;
			bool newAttachXR = false;
			if ((glyph.BidiLevel & 1) != 0)
			{
				// In odd levels, brackets are looked up in their mirrored form, and L, EN and AN
				// glyphs lose kerning.
				int mirror = UnicodeTables.GetMirroredBracket(cp);
				if (mirror != 0)
					cp = mirror;
				var type = UnicodeTables.GetBidiClass(cp);
				if (type == BidiClass.AN || type == BidiClass.EN || type == BidiClass.L)
					glyph.Flags |= GlyphFlags.NoKerning;
				else
				{
					// Type D sets XL on a pending attachTo glyph, sets XR on itself when attachXR
					// is set, and becomes the new attachTo. C and R mark the pending glyph the
					// same way. T passes the state through untouched, while U and unlisted types
					// clear it.
					switch (UnicodeTables.GetJoiningType(cp))
					{
					case JoiningType.U:
						break;
					case JoiningType.C:
						if (attachTo != null)
							attachTo.Flags |= GlyphFlags.XL;
						newAttachXR = true;
						break;
					case JoiningType.D:
						if (attachTo != null)
							attachTo.Flags |= GlyphFlags.XL;
						if (attachXR)
							glyph.Flags |= GlyphFlags.XR;
						newAttachTo = glyph;
						newAttachXR = true;
						break;
					case JoiningType.L:
						newAttachTo = glyph;
						newAttachXR = true;
						break;
					case JoiningType.R:
						if (attachTo != null)
							attachTo.Flags |= GlyphFlags.XL;
						if (attachXR)
							glyph.Flags |= GlyphFlags.XR;
						break;
					case JoiningType.T:
						newAttachTo = attachTo;
						newAttachXR = attachXR;
						break;
					}
				}
			}
			else
			{
				// In even levels, AL and R glyphs lose kerning and the joining state is cleared.
				var type = UnicodeTables.GetBidiClass(cp);
				if (type == BidiClass.AL || type == BidiClass.R)
					glyph.Flags |= GlyphFlags.NoKerning;
			}

			attachTo = newAttachTo;
			attachXR = newAttachXR;

			ushort gid;
			// Bidi controls map to the space glyph with no advance.
			if (!UnicodeTables.IsBidiControl(cp))
				gid = (cp > 0xFFFF ? fontSubSet.GetMetrics((char)(0xD7C0 + (cp >> 10)), (char)(0xDC00 | (cp & 0x3FF))) : fontSubSet.GetMetrics((char)cp, false)).Index;
			else
			{
				glyph.Flags |= GlyphFlags.NoAdvance;
				gid = fontSubSet.GetMetrics(' ', false).Index;
			}
			glyph.GlyphIndex = gid;
			return ApplyGlyphClass(classDefs, glyph);
		}

		/// <summary>
		/// Clears the class flags and sets them again from the table, indexed by glyph id; a null
		/// table leaves the flags unchanged. Only the mark class returns true.
		/// </summary>
		private static bool ApplyGlyphClass(GlyphClass[] classDefs, GlyphInfo glyph)
		{
			if (classDefs != null)
			{
				glyph.Flags &= ~(GlyphFlags.BaseClass | GlyphFlags.LigatureClass | GlyphFlags.MarkClass);
				switch (classDefs[glyph.GlyphIndex])
				{
				case GlyphClass.Base:
					glyph.Flags |= GlyphFlags.BaseClass;
					break;
				case GlyphClass.Ligature:
					glyph.Flags |= GlyphFlags.LigatureClass;
					break;
				case GlyphClass.Mark:
					glyph.Flags |= GlyphFlags.MarkClass;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false when the filter skips the class selected by the masked flags; in every
		/// other case, including glyphs with no class, the lookup applies.
		/// </summary>
		private bool IsLookupApplicable(GlyphInfo glyph, LookupFilter filter)
		{
			switch (glyph.Flags & GlyphFlags.MarkClass)
			{
			case GlyphFlags.BaseClass:
				if (filter.IgnoreBaseGlyphs)
					return false;
				break;
			case GlyphFlags.LigatureClass:
				if (filter.IgnoreLigatures)
					return false;
				break;
			case GlyphFlags.MarkClass:
				if (filter.IgnoreMarks)
					return false;
				break;
			}
			return true;
		}

		/// <summary>
		/// Same selection as FindLangSys, but over gposLookups, returning null when that table is
		/// absent.
		/// </summary>
		private GlyphFeatureSet FindGposLangSys(TextFormat fmt, ScriptTag script)
		{
			if (this.gposLookups == null)
				return null;
			ScriptTable langGroup = null;
			ScriptTable dfltGroup = null;
			ScriptTable[] scriptGroups = this.gposLookups;
			if (scriptGroups.Length > 0)
			{
				int i = 0;
				if (scriptGroups[0].Script == ScriptTag.DFLT)
				{
					dfltGroup = scriptGroups[0];
					i = 1;
				}
				for (; i < scriptGroups.Length; i++)
				{
					ScriptTable group = scriptGroups[i];
					if (group.Script == script)
					{
						langGroup = group;
						break;
					}
				}
			}
			if (langGroup == null)
			{
				if (dfltGroup == null)
					return null;
				langGroup = dfltGroup;
			}
			var lang = fmt.Language;
			GlyphFeatureSet langSys = null;
			foreach (var l in langGroup.LangSysList)
			{
				if (l.Language == lang)
				{
					langSys = l;
					break;
				}
			}
			return langSys ?? langGroup.DefaultLangSys;
		}

		// gives all code points of a grapheme the format and script of its first code point
		// and finalizes glyph flags and advances
		private void LayoutRuns()
		{
			var tf = this.textFormats;
			var tsc = this.scriptTags;
			var cpFlags = this.codePointFlags;
			// Cluster-wide flags that are copied from a grapheme's first code point to the rest of
			// it.
			CodePointFlags mask = CodePointFlags.Sideways
				| CodePointFlags.UprightIfTransformed
				| CodePointFlags.Whitespace
				| CodePointFlags.Tabulation
				| CodePointFlags.InlineObject
				| CodePointFlags.SoftHyphen
				| CodePointFlags.Narrow
				| CodePointFlags.Wide;
			CodePointFlags mask2 = ~CodePointFlags.BreakAfterMask;
			CodePointFlags mask3 = ~(CodePointFlags.GraphemeStart | mask);
			GlyphFlags prevFlags = GlyphFlags.None;
			bool isSideways = false;
			// The level given to upright glyphs in vertical text: 2 for a right-to-left paragraph,
			// else 0.
			byte lastLevel = isRightToLeft ? (byte)2 : (byte)0;
			GlyphFeatureSet prevGStr = null;
			ScriptTag pScript = ScriptTag.DFLT;
			Language pLang = Language.Default;

			for (int i = 0; i < codePointTotal;)
			{
				var glyph = glyphList[i];
				var clusterFlags = (cpFlags[i] & mask);
				var ft = tf[i];
				var sc = tsc[i];
				// A grapheme spans its glyph's code points plus any following code points up to
				// the next grapheme start, stepping over variation selectors.
				int graphemeEnd = i + glyph.ExtraCodePointCount + 1;
				while (graphemeEnd < codePointTotal
					&& (cpFlags[graphemeEnd] & CodePointFlags.GraphemeStart) == 0)
				{
					graphemeEnd += glyphList[graphemeEnd].ExtraCodePointCount + 1;
				}
				var lastNewIndex = graphemeEnd - 1;

				for (int j = i; j < graphemeEnd; j++)
				{
					var c = cpFlags[j];
					if (j > i)
					{
						c = (c & mask3) | clusterFlags;
						tf[j] = ft;
						tsc[j] = sc;
					}
					// Break flags are cleared on all but the last code point, so line breaks fall
					// only at grapheme ends.
					if (j < lastNewIndex)
					{
						c &= mask2;
					}
					cpFlags[j] = c;
				}

				float extraAdvance = 0f;
				GlyphFlags gFlags = GlyphFlags.None;
				bool sw = (clusterFlags & CodePointFlags.Sideways) != 0;
				if (!glyph.IsTab)
				{
					// gFlags and prevFlags stay None, so a new run begins whenever the sideways
					// state flips.
					if (isSideways != sw || prevFlags != gFlags)
					{
						isSideways = sw;
						prevFlags = gFlags;
						glyph.Flags |= GlyphFlags.RunStart | GlyphFlags.GPosRunStart | GlyphFlags.BreakGPosContext;
					}
					// The positioning feature set is fetched again on a positioning run start or
					// on a script or language change. It is set on the glyph when the glyph starts
					// a run or when the set differs from the previous one.
					if (glyph.GPosRunStart || sc != pScript || ft.Language != pLang)
					{
						pScript = sc;
						pLang = ft.Language;
						var newGStr = FindGposLangSys(ft, sc);
						if (glyph.GPosRunStart || !ReferenceEquals(prevGStr, newGStr))
						{
							prevGStr = newGStr;
							glyph.Flags |= GlyphFlags.GPosRunStart;
							glyph.FeatureSet = newGStr;
						}
					}
					// Extra advance comes from the advance factor, plus synthetic bold when the
					// format asks for bold and the font isn't bold. Example: factor 1.1 with
					// AveCharWidth 500 adds 50, and bold with unitsPerEm 2048 adds about 34.8.
					extraAdvance = (ft.GlyphAdvanceFactor - 1) * AveCharWidth;
					if (ft.FontBold && !this.FontBold)
						extraAdvance += 0.017f * unitsPerEm;
				}

				do
				{
					var f = glyph.Flags;
					f |= gFlags;
					int advX = 0;
					// Horizontal text and sideways glyphs use the advance width; upright glyphs in
					// vertical text use the advance height.
					if (!isVertical | sw)
					{
						// sideways
						if (sw)
						{
							f |= GlyphFlags.Sideways;
						}
						// not a tab
						if ((f & GlyphFlags.NoAdvance) == 0)
						{
							advX = GetAdvanceWidth(glyph.GlyphIndex);
						}
					}
					else
					{
						// vertical text flow
						f |= GlyphFlags.Vertical;
						// not a tab
						if ((f & GlyphFlags.NoAdvance) == 0)
						{
							advX = GetAdvanceHeight(glyph.GlyphIndex);
						}
						// is a tab
						else
						{
							f |= GlyphFlags.IdeographicBaseline;
						}
						glyph.BidiLevel = lastLevel;
					}

					// Zero advances stay zero; others are rounded half up, so 600 + 84.8 + 0.5
					// gives 685.
					if (advX > 0)
					{
						advX = (int)(extraAdvance + advX + 0.5f);
					}

					glyph.Flags = f;
					glyph.GlyphAdvance = advX;
					// Placements are reset so that positioning starts from zero.
					glyph.XPlacement = 0;
					glyph.YPlacement = 0;

					// Walks every glyph in the grapheme, stopping at the first glyph whose code
					// point lies beyond it.
					glyph = glyph.NextGlyph;
				}
				while (glyph != null && glyph.CodePointIndex < graphemeEnd);

				i = graphemeEnd;
			}
		}
	}
}
