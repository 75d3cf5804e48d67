/*
 * Applies positioning to a linked list of glyphs, one run at a time: the font's kern table, or the
 * positioning lookups chosen from its feature tables. ApplyPositioning splits the list into runs
 * at glyphs flagged GPosRunStart. For each run, GetLookupIndices picks the features and resolves
 * them to lookup-list indices. Each selected lookup then sweeps the run through ApplyLookup, which
 * sends each glyph to a handler by lookup type and receives back the next glyph to visit.
 * Contextual handlers call ApplyLookup again for their nested records, and activeContextLookups
 * stops a contextual lookup from running inside itself. Mark handlers search backwards for the
 * glyph they attach to, and AttachAnchors does the offset arithmetic.
 */
using System;
using System.Collections.Generic;

namespace C1.Util
{
	/// <summary>
	/// A class to represent a subset within a font.
	/// </summary>
	public partial class FontSubSet
	{
		#region BreakText logic
		/// <summary>
		/// Kern-table subtables used when GPOS kerning is unavailable or missing for a run; only
		/// element 0 is ever read, and a null or empty array turns that path into a no-op.
		/// </summary>
		private KernSubtable[] kernSubtables;
		/// <summary>
		/// Feature tables addressed by the entries of a run's LookupIndices and by its ScriptIndex;
		/// out-of-range entries are skipped rather than read.
		/// </summary>
		private FeatureTable[] featureTables;
		/// <summary>
		/// Lookup list addressed by lookup-list index; ApplyPositioning walks it in ascending index
		/// order, and contextual records index into it directly after a bounds check.
		/// </summary>
		private List<Lookup> lookupEntries = new List<Lookup>();
		/// <summary>
		/// Contextual lookups whose nested records are being applied right now; membership is added
		/// before nested calls and removed in a finally block, so a lookup that reaches itself
		/// again is matched but not re-applied.
		/// </summary>
		private readonly HashSet<Lookup> activeContextLookups = new HashSet<Lookup>();

		/// <summary>
		/// Text formats indexed by a glyph's CodePointIndex; the first glyph of each run selects
		/// the format, and so the font features, for the whole run.
		/// </summary>
		private TextFormat[] textFormats;
		/// <summary>
		/// Element 0 is the head of the glyph chain followed through NextGlyph; a null head makes
		/// ApplyPositioning do nothing.
		/// </summary>
		private GlyphInfo[] glyphList;
		/// <summary>
		/// Selects the vertical default features (valt, vkrn) instead of curs and kern, except for
		/// glyphs marked Sideways.
		/// </summary>
		private bool isVertical;

		/// <summary>
		/// Adds kern-table values to adjacent glyph pairs from start up to end. The pair ending at
		/// end is processed only when end is non-null and does not break the positioning context. A
		/// null end runs to the last glyph in the chain.
		/// </summary>
		private void ApplyKerning(GlyphInfo start, GlyphInfo end)
		{
			if (kernSubtables == null || kernSubtables.Length == 0)
			{
				return;
			}

			// Only the first subtable is consulted; any further kern subtables have no effect
			// here.
			KernSubtable subtable = kernSubtables[0];

			GlyphInfo glyph1 = start;
			GlyphInfo glyph2 = start.NextGlyph;
			// The loop continues past glyph2 == end only when end may still pair with its
			// predecessor; the check at the bottom then stops right after that last pair.
			while (glyph2 != end || (end != null && !end.BreakGPosContext))
			{
				// IndexOfPair yields a non-negative index into KerningValues when the pair exists;
				// a negative result, or NoKerning on either glyph, leaves both glyphs untouched.
				int kindex = subtable.IndexOfPair(glyph1.GlyphIndex, glyph2.GlyphIndex);
				if (kindex >= 0 && !glyph1.NoKerning && !glyph2.NoKerning)
				{
					int val = subtable.KerningValues[kindex];
					glyph1.GlyphAdvance += val;
					// For right-to-left glyphs the placement moves together with the advance. For
					// example, a value of -50 shrinks the advance by 50 and also shifts XPlacement
					// by -50.
					if (glyph1.RightToLeft)
					{
						glyph1.XPlacement += val;
					}
				}

				if (glyph2 == end)
				{
					break;
				}

				glyph1 = glyph2;
				glyph2 = glyph2.NextGlyph;
			}
		}

		/// <summary>
		/// Returns the set of lookup-list indices to apply to one run, or null when no selected
		/// feature contributes any lookup. testPalt is set when kerning is wanted but the run's
		/// features contain no non-empty kern feature, so the caller falls back to the kern table.
		/// </summary>
		private HashSet<int> GetLookupIndices(TextFormat textFormat, GlyphFeatureSet runInfo, bool sideways, out bool testPalt)
		{
			// Each entry is an index into featureTables, not a lookup index; the second loop below
			// translates matching features into their lookups.
			ushort[] lookupIndices = runInfo.LookupIndices;
			FeatureTable[] fts = featureTables;
			testPalt = false;

			// Filter features.
			HashSet<FeatureTag> featureFilter = new HashSet<FeatureTag>();
			// Mark-positioning features are always on, whatever the direction.
			featureFilter.Add(FeatureTag.abvm);
			featureFilter.Add(FeatureTag.blwm);
			featureFilter.Add(FeatureTag.mark);
			featureFilter.Add(FeatureTag.mkmk);
			// Horizontal text, and sideways glyphs within vertical text, get cursive attachment
			// and horizontal kerning. Upright vertical text gets the vertical alternates and
			// vertical kerning instead.
			if (!isVertical || sideways)
			{
				featureFilter.Add(FeatureTag.curs);
				// Horizontal kerning is left out only for a GdiVerticalFont whose run has a
				// FontScriptDirString of zero.
				if (!textFormat.Font.GdiVerticalFont || runInfo.FontScriptDirString != 0)
				{
					featureFilter.Add(FeatureTag.kern);
				}
			}
			else
			{
				featureFilter.Add(FeatureTag.valt);
				featureFilter.Add(FeatureTag.vkrn);
			}


			if (runInfo.ScriptIndex >= 0 && runInfo.ScriptIndex < fts.Length)
			{
				// The script feature is always on and its feature tag comes from the script index.
				featureFilter.Add(fts[runInfo.ScriptIndex].Tag);
			}

			// Requested features are applied in array order, so a later entry for the same tag
			// overrides an earlier one; disabling a tag can also remove a default added above.
			FontFeature[] fontFeatures = textFormat.FontFeatures;
			if (fontFeatures != null)
			{
				for (int i = 0; i < fontFeatures.Length; i++)
				{
					FontFeature feature = fontFeatures[i];
					if (feature != null)
					{
						if (feature.Enabled)
						{
							featureFilter.Add(feature.FeatureTag);
						}
						else
						{
							featureFilter.Remove(feature.FeatureTag);
						}
					}
				}
			}

			bool kern = featureFilter.Contains(FeatureTag.kern);
			bool vkrn = featureFilter.Contains(FeatureTag.vkrn);
			// The proportional-alternate features are added only after checking that the run
			// really carries a non-empty kern or vkrn feature.
			if (kern || vkrn)
			{
				bool hasKern = false, hasVKrn = false;
				for (int i = 0; i < lookupIndices.Length; i++)
				{
					ushort tableIndex = lookupIndices[i];
					if (tableIndex < fts.Length)
					{
						FeatureTable ft = fts[tableIndex];
						if (ft.Tag == FeatureTag.kern && ft.LookupIndices.Length != 0)
						{
							hasKern = true;
						}
						else if (ft.Tag == FeatureTag.vkrn && ft.LookupIndices.Length != 0)
						{
							hasVKrn = true;
						}
					}
				}

				if (hasVKrn && vkrn)
				{
					featureFilter.Add(FeatureTag.vpal);
				}

				if (kern)
				{
					if (hasKern)
					{
						featureFilter.Add(FeatureTag.palt);
					}
					else
					{
						// Kerning was requested, but this run has no usable kern feature, so the
						// caller applies the kern table instead.
						testPalt = true;
					}
				}
			}
			
			// Build set of lookup indices.
			HashSet<int> lookups = new HashSet<int>();
			bool any = false;
			// Feature tables are visited in the run's order, but the HashSet drops duplicates; for
			// example, two features that both list lookup 7 yield one entry 7.
			for (int i = 0; i < lookupIndices.Length; i++)
			{
				ushort tableIndex = lookupIndices[i];
				if (tableIndex < fts.Length)
				{
					FeatureTable ft = fts[tableIndex];
					if (featureFilter.Contains(ft.Tag))
					{
						ushort[] tableLookupIndices = ft.LookupIndices;
						for (int j = 0; j < tableLookupIndices.Length; j++)
						{
							lookups.Add(tableLookupIndices[j]);
							any = true;
						}
					}
				}
			}

			// Returning null rather than an empty set lets ApplyPositioning skip the lookup sweep
			// with a single null check.
			if (!any)
			{
				return null;
			}

			return lookups;
		}

		/// <summary>
		/// Walks the chain run by run and positions each run; glyphList, textFormats, featureTables
		/// and lookupEntries must all be populated before this is called.
		/// </summary>
		private void ApplyPositioning()
		{
			GlyphInfo glyph1 = glyphList[0];
			while (glyph1 != null)
			{
				GlyphInfo glyph2 = glyph1.NextGlyph;
				// glyph2 becomes the first glyph of the next run, or null at the end of the chain;
				// it is the exclusive end for both kerning and lookup sweeps.
				while (glyph2 != null && !glyph2.GPosRunStart)
				{
					glyph2 = glyph2.NextGlyph;
				}

				GlyphFeatureSet runInfo = glyph1.FontRunInfo;
				TextFormat textFormat = textFormats[glyph1.CodePointIndex];
				if (runInfo != null)
				{
					bool testPalt;
					HashSet<int> lookups = GetLookupIndices(textFormat, runInfo, glyph1.Sideways, out testPalt);

					// Kern-table fallback runs before any GPOS lookup, so lookups see advances
					// that already include kerning.
					if (testPalt)
					{
						ApplyKerning(glyph1, glyph2);
					}

					if (lookups != null)
					{
						List<Lookup> lookupEntries = this.lookupEntries;
						// Lookups run in ascending lookup-list order, not in feature order, and
						// each one sweeps the whole run before the next one starts.
						for (int j = 0; j < lookupEntries.Count; j++)
						{
							if (lookups.Contains(j))
							{
								Lookup lookup = lookupEntries[j];
								GlyphInfo g1 = glyph1;
								// Handlers return the next glyph to visit, and the sweep stops
								// only on reaching glyph2 exactly. This is why the handlers return
								// the run-start glyph rather than stepping past it.
								do
								{
									g1 = ApplyLookup(g1, lookup);
								}
								while (g1 != glyph2);
							}
						}
					}
				}
				else
				{
					// Runs without feature data get only kern-table kerning, and only for glyphs
					// that are not vertical.
					if (!glyph1.Vertical)
					{
						bool bEnableKerning = true;
						FontFeature[] tfFeatures = textFormat.FontFeatures;
						if (tfFeatures != null)
						{
							// Scanning backwards finds the last kern entry, which matches the
							// last-wins rule that GetLookupIndices uses for requested features.
							for (int i = tfFeatures.Length - 1; i >= 0; i--)
							{
								if (tfFeatures[i] != null && tfFeatures[i].FeatureTag == FeatureTag.kern)
								{
									bEnableKerning = tfFeatures[i].Enabled;
									break;
								}
							}
						}

						if (bEnableKerning)
							ApplyKerning(glyph1, glyph2);
					}
				}

				glyph1 = glyph2;
			}
		}

		/// <summary>
		/// Dispatches one lookup at one glyph and returns the glyph where the sweep continues.
		/// Glyphs that fail IsLookupApplicable, and lookup types not handled here, just advance by
		/// one.
		/// </summary>
		private GlyphInfo ApplyLookup(GlyphInfo glyph, Lookup lookup)
		{
			if (!IsLookupApplicable(glyph, lookup))
			{
				return glyph.NextGlyph;
			}

			switch (lookup.LookupType)
			{
				case LookupType.SingleAdjustment:
					glyph = ApplySingleSubstitution(glyph, lookup);
					break;

				case LookupType.PairAdjustment:
					glyph = ApplyPairAdjustment(glyph, lookup);
					break;

				case LookupType.CursiveAttachment:
					glyph = ApplyCursiveAttachment(glyph, lookup);
					break;

				case LookupType.MarkToBaseAttachment:
					glyph = ApplyMarkToBaseAttachment(glyph, lookup);
					break;

				case LookupType.MarkToLigatureAttachment:
					glyph = ApplyMarkToLigatureAttachment(glyph, lookup);
					break;

				case LookupType.MarkToMarkAttachment:
					glyph = ApplyMarkToMarkAttachment(glyph, lookup);
					break;

				case LookupType.ContextPositioning:
					glyph = ApplyContextLookup(glyph, lookup);
					break;

				case LookupType.ChainedContextPositioning:
					glyph = ApplyChainContextLookup(glyph, lookup);
					break;

				default:
					glyph = glyph.NextGlyph;
					break;
			}

			return glyph;
		}

		/// <summary>
		/// Applies a value record to a single glyph: format 1 uses one shared value for every
		/// covered glyph, and format 2 uses the value at the glyph's coverage index. Subtables are
		/// tried in order, and the first one that covers the glyph wins.
		/// </summary>
		private GlyphInfo ApplySingleSubstitution(GlyphInfo glyph, Lookup lookup)
		{
			ushort glyphIndex = glyph.GlyphIndex;
			for (int i = 0; i < lookup.Subtables.Count; i++)
			{
				LookupSubtable subtable = lookup.Subtables[i];
				if (subtable.Format == 1)
				{
					SingleAdjustmentSubtable s1 = (SingleAdjustmentSubtable)subtable;
					if (!s1.Coverage.Contains(glyphIndex))
					{
						continue;
					}

					glyph.ApplyValue(s1.Value);
					break;
				}

				if (subtable.Format == 2)
				{
					SingleAdjustmentListSubtable s2 = (SingleAdjustmentListSubtable)subtable;
					int index = s2.Coverage.IndexOf(glyphIndex);
					if (index >= 0)
					{
						glyph.ApplyValue(s2.Values[index]);
						break;
					}
				}
			}

			return glyph.NextGlyph;
		}

		/// <summary>
		/// Adjusts glyph1 and the next applicable glyph as a pair. Glyphs that fail
		/// IsLookupApplicable are skipped while looking for the partner. Returns the glyph where
		/// the sweep should continue.
		/// </summary>
		private GlyphInfo ApplyPairAdjustment(GlyphInfo glyph1, Lookup lookup)
		{
			GlyphInfo glyph2 = glyph1.NextGlyph;
			GlyphInfo runStart = null;
			bool found = true;
			while (true)
			{
				// Reaching the end of the chain, or a glyph that breaks the positioning context,
				// means no partner exists, and nothing is adjusted.
				if (glyph2 == null || glyph2.BreakGPosContext)
				{
					found = false;
					break;
				}

				// Remembers the first run start passed while searching, so the sweep can resume
				// exactly there and the caller's stop test still matches.
				if (glyph2.GPosRunStart && runStart == null)
				{
					runStart = glyph2;
				}

				if (this.IsLookupApplicable(glyph2, lookup))
				{
					break;
				}

				glyph2 = glyph2.NextGlyph;
			}

			if (found && !glyph1.NoKerning && !glyph2.NoKerning)
			{
				ushort g1Index = glyph1.GlyphIndex;
				bool done = false;
				// The done flag is needed because the break inside the binary search only leaves
				// the while loop; format 2 leaves the for loop with its own break.
				for (int i = 0; i < lookup.Subtables.Count && !done; i++)
				{
					LookupSubtable subtable = lookup.Subtables[i];
					if (subtable.Format == 1)
					{
						PairAdjustmentSubtable s3 = (PairAdjustmentSubtable)subtable;

						int g1Coverage = s3.Coverage.IndexOf(g1Index);
						if (g1Coverage >= 0)
						{
							GlyphValuePair[] glyphValuePairs = s3.GlyphValuePairSets[g1Coverage];
							ushort g2Index = glyph2.GlyphIndex;

							// Binary search over the pair set for glyph1; it relies on the pairs
							// being sorted by SecondGlyph in ascending order.
							int startIndex = 0, endIndex = glyphValuePairs.Length - 1;
							while (startIndex <= endIndex)
							{
								int pairIndex = (startIndex + endIndex) >> 1;
								ushort pairIndexValue = glyphValuePairs[pairIndex].SecondGlyph;
								if (pairIndexValue < g2Index)
								{
									startIndex = pairIndex + 1;
								}
								else if (pairIndexValue > g2Index)
								{
									endIndex = pairIndex - 1;
								}
								else
								{
									GlyphValuePair pair = glyphValuePairs[pairIndex];
									glyph1.ApplyValue(pair.Value1);

									if (pair.Value2 != null)
									{
										glyph2.ApplyValue(pair.Value2);
										// When the second glyph also received a value, the sweep
										// resumes after it, so that glyph is not used again as the
										// first glyph of the next pair.
										glyph2 = glyph2.NextGlyph;
									}

									done = true;
									break;
								}
							}
						}
					}
					else if (subtable.Format == 2)
					{
						PairAdjustmentClassSubtable s4 = (PairAdjustmentClassSubtable)subtable;

						if (s4.Coverage.Contains(g1Index))
						{
							int g1Class = s4.Class1Def.GetGlyphIndexClass(g1Index);
							// Coverage lookup followed by class lookup; a glyph with no class
							// falls back to class 0, and so does a class beyond the record arrays.
							g1Class = g1Class >= 0 ? s4.Class1Def.GetClass((ushort)g1Class) : 0;
							g1Class = g1Class < s4.Records.Length ? g1Class : 0;

							ushort g2Index = glyph2.GlyphIndex;
							int g2Class = s4.Class2Def.GetGlyphIndexClass(g2Index);
							g2Class = g2Class >= 0 ? s4.Class2Def.GetClass((ushort)g2Class) : 0;
							// For example, with 3 second-glyph classes per row, a computed class
							// of 5 is read as class 0.
							g2Class = g2Class < s4.Records[g1Class].Length ? g2Class : 0;

							ValuePair pair = s4.Records[g1Class][g2Class];
							glyph1.ApplyValue(pair.Value1);
							if (pair.Value2 != null)
							{
								glyph2.ApplyValue(pair.Value2);
								glyph2 = glyph2.NextGlyph;
							}

							// A format 2 subtable that covers glyph1 always ends the subtable
							// search, even when the record it applies is all zero.
							break;
						}
					}
				}
			}

			// Resumes at the first run start passed during the search, if any. Otherwise it
			// resumes at glyph2, or after glyph2 when glyph2 was also adjusted.
			return runStart ?? glyph2;
		}

		/// <summary>
		/// Joins the current glyph's entry anchor to the exit anchor of the nearest earlier
		/// applicable glyph. The placement and advance are changed only on the current glyph, and
		/// on earlier glyphs when the right-to-left flag applies. It always resumes at the glyph
		/// that followed the original one.
		/// </summary>
		private GlyphInfo ApplyCursiveAttachment(GlyphInfo back, Lookup lookup)
		{
			GlyphInfo front = back;
			GlyphInfo next = back.NextGlyph;
			for (int i = 0; i < lookup.Subtables.Count; i++)
			{
				CursiveAttachmentSubtable subtable = lookup.Subtables[i] as CursiveAttachmentSubtable;
				if (subtable != null)
				{
					int backIndex = subtable.Coverage.IndexOf(front.GlyphIndex);
					if (backIndex >= 0)
					{
						AnchorTable frontAnchor = subtable.EntryAnchorTables[backIndex];
						// A glyph without an entry anchor in this subtable may still have one in a
						// later subtable, so the search moves on.
						if (frontAnchor == null)
						{
							// Glyph can't attach to a previous glyph in this subtable.
							continue;
						}

						// 1. Find the previous glyph that this glyph can attach to.
						do
						{
							// The backward search stops at a context break or at the start of the
							// chain, and nothing is attached.
							if (back.BreakGPosContext)
							{
								return next;
							}

							back = back.PrevGlyph;
							if (back == null)
							{
								return next;
							}
						}
						while (!this.IsLookupApplicable(back, lookup));
						int frontIndex = subtable.Coverage.IndexOf(back.GlyphIndex);
						AnchorTable backAnchor = null;
						if (frontIndex >= 0)
						{
							backAnchor = subtable.ExitAnchorTables[frontIndex];
						}

						if (backAnchor == null)
						{
							// The first subtable might not have a relevant exit anchor but another one might.
							for (int j = 0; j < lookup.Subtables.Count; j++)
							{
								CursiveAttachmentSubtable s = lookup.Subtables[j] as CursiveAttachmentSubtable;
								if (s != null)
								{
									frontIndex = s.Coverage.IndexOf(back.GlyphIndex);
									if (frontIndex >= 0)
									{
										backAnchor = s.ExitAnchorTables[frontIndex];
										if (backAnchor != null)
										{
											break;
										}
									}
								}
							}

							if (backAnchor == null)
							{
								// This glyph can't attach to previous glyphs.
								return next;
							}
						}

						// 2. Get the placement offsets.
						GlyphInfo under = back.CursiveChainStart;
						if (under == null)
						{
							back.CursiveChainStart = back;
							under = back;
						}

						front.CursiveChainStart = under;
						if (!back.Vertical)
						{
							if (!back.RightToLeft)
							{
								// LTR text advancing in the positive X direction.
								int g1Coordinate = back.XPlacement + backAnchor.XCoordinate;
								// For example, an exit anchor at X=500 on the back glyph, an entry
								// anchor at X=20 and a back advance of 600 give 500 - 620 = -120.
								// That -120 is added to both the current glyph's advance and its
								// XPlacement.
								int g2Coordinate = front.XPlacement + frontAnchor.XCoordinate + back.GlyphAdvance;

								int xPlacement = g1Coordinate - g2Coordinate;
								front.GlyphAdvance += xPlacement;
								front.XPlacement += xPlacement;
							}
							else
							{
								// RTL text advancing in the negative X direction.
								int g1Coordinate = back.XPlacement + backAnchor.XCoordinate;
								// For example, an exit X of 0, an entry X of 480 and a current
								// advance of 500 give 0 - (-20) = 20, so the current advance
								// becomes 480.
								int g2Coordinate = front.XPlacement + frontAnchor.XCoordinate - front.GlyphAdvance;

								int xPlacement = g1Coordinate - g2Coordinate;
								front.GlyphAdvance -= xPlacement;
							}

							int g1YCoordinate = back.YPlacement + backAnchor.YCoordinate;
							int g2YCoordinate = front.YPlacement + frontAnchor.YCoordinate;
							
							int yPlacement = g1YCoordinate - g2YCoordinate;
							front.YPlacement += yPlacement;

							// With the lookup's right-to-left flag set, the vertical offset moves
							// from the last glyph to every earlier glyph back to the chain start.
							// For example, a YPlacement of 30 here becomes 0, and each earlier
							// glyph gets -30, which keeps the same relative offsets.
							if (lookup.RightToLeftFlag && front.RightToLeft && front.YPlacement != 0)
							{
								yPlacement = -front.YPlacement;
								front.YPlacement = 0;
								do
								{
									front = front.PrevGlyph;
									front.YPlacement += yPlacement;
								}
								while(front != under);
							}
						}
						else
						{
							// The glyphs successfully attach. Vertical text advances in the negative Y direction.
							int g1YCoordinate = back.YPlacement + backAnchor.YCoordinate;
							// Vertical text uses the same arithmetic on the Y axis, with the
							// advance subtracted as in the right-to-left case.
							int g2YCoordinate = front.YPlacement + frontAnchor.YCoordinate - front.GlyphAdvance;

							int yPlacement = g1YCoordinate - g2YCoordinate;
							front.GlyphAdvance -= yPlacement;

							int g1XCoordinate = back.XPlacement + backAnchor.XCoordinate;
							int g2XCoordinate = front.XPlacement + frontAnchor.XCoordinate;

							int xPlacement = g1XCoordinate - g2XCoordinate;
							front.XPlacement += xPlacement;
						}

						break;
					}
				}
			}

			return next;
		}

		/// <summary>
		/// Attaches the current mark to the nearest preceding base glyph and always resumes at the
		/// glyph after the mark. The base is found once and reused for every later subtable that
		/// covers the mark.
		/// </summary>
		private GlyphInfo ApplyMarkToBaseAttachment(GlyphInfo mark, Lookup lookup)
		{
			GlyphInfo backMark = mark;
			GlyphInfo frontGlyph = mark.NextGlyph;
			bool found = false;
			for (int i = 0; i < lookup.Subtables.Count; i++)
			{
				MarkToBaseSubtable subtable = lookup.Subtables[i] as MarkToBaseSubtable;
				if (subtable != null)
				{
					int markIndex = subtable.MarkCoverage.IndexOf(backMark.GlyphIndex);
					if (markIndex >= 0)
					{
						// 1. Find the base glyph that this mark may attach to.
						if (!found)
						{
							// The current glyph is tested for GPosRunStart before stepping back,
							// so a mark never looks for its base across a run boundary.
							do
							{
								// Look-up context break?
								if (mark.GPosRunStart)
								{
									return frontGlyph;
								}

								mark = mark.PrevGlyph;
								if (mark == null)
								{
									return frontGlyph;
								}
							}
							while (!this.IsLookupApplicable(mark, lookup) || mark.MarkClass || mark.LigatureGlyph != null || mark.ComponentIndex != 0);

							found = true;
						}

						// 2. Get the placement offsets.
						int backIndex = subtable.BaseCoverage.IndexOf(mark.GlyphIndex);
						// AttachAnchors receives the base first and the mark second; if the base
						// has no anchor for the mark's class, the next subtable is tried.
						if (backIndex >= 0 && AttachAnchors(mark, backMark, subtable.BaseAnchorTables, subtable.MarkAttachmentSet, backIndex, markIndex))
						{
							break;
						}
					}
				}
			}

			return frontGlyph;
		}

		/// <summary>
		/// Attaches the current mark to the nearest preceding ligature and always resumes at the
		/// glyph after the mark. The ligature's glyph index is captured once and looked up in each
		/// subtable's ligature coverage.
		/// </summary>
		private GlyphInfo ApplyMarkToLigatureAttachment(GlyphInfo mark, Lookup lookup)
		{
			GlyphInfo backMark = mark;
			GlyphInfo frontGlyph = mark.NextGlyph;
			ushort origGlyphIndex = 0;
			bool done = false;
			for (int i = 0; i < lookup.Subtables.Count; i++)
			{
				MarkToLigatureSubtable subtable = lookup.Subtables[i] as MarkToLigatureSubtable;
				if (subtable != null)
				{
					int markIndex = subtable.MarkCoverage.IndexOf(backMark.GlyphIndex);
					if (markIndex >= 0)
					{
						// 1. Find the ligature that this mark may attach to.
						if (!done)
						{
							do
							{
								// Look-up context break?
								if (mark.GPosRunStart)
								{
									return frontGlyph;
								}

								mark = mark.PrevGlyph;
								if (mark == null)
								{
									return frontGlyph;
								}
							}
							while (!this.IsLookupApplicable(mark, lookup) || mark.MarkClass || mark.LigatureGlyph != null);

							origGlyphIndex = mark.GlyphIndex;
							done = true;
						}

						// 2. Get the placement offsets.
						int baseIndex = subtable.LigatureCoverage.IndexOf(origGlyphIndex);
						if (baseIndex >= 0)
						{
							LigatureAttach ligatureAttach = subtable.LigatureAttaches[baseIndex];
							int ligCount = ligatureAttach.ComponentCount;
							if (ligCount > 0)
							{
								// By default the mark goes on the last component. For example, a
								// ligature of 3 components with a mark whose ComponentIndex is 1
								// uses component 1, and a ComponentIndex of 5 is clamped to 2.
								int lig = ligCount - 1;

								// A mark that belongs to this ligature attaches to its own component.
								if (origGlyphIndex == backMark.LigatureGlyphIndex && origGlyphIndex != 0)
								{
									lig = System.Math.Min(lig, (int)backMark.ComponentIndex);
								}

								if (AttachAnchors(mark, backMark, ligatureAttach.ComponentAnchors, subtable.MarkAttachmentSet, lig, markIndex))
								{
									break;
								}
							}
						}
					}
				}
			}

			return frontGlyph;
		}

		/// <summary>
		/// Attaches the current mark to a preceding mark and resumes at the glyph after it. Both
		/// marks must share a LigatureGlyph and, when the current mark belongs to a ligature
		/// component, the same ComponentIndex.
		/// </summary>
		private GlyphInfo ApplyMarkToMarkAttachment(GlyphInfo mark1, Lookup lookup)
		{
			GlyphInfo backMark = mark1;
			GlyphInfo frontMark = mark1.NextGlyph;
			GlyphInfo mark2 = mark1.LigatureGlyph;
			ushort component = mark1.LigatureGlyphIndex;
			bool first = false;
			for (int i = 0; i < lookup.Subtables.Count; i++)
			{
				MarkToMarkSubtable subtable = lookup.Subtables[i] as MarkToMarkSubtable;
				if (subtable != null)
				{
					int mark1Index = subtable.Mark1Coverage.IndexOf(backMark.GlyphIndex);
					if (mark1Index >= 0)
					{
						// 1. Find the back mark that this mark may attach to.
						if (!first)
						{
							do
							{
								// Look-up context break?
								if (mark1.GPosRunStart)
								{
									return frontMark;
								}

								mark1 = mark1.PrevGlyph;
								if (mark1 == null)
								{
									return frontMark;
								}
							}
							while (!this.IsLookupApplicable(mark1, lookup));

							// Both marks must belong to the same ligature component.
							if (mark1.LigatureGlyph != mark2 || (component != 0 && backMark.ComponentIndex != mark1.ComponentIndex))
							{
								return frontMark;
							}

							first = true;
						}

						// 2. Get the placement offsets.
						int mark2Index = subtable.Mark2Coverage.IndexOf(mark1.GlyphIndex);
						if (mark2Index >= 0 && AttachAnchors(mark1, backMark, subtable.Mark2AnchorTables, subtable.Mark1ClassSet, mark2Index, mark1Index))
						{
							break;
						}
					}
				}
			}

			return frontMark;
		}

		/// <summary>
		/// Matches contextual rules starting at the current glyph and, on a match, applies the
		/// rule's nested lookups at the positions they name. Returns the glyph after the matched
		/// input sequence, or the next glyph when no rule matches.
		/// </summary>
		private GlyphInfo ApplyContextLookup(GlyphInfo start, Lookup lookup)
		{
			GlyphInfo backStart = start;
			GlyphInfo frontStart = start.NextGlyph;
			ContextLookupRecord[] regionLookups = null;
			for (int i = 0; i < lookup.Subtables.Count; i++)
			{
				LookupSubtable subtable = lookup.Subtables[i];
				if (subtable.Format == 1)
				{
					ContextFormat1 s9 = (ContextFormat1)subtable;
					int index1 = s9.GlyphCoverage.IndexOf(backStart.GlyphIndex);
					if (index1 < 0)
					{
						continue;
					}

					// Rules in the set are tried in order and the first full match wins; a later
					// subtable is tried only when no rule here matches.
					ContextRule[] rules = s9.SequenceRuleSets[index1];
					bool matches = false;
					for (int j = 0; j < rules.Length; j++)
					{
						start = backStart.NextGlyph;
						
						ContextRule rule = rules[j];
						ushort[] glyphArray = rule.InputGlyphArray;
						matches = true;

						// Index 0 of the input sequence is the starting glyph, which coverage has
						// already matched, so the comparison starts at index 1.
						int inputIndex = 1;
						while (inputIndex < glyphArray.Length)
						{
							// Glyphs that fail IsLookupApplicable are skipped without using up a
							// sequence position, but the input may not cross into the next run.
							while (start != null && !start.GPosRunStart && !this.IsLookupApplicable(start, lookup))
							{
								start = start.NextGlyph;
							}

							if (start == null || start.GPosRunStart)
							{
								matches = false;
							}

							if (!matches)
							{
								break;
							}

							if (start.GlyphIndex != glyphArray[inputIndex])
							{
								matches = false;
								break;
							}

							start = start.NextGlyph;

							inputIndex++;
						}

						if (matches)
						{
							frontStart = start;
							regionLookups = rule.LookupRecordArray;
							break;
						}
					}

					if (!matches)
					{
						continue;
					}

					break;
				}

				if (subtable.Format == 2)
				{
					ushort index = backStart.GlyphIndex;
					ClassContextSubtable s10 = (ClassContextSubtable)subtable;
					if (!s10.GlyphCoverage.Contains(index))
					{
						continue;
					}

					ClassDefTable definitionTable = s10.Input;
					int definitionIndex = definitionTable.GetGlyphIndexClass(index);
					// The first glyph's class selects the rule set; a glyph with no class uses
					// class 0, and a class with no rule set skips this subtable.
					definitionIndex = definitionIndex >= 0 ? definitionTable.GetClass((ushort)definitionIndex) : 0;
					if (definitionIndex < 0 || definitionIndex >= s10.ClassSequenceRuleSets.Length)
					{
						continue;
					}
					
					ClassContextRule[] rules = s10.ClassSequenceRuleSets[definitionIndex];
					bool matches = false;
					for (int j = 0; j < rules.Length; j++)
					{
						start = backStart.NextGlyph;
						
						ClassContextRule rule = rules[j];
						ushort[] glyphArray = rule.InputGlyphArray;
						matches = true;

						int inputIndex = 1;
						while (inputIndex < glyphArray.Length)
						{
							while (start != null && !start.GPosRunStart && !this.IsLookupApplicable(start, lookup))
							{
								start = start.NextGlyph;
							}

							if (start == null || start.GPosRunStart)
							{
								matches = false;
							}

							if (!matches)
							{
								break;
							}

							// Later input glyphs are compared by class, not by glyph id, using the
							// same input class definition as the first glyph.
							definitionIndex = definitionTable.GetGlyphIndexClass(start.GlyphIndex);
							definitionIndex = definitionIndex >= 0 ? definitionTable.GetClass((ushort)definitionIndex) : 0;
							if (definitionIndex != glyphArray[inputIndex])
							{
								matches = false;
								break;
							}

							start = start.NextGlyph;

							inputIndex++;
						}

						if (matches)
						{
							frontStart = start;
							regionLookups = rule.LookupRecordArray;
							break;
						}
					}

					if (!matches)
					{
						continue;
					}

					break;
				}

				if (subtable.Format == 3)
				{
					ContextFormat3 si = (ContextFormat3)subtable;
					// Format 3 has one coverage table per input position instead of rule sets, so
					// there is only one candidate rule.
					CoverageTable[] glyphArray = si.InputCoverageTables;
					if (glyphArray.Length == 0)
					{
						continue;
					}

					if (!glyphArray[0].Contains(backStart.GlyphIndex))
					{
						continue;
					}

					start = backStart.NextGlyph;
					bool matches = true;
					int inputIndex = 1;
					while (inputIndex < glyphArray.Length)
					{
						while (start != null && !start.GPosRunStart && !this.IsLookupApplicable(start, lookup))
						{
							start = start.NextGlyph;
						}

						if (start == null || start.GPosRunStart)
						{
							matches = false;
						}

						if (!matches)
						{
							break;
						}

						if (!glyphArray[inputIndex].Contains(start.GlyphIndex))
						{
							matches = false;
							break;
						}

						start = start.NextGlyph;

						inputIndex++;
					}

					if (matches)
					{
						frontStart = start;
						regionLookups = si.LookupRecordArray;
						break;
					}
				}
			}

			// Add returns false if this lookup is already applying its nested records higher up
			// the call stack, so re-entering it cannot recurse without end.
			if (regionLookups != null && activeContextLookups.Add(lookup))
			{
				try
				{
					for (int i = 0; i < regionLookups.Length; i++)
					{
						ContextLookupRecord lr = regionLookups[i];
						// Each record's position is counted in applicable glyphs from the start
						// glyph. For example, a SequenceIndex of 2 skips two applicable glyphs,
						// and any glyphs that fail IsLookupApplicable are passed over as well.
						start = backStart;
						for (int j = 0; j < lr.SequenceIndex && start != null; j++)
						{
							start = start.NextGlyph;
							while (start != null && !this.IsLookupApplicable(start, lookup))
							{
								start = start.NextGlyph;
							}
						}

						if (start != null && lr.LookupListIndex < lookupEntries.Count)
						{
							// The glyph returned by the nested lookup is ignored; the outer sweep
							// resumes at frontStart whatever the nested lookup did.
							ApplyLookup(start, lookupEntries[lr.LookupListIndex]);
						}
					}
				}
				finally
				{
					activeContextLookups.Remove(lookup);
				}
			}

			return frontStart;
		}

		/// <summary>
		/// Works like ApplyContextLookup but also requires matching lookahead glyphs after the
		/// input and backtrack glyphs before it. Input matching stops at run starts, while
		/// lookahead and backtrack stop only at context breaks. Returns the glyph after the input
		/// sequence, never after the lookahead.
		/// </summary>
		private GlyphInfo ApplyChainContextLookup(GlyphInfo start, Lookup lookup)
		{
			GlyphInfo backStart = start;
			GlyphInfo frontStart = start.NextGlyph;
			ContextLookupRecord[] regionLookups = null;
			for (int i = 0; i < lookup.Subtables.Count; i++)
			{
				LookupSubtable subtable = lookup.Subtables[i];
				if (subtable.Format == 1)
				{
					ChainContextFormat1 s11 = (ChainContextFormat1)subtable;
					int index1 = s11.GlyphCoverage.IndexOf(backStart.GlyphIndex);
					if (index1 < 0)
					{
						continue;
					}

					ChainContextRule[] rules = s11.ChainedSequenceRuleSets[index1];
					bool matches = false;
					for (int j = 0; j < rules.Length; j++)
					{
						start = backStart.NextGlyph;
						
						ChainContextRule rule = rules[j];
						ushort[] glyphArray = rule.InputGlyphArray;
						matches = true;

						// Check the input glyphs first.
						int inputIndex = 1;
						while (inputIndex < glyphArray.Length)
						{
							while (start != null && !start.GPosRunStart && !this.IsLookupApplicable(start, lookup))
							{
								start = start.NextGlyph;
							}

							if (start == null || start.GPosRunStart)
							{
								matches = false;
							}

							if (!matches)
							{
								break;
							}

							if (start.GlyphIndex != glyphArray[inputIndex])
							{
								matches = false;
								break;
							}

							start = start.NextGlyph;

							inputIndex++;
						}

						if (!matches)
						{
							// Input glyphs didn't match the input coverage, so this rule doesn't apply.
							continue;
						}

						// Remembered so the sweep resumes right after the input; lookahead glyphs
						// are only context and are visited again later.
						GlyphInfo inputEnd = start;

						// Check the look forward glyphs.
						glyphArray = rule.LookAheadGlyphArray;
						for (int inputIndex2 = 0; inputIndex2 < glyphArray.Length; inputIndex2++)
						{
							while (start != null && !start.BreakGPosContext && !this.IsLookupApplicable(start, lookup))
							{
								start = start.NextGlyph;
							}

							if (start == null || start.BreakGPosContext)
							{
								matches = false;
								break;
							}

							if (start.GlyphIndex != glyphArray[inputIndex2])
							{
								matches = false;
								break;
							}

							start = start.NextGlyph;
						}

						if (!matches)
						{
							// Look forward glyphs didn't match, so this rule doesn't apply.
							continue;
						}

						// Check the look behind glyphs.
						GlyphInfo look = backStart.BreakGPosContext ? null : backStart.PrevGlyph;
						glyphArray = rule.BacktrackGlyphArray;
						for (int inputIndex2 = 0; inputIndex2 < glyphArray.Length; inputIndex2++)
						{
							while (look != null && !this.IsLookupApplicable(look, lookup))
							{
								// Skipping over a context-breaking glyph while looking backwards
								// fails the rule; a matched glyph that breaks the context ends the
								// walk after it instead.
								if (look.BreakGPosContext)
								{
									matches = false;
									break;
								}

								look = look.PrevGlyph;
							}

							if (!matches || look == null)
							{
								matches = false;
								break;
							}

							if (look.GlyphIndex != glyphArray[inputIndex2])
							{
								matches = false;
								break;
							}

							look = look.BreakGPosContext ? null : look.PrevGlyph;
						}

						if (matches)
						{
							frontStart = inputEnd;
							regionLookups = rule.LookupRecordArray;
							break;
						}
					}

					if (!matches)
					{
						continue;
					}

					break;
				}
				else if (subtable.Format == 2)
				{
					ushort index = backStart.GlyphIndex;
					ChainClassContextSubtable s12 = (ChainClassContextSubtable)subtable;
					if (!s12.GlyphCoverage.Contains(index))
					{
						continue;
					}

					ClassDefTable inputDefinitionTable = s12.Input;
					ClassDefTable backDefinitionTable = s12.Backtrack;
					ClassDefTable forwardDefinitionTable = s12.LookAhead;

					// Input, lookahead and backtrack each use their own class definitions; the
					// first input glyph's class selects the rule set.
					int definition2Index = inputDefinitionTable.GetGlyphIndexClass(index);
					definition2Index = definition2Index >= 0 ? inputDefinitionTable.GetClass((ushort)definition2Index) : 0;

					if (definition2Index < 0 || definition2Index >= s12.ChainedClassSequenceRuleSets.Length)
					{
						continue;
					}

					ChainClassContextRule[] rules = s12.ChainedClassSequenceRuleSets[definition2Index];
					bool matches = false;
					for (int j = 0; j < rules.Length; j++)
					{
						start = backStart.NextGlyph;

						ChainClassContextRule rule = rules[j];
						ushort[] glyphArray = rule.InputGlyphArray;

						// Check the input glyphs.
						matches = true;
						int inputIndex1 = 1;
						while (inputIndex1 < glyphArray.Length)
						{
							while (start != null && !start.GPosRunStart && !this.IsLookupApplicable(start, lookup))
							{
								start = start.NextGlyph;
							}

							if (start == null || start.GPosRunStart)
							{
								matches = false;
							}

							if (!matches)
							{
								break;
							}

							definition2Index = inputDefinitionTable.GetGlyphIndexClass(start.GlyphIndex);
							definition2Index = definition2Index >= 0 ? inputDefinitionTable.GetClass((ushort)definition2Index) : 0;
							if (definition2Index != glyphArray[inputIndex1])
							{
								matches = false;
								break;
							}

							start = start.NextGlyph;

							inputIndex1++;
						}

						if (!matches)
						{
							// Input glyphs didn't match the input coverage, so this rule doesn't apply.
							continue;
						}

						GlyphInfo inputEnd = start;

						// Check the look forward glyphs.
						glyphArray = rule.LookAheadGlyphArray;
						for (int inputIndex2 = 0; inputIndex2 < glyphArray.Length; inputIndex2++)
						{
							while (start != null && !start.BreakGPosContext && !this.IsLookupApplicable(start, lookup))
							{
								start = start.NextGlyph;
							}

							if (start == null || start.BreakGPosContext)
							{
								matches = false;
								break;
							}

							definition2Index = forwardDefinitionTable.GetGlyphIndexClass(start.GlyphIndex);
							definition2Index = definition2Index >= 0 ? forwardDefinitionTable.GetClass((ushort)definition2Index) : 0;
							if (definition2Index != glyphArray[inputIndex2])
							{
								matches = false;
								break;
							}

							start = start.NextGlyph;
						}

						if (!matches)
						{
							// Look forward glyphs didn't match, so this rule doesn't apply.
							continue;
						}

						// Check the look behind glyphs.
						GlyphInfo look = backStart.BreakGPosContext ? null : backStart.PrevGlyph;
						glyphArray = rule.BacktrackGlyphArray;
						for (int inputIndex2 = 0; inputIndex2 < glyphArray.Length; inputIndex2++)
						{
							while (look != null && !this.IsLookupApplicable(look, lookup))
							{
								if (look.BreakGPosContext)
								{
									matches = false;
									break;
								}

								look = look.PrevGlyph;
							}

							if (!matches || look == null)
							{
								matches = false;
								break;
							}

							definition2Index = backDefinitionTable.GetGlyphIndexClass(look.GlyphIndex);
							definition2Index = definition2Index >= 0 ? backDefinitionTable.GetClass((ushort)definition2Index) : 0;
							if (definition2Index != glyphArray[inputIndex2])
							{
								matches = false;
								break;
							}

							look = look.BreakGPosContext ? null : look.PrevGlyph;
						}

						if (matches)
						{
							frontStart = inputEnd;
							regionLookups = rule.LookupRecordArray;
							break;
						}
					}

					if (!matches)
					{
						continue;
					}

					break;
				}
				else if (subtable.Format == 3)
				{
					// Format 3 carries separate coverage arrays for input, lookahead and backtrack
					// positions and a single set of nested lookup records.
					ChainContextFormat3 s13 = (ChainContextFormat3)subtable;
					CoverageTable[] inputTables = s13.InputCoverageTables;
					if (inputTables.Length == 0)
					{
						continue;
					}

					if (!inputTables[0].Contains(backStart.GlyphIndex))
					{
						continue;
					}

					start = backStart.NextGlyph;

					// Check the input glyphs first.
					bool matches = true;
					int inputIndex1 = 1;
					while (inputIndex1 < inputTables.Length)
					{
						while (start != null && !start.GPosRunStart && !this.IsLookupApplicable(start, lookup))
						{
							start = start.NextGlyph;
						}

						if (start == null || start.GPosRunStart)
						{
							matches = false;
						}

						if (!matches)
						{
							break;
						}

						if (!inputTables[inputIndex1].Contains(start.GlyphIndex))
						{
							matches = false;
							break;
						}

						start = start.NextGlyph;

						inputIndex1++;
					}

					if (!matches)
					{
						// Input glyphs didn't match the input coverage, so this rule doesn't apply.
						continue;
					}

					GlyphInfo inputEnd = start;

					// Check the look forward glyphs.
					CoverageTable[] testTables = s13.LookAheadCoverageTables;
					for (int inputIndex2 = 0; inputIndex2 < testTables.Length; inputIndex2++)
					{
						while (start != null && !start.BreakGPosContext && !this.IsLookupApplicable(start, lookup))
						{
							start = start.NextGlyph;
						}

						if (start == null || start.BreakGPosContext)
						{
							matches = false;
							break;
						}

						if (!testTables[inputIndex2].Contains(start.GlyphIndex))
						{
							matches = false;
							break;
						}

						start = start.NextGlyph;
					}

					if (!matches)
					{
						// Look forward glyphs didn't match, so this rule doesn't apply.
						continue;
					}

					// Check the look behind glyphs.
					GlyphInfo look = backStart.BreakGPosContext ? null : backStart.PrevGlyph;
					testTables = s13.BacktrackCoverageTables;
					for (int inputIndex2 = 0; inputIndex2 < testTables.Length; inputIndex2++)
					{
						while (look != null && !this.IsLookupApplicable(look, lookup))
						{
							if (look.BreakGPosContext)
							{
								matches = false;
								break;
							}

							look = look.PrevGlyph;
						}

						if (!matches || look == null)
						{
							matches = false;
							break;
						}

						if (!testTables[inputIndex2].Contains(look.GlyphIndex))
						{
							matches = false;
							break;
						}

						look = look.BreakGPosContext ? null : look.PrevGlyph;
					}

					if (matches)
					{
						frontStart = inputEnd;
						regionLookups = s13.LookupRecordArray;
						break;
					}
				}
			}

			// Same re-entry guard and nested application as in ApplyContextLookup.
			if (regionLookups != null && activeContextLookups.Add(lookup))
			{
				try
				{
					for (int i = 0; i < regionLookups.Length; i++)
					{
						ContextLookupRecord lr = regionLookups[i];
						start = backStart;
						for (int j = 0; j < lr.SequenceIndex && start != null; j++)
						{
							start = start.NextGlyph;
							while (start != null && !this.IsLookupApplicable(start, lookup))
							{
								start = start.NextGlyph;
							}
						}

						if (start != null && lr.LookupListIndex < lookupEntries.Count)
						{
							ApplyLookup(start, lookupEntries[lr.LookupListIndex]);
						}
					}
				}
				finally
				{
					activeContextLookups.Remove(lookup);
				}
			}

			return frontStart;
		}

		/// <summary>
		/// Positions a mark against an anchor on the glyph it attaches to. front receives the base,
		/// ligature or mark glyph, and back receives the mark being moved. backIndex selects the
		/// base row or ligature component, and frontIndex is the mark's coverage index. Returns
		/// false without changing anything when the index or class is out of range or the anchor is
		/// missing.
		/// </summary>
		private bool AttachAnchors(GlyphInfo front, GlyphInfo back, AnchorTable[][] backAnchors, MarkArray markArray, int backIndex, int frontIndex)
		{
			int markClass = markArray.Classes[frontIndex];
			AnchorTable frontAnchor = markArray.Anchors[frontIndex];
			if (backIndex < 0 || backIndex >= backAnchors.Length || markClass < 0 || markClass >= backAnchors[backIndex].Length)
			{
				return false;
			}
			// The anchor on the attached-to glyph is chosen by the mark's class, so each mark
			// class can use its own attachment point.
			AnchorTable backAnchor = backAnchors[backIndex][markClass];
			if (backAnchor == null)
			{
				return false;
			}

			int backXCoordinate = front.XPlacement + backAnchor.XCoordinate;
			int frontXCoordinate = frontAnchor.XCoordinate;
			int backYCoordinate = front.YPlacement + backAnchor.YCoordinate;
			int frontYCoordinate = frontAnchor.YCoordinate;

			if (!back.Vertical)
			{
				if (!back.RightToLeft)
				{
					// LTR text advancing in the positive X direction.
					back.XPlacement = (backXCoordinate - frontXCoordinate) - (back.LigatureGlyph ?? front.LigatureGlyph ?? front).GlyphAdvance;
					back.YPlacement = backYCoordinate - frontYCoordinate;
				}
				else
				{
					// RTL text advancing in the negative X direction.
					back.XPlacement = (frontXCoordinate - backXCoordinate) - front.ExtraAdvance;
					back.YPlacement = backYCoordinate - frontYCoordinate;
				}
			}
			else
			{
				// Vertical text.
				back.XPlacement = (backXCoordinate - frontXCoordinate);
				back.YPlacement = (backYCoordinate - frontYCoordinate);
			}

			// The attached mark takes up no space of its own; its advance is zeroed once every lookup
			// has run (GlyphInfo.Structize), as a later lookup may still adjust it.
			back.ExtraAdvance = 0;
			return true;
		}
		#endregion
	}
}
