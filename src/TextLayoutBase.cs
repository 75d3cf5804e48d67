/*
 * Splits text into styled runs at allowed break points, then lays those runs out as lines inside
 * the content bounds. Set calls FindBreak repeatedly, and each piece becomes a WidgetBox. Draw
 * places the visible runs left to right or right to left, wrapping on overflow or after a
 * line-ending run, and records the index of each line's first item in a breaks list. In
 * right-to-left layout, consecutive runs of one style on a line are hidden and replaced by a
 * single GroupedRun, which the next Draw removes again. The breaks list then drives AlignLines for
 * horizontal, baseline and vertical placement.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal abstract class TextLayoutBase : BoxContainer
{
  /// <summary>
  /// Sentinel width meaning no limit. Draw widens FitWidth layouts to it when the parent has no
  /// usable width, and a layout whose Width equals it shrinks its extent to the content.
  /// </summary>
  internal const int UnlimitedSize = 1000000;
  /// <summary>
  /// Set by OverflowsRight and OverflowsLeft only on a width overflow and cleared before each check
  /// in Draw, so Draw can tell a wrap from a forced or line-end break.
  /// </summary>
  private bool overflowed;
  /// <summary>
  /// Value handed to each run created by Set; see Set for how it changes from piece to piece.
  /// </summary>
  private bool isDirty;
  /// <summary>
  /// Passed to FindBreak. BreakAll makes every non-Arabic, non-CJK character a break point, and
  /// KeepAll suppresses breaks around CJK characters.
  /// </summary>
  private LineBreakMode breakMode;
  /// <summary>
  /// Holds -1 until the left-to-right pass of Draw measures a run, then the widest run width seen;
  /// Draw only ever raises it.
  /// </summary>
  private float measuredWidth = -1f;

  /// <summary>
  /// Initializes a new instance of the <see cref="TextLayoutBase"/> class.
  /// </summary>
  protected TextLayoutBase(TextStyle2 style, string text)
    : base(style)
  {
    // The constructor style is also used as the run style, so these runs carry it directly rather
    // than falling back to Style in AddRun.
    Set(text, style);
  }

  /// <summary>
  /// Text is null, so Set returns at once and the layout starts with no runs.
  /// </summary>
  protected TextLayoutBase(TextStyle2 style)
    : this(style, null)
  {
  }

  internal LineBreakMode BreakMode
  {
    get
    { return breakMode; }
    set
    { breakMode = value; }
  }

  public bool IsDirty
  {
    get { return isDirty; }
    set { isDirty = value; }
  }

  internal float MeasuredWidth
  {
    //Get the max block width corresponding to the top block.
    get { return measuredWidth; }
    set
    {
      if (measuredWidth != value) { measuredWidth = value; }
    }
  }

  /// <summary>
  /// Splits the text at its break positions and adds a run for each part.
  /// </summary>
  public void Set(string text, TextStyle2 style)
  {
    // Null or empty text adds no runs and leaves isDirty unchanged.
    if (text == null || text.Length == 0)
    {
      return;
    }
    // A missing style counts as wrapping. With wrap off, FindBreak still splits at space, hyphen
    // and newline.
    bool wrap = this.Style == null || this.Style.Wrap;
    int start = 0;
    while (true)
    {
      // end is the inclusive index of the piece's last character, so the break character stays at
      // the end of its piece. Example: "ab cd" from 0 gives end 2 and the run "ab "; from 3 it
      // gives -1 and the remainder "cd".
      int end = FindBreak(text, start, wrap, BreakMode);
      if (end < 0)
      {
        // Reached when the last piece ended exactly on a break character; nothing remains, and
        // isDirty stays true for the next Set.
        if (start >= text.Length)
        {
          break;
        }
        // The first piece of a call receives the incoming isDirty, every later piece receives
        // true, and this remainder resets the field to false afterwards.
        AddRun(style, text.Substring(start), isDirty);
        isDirty = false;
        return;
      }
      AddRun(style, text.Substring(start, end - start + 1), isDirty);
      isDirty = true;
      start = end + 1;
    }
  }

  /// <summary>
  /// A null style falls back to the layout's own Style. flag becomes the WidgetBox's bool Text,
  /// which Draw treats as a fallback break point.
  /// </summary>
  protected virtual void AddRun(TextStyle2 style, string text, bool flag)
  {
    this.Add(new WidgetBox(style ?? this.Style, text, flag));
  }

  /// <summary>
  /// Characters that end a piece even when wrapping is off; each stays as the last character of the
  /// piece before the break.
  /// </summary>
  private static string hardBreakChars = " -\n";

  // This characters should NOT appear at the beginning of the line.
  private static string noLineStartChars =
      "!%),.:;>?]}¢¨°·ˇˉ―‖’”„‟†‡›℃∶、。〃〆〈《「『〕〗〞︵︹︽︿﹃﹘﹚﹜！＂％＇），．：；？］｀｜｝～·–— ’”•‥„‧ †╴ 、。〆〈《「『〕〞︰︱︲︳︵︷︹︻︽︿﹁﹃﹏﹐﹑﹒\uFE53﹔﹕﹖﹘﹚﹜！），．：；？］｜｝､)]｝〕〉》」』】〙〗〟’”｠»ヽヾーァィゥェォッャュョヮヵヶぁぃぅぇぉっゃゅょゎゕゖㇰㇱㇲㇳㇴㇵㇶㇷㇸㇹㇺㇻㇼㇽㇾㇿ々〻‐゠–〜 ?!‼⁇⁈⁉・、:;,。.!%),.:;?]}¢°’”†‡℃〆〈《「『〕！％），．：；？］｝";
  //  This charactars should NOT appear at the end of the line.
  private static string noLineEndChars =
      "$(*,£¥·‘“〈《「『【〔〖〝﹗﹙﹛＄（．［｛￡￥([{£¥‘“‵々〇〉》」〔〝︴︶︸︺︼︾﹀﹂﹗﹙﹛（｛([｛〔〈《「『【〘〖〝‘“｟«—…‥〳〴〵漢字$([\\{£¥‘“々〇〉》」〔＄（［｛｠￥￦ #";

  /// <summary>
  /// Compute the index of the next possible break position.
  /// </summary>
  /// <param name="text">Text to break.</param>
  /// <param name="start">Start computing at this index.</param>
  /// <param name="wrap">Whether breaks other than hard line breaks are allowed.</param>
  /// <param name="mode">The break mode.</param>
  /// <returns>
  /// Index of the last character of the line, or -1 if there is no
  /// break position after start.
  /// </returns>
  private static int FindBreak(string text, int start, bool wrap, LineBreakMode mode)
  {
    // Scans from start and returns the first index after which a break is allowed; a break always
    // falls after a character, never before one.
    for (int i = start; i < text.Length; i++)
    {
      char current = text[i];
      // '\0' marks the end of text, and the CJK test below accepts a break there without
      // consulting noLineStartChars.
      char next = i < text.Length - 1 ? text[i + 1] : '\0';

      // hard line break
      if (hardBreakChars.IndexOf(current) > -1)
        return i;

      // Without wrap, only the hard break characters above can end a piece.
      if (!wrap)
      {
        continue;
      }

      // after CJK they may be a breakpoint
      if (IsCjk(current) || IsCjk(next))
      {
        // Around CJK text, a break after current is refused in KeepAll or when current may not end
        // a line, and it is allowed only when next may start one. Example: if next is listed in
        // noLineStartChars, no break is made, so next stays on current's line.
        if (mode == LineBreakMode.KeepAll || noLineEndChars.IndexOf(current) > -1)
        {
          continue;
        }
        if (next <= '\0' || noLineStartChars.IndexOf(next) <= -1)
        {
          return i;
        }
      }
      else if (mode == LineBreakMode.BreakAll && (!IsArabic(current)))
      {
        return i;
      }
    }
    // -1 tells Set to add whatever remains as the final run.
    return -1;
  }

  private static bool IsCjk(char ch)
  {
    // True when the char code lies in any of five inclusive ranges. Example: 11904 and 55295
    // return true, and 55296 returns false.
    if (ch >= 4352 && ch <= 4607
    || ch >= 11904 && ch <= 55295
    || ch >= 63744 && ch <= 64255
    || ch >= 65072 && ch <= 65103
    || ch >= 65280 && ch <= 65519)
    {
      return true;
    }
    return false;
  }

  private static bool IsArabic(char ch)
  {
    // Nested range tests: a character counts as Arabic when it falls inside any one of four
    // inclusive ranges, checked from lowest to highest.
    if (ch < 1536 || ch > 1791)
    {
      if (ch < 1872 || ch > 1919)
      {
        if (ch < 64336 || ch > 64575)
        {
          if (ch < 65136 || ch > 65276)
          {
            return false;
          }
        }
      }
    }
    return true;
  }

  /// <summary>
  /// Forced breaks return true without setting overflowed, so Draw rewinds to an earlier text run
  /// only on a real width overflow. Example: x 90, width 20, limit 100 gives 110 &gt; 100, an
  /// overflow; with Wrap off there is never one.
  /// </summary>
  protected virtual bool OverflowsRight(Entry entry, float x, float limit)
  {
    if ((entry.Flags & Entry.LayoutFlags.ForceBreak) != 0)
    {
      return true;
    }

    if (Style.Wrap && x + entry.LayoutWidth > limit)
    {
      overflowed = true;
      return true;
    }
    return false;
  }

  /// <summary>
  /// Mirror of OverflowsRight for right-to-left placement, where x is the pen moving toward limit.
  /// Example: x 15, width 20, limit 0 gives -5 &lt; 0, an overflow.
  /// </summary>
  protected virtual bool OverflowsLeft(Entry entry, float x, float limit)
  {
    if ((entry.Flags & Entry.LayoutFlags.ForceBreak) != 0)
    {
      return true;
    }
    if (Style.Wrap && x - entry.LayoutWidth < limit)
    {
      overflowed = true;
      return true;
    }
    return false;
  }

  /// <summary>
  /// Draw stores this result and starts a new line before the next visible run, so a line-ending
  /// run is itself the last item of its line.
  /// </summary>
  protected virtual bool EndsLine(Entry entry)
  {
    return (entry.Flags & Entry.LayoutFlags.LineBreak) != 0;
  }

  /// <summary>
  /// Extra vertical gap that Draw adds between lines; previous is null when no sized visible item
  /// comes before current. The base returns zero.
  /// </summary>
  protected virtual float GetSpacingBetween(Entry previous, Entry current)
  {
    return 0f;
  }

  public override void Draw()
  {
    // Layout is skipped unless invalidated, and SetNeedsLayout(false) at the end clears the flag
    // again.
    if (!this.IsLayoutDirty) { return; }

    var blocks = this.Items;
    // Iterating backwards keeps indices valid while GroupedRun items from the previous
    // right-to-left pass are removed; the WidgetBoxes they replaced are shown again.
    for (int i = blocks.Count - 1; i >= 0; i--)
    {
      var block = blocks[i];
      if (block is WidgetBox)
        block.SetFlag(Entry.ClipMode.Visible, true);
      else if (block is GroupedRun)
        blocks.RemoveAt(i);
    }

    // FitWidth takes the parent's content width when the parent is itself limited and has a
    // positive content width. Otherwise the layout becomes UnlimitedSize wide and later shrinks to
    // its content.
    if (base.IsAutoWidth)
    {
      float width = UnlimitedSize;
      if (this.Parent != null)
      {
        if (this.Parent.LayoutWidth != UnlimitedSize)
        {
          if (this.Parent.ContentRect.Width > 0f) { width = this.Parent.ContentRect.Width; }
        }
      }
      this.SetWidth(width);
    }

    //Prepare layout parameters.
    var area = ContentRect;
    var pt = area.Location;
    // rowheight tracks the largest Height minus Ascent and maxascent the largest Ascent on the
    // current line; their sum is how far the next line moves down.
    float rowheight = 0f, maxascent = 0f; // max ascent of the blocks for the current line.
    var extent = new SizeF(area.Width, 0f);
    // Each entry is the index of the first item of a line, so the first line always starts at 0.
    var breaks = new List<int> { 0 }; // text line break indices.

    bool brk = false;
    bool startLine = true;
    // Index of the last text-flagged run on the current line, with the pen position and extents
    // saved before it, so an overflowing non-text run can pull the line break back to that run.
    int breakBlock = -1; // stores the block before breaking
    float blockPointX = 0f, blockRowHeight = 0f, blockMaxAscent = 0f; // stores before breaking row height and max ascent
    if (!RightToLeft)
    {
      // LineSpacing shifts only the first line's start; wrapped lines restart at area.Left.
      pt.X += Style.LineSpacing;
      float xmax = area.X, xtmp = 0;
      for (int i = 0; i < blocks.Count; i++)
      {
        var block = blocks[i];
        var breaker = block as WidgetBox;

        // ignore invisible blocks
        if (block.IsVisible)
        {
          if (block.IsLayoutDirty)
          {
            block.Draw();
            //get the max block width corresponding to the top block.
            MeasuredWidth = System.Math.Max(MeasuredWidth, block.LayoutRect.Width);
          }
          overflowed = false;
          // A run at the start of a line never overflows, so a run wider than the area sits alone
          // on its own line.
          if (brk || !startLine && OverflowsRight(block, pt.X, area.Right))
          {
            // no break yet and break previous image block with its height
            if (overflowed && breaker != null && !breaker.Text && breakBlock > 0)
            {
              // Rewind: when a WidgetBox whose Text is false overflows and a text run was recorded
              // at an index above 0, i goes back to that run and the saved extents replace the
              // current ones. That run becomes the first item of the new line, and the runs after
              // it are placed again as the loop continues.
              i = breakBlock;
              pt.X = blockPointX;
              xmax = xtmp;
              rowheight = blockRowHeight;
              maxascent = blockMaxAscent;
              block = blocks[i];
            }
            pt.X = area.Left;
            // Moves down by the finished line's height, then by any spacing from the last sized
            // visible item before i.
            pt.Y += rowheight + maxascent;
            #region Adjust line spacing
            pt.Y += GetSpacingBetween(GetPreviousEntry(i), block);
            #endregion
            startLine = true;
            rowheight = maxascent = 0f;
            breakBlock = -1;
            // add break indices
            breaks.Add(i);
          }
          else if (!startLine && breaker != null && breaker.Text)
          {
            breakBlock = i;
            blockPointX = pt.X;
            xtmp = xmax;
            blockRowHeight = rowheight;
            blockMaxAscent = maxascent;
          }
          // Disregard blocks without size
          if (block.LayoutWidth > 0f || block.LayoutHeight > 0f)
          {
            // Only sized items reach here; zero-size items get no Location, leave startLine
            // unchanged and do not affect the extents.
            startLine = false;
            block.LayoutOffset = pt;
            // Move X position (always positive)
            pt.X += block.LayoutWidth;
            // xmax is the furthest right edge over all lines; it is used below to shrink an
            // unlimited width.
            xmax = System.Math.Max(xmax, pt.X);
            float localascent = block.Ascent;
            // Compute row height & ascent extents
            rowheight = System.Math.Max(rowheight, block.LayoutHeight - localascent);
            maxascent = System.Math.Max(maxascent, localascent);
          }
          // This is inside the visibility test, so a hidden line-ending item never forces a break.
          brk = EndsLine(block);
        }
      }
      // Remove last break on empty lines
      if (startLine)
        breaks.RemoveAt(breaks.Count - 1);
      // update text block width according to internal content width 
      if (this.LayoutWidth == UnlimitedSize)
        extent.Width = xmax - area.X;
    }
    else
    {
      // Right-to-left placement starts at the right edge less LineSpacing and moves left.
      pt.X += area.Width - Style.LineSpacing;
      float xmin = area.Right, xtmp = 0;
      // Last sized WidgetBox placed; when there is none, the run-merging pass below is skipped.
      Entry lastValidBlock = null;
      for (int i = 0; i < blocks.Count; i++)
      {
        var block = blocks[i];
        var breaker = block as WidgetBox;

        // ignore invisible blocks
        if (block.IsVisible)
        {
          if (block.IsLayoutDirty)
          {
            // Unlike the left-to-right pass, this pass does not update MeasuredWidth.
            block.Draw();
          }
          overflowed = false;
          if (brk || !startLine && OverflowsLeft(block, pt.X, area.X))
          {
            // no break yet and break previous image block with its height
            if (overflowed && breaker != null && !breaker.Text && breakBlock > 0)
            {
              // Same rewind as the left-to-right pass, with xmin restored instead of xmax.
              i = breakBlock;
              pt.X = blockPointX;
              xmin = xtmp;
              rowheight = blockRowHeight;
              maxascent = blockMaxAscent;
              block = blocks[i];
            }

            pt.X = area.Right;

            pt.Y += rowheight + maxascent;
            #region Adjust line spacing
            pt.Y += GetSpacingBetween(GetPreviousEntry(i), block);
            #endregion
            startLine = true;
            rowheight = maxascent = 0f;
            breakBlock = -1;
            // add break indices
            breaks.Add(i);
          }
          else if (!startLine && breaker != null && breaker.Text)
          {
            breakBlock = i;
            blockPointX = pt.X;
            xtmp = xmin;
            blockRowHeight = rowheight;
            blockMaxAscent = maxascent;
          }
          // Disregard blocks without size
          if (block.LayoutWidth > 0f || block.LayoutHeight > 0f)
          {
            startLine = false;
            // Subtracting before assigning makes Location the run's left edge, and pt.X is left at
            // that edge, ready for the next run.
            pt.X -= block.LayoutWidth;
            block.LayoutOffset = pt;
            xmin = System.Math.Min(xmin, pt.X);

            if (breaker != null)
            {
              lastValidBlock = block;
            }

            float localascent = block.Ascent;
            // Compute row height & ascent extents
            rowheight = System.Math.Max(rowheight, block.LayoutHeight - localascent);
            maxascent = System.Math.Max(maxascent, localascent);
          }
          brk = this.EndsLine(block);
        }
      }

      if (startLine)
        breaks.RemoveAt(breaks.Count - 1);

      if (this.LayoutWidth == UnlimitedSize)
      {
        // padding equals xmin minus area.X, the unused space left of the leftmost run. Example:
        // area.X 0 and xmin 999800 give padding 999800; extent.Width drops by that much and every
        // visible item moves left by it, so the content starts at area.X.
        float padding = extent.Width - area.Right + xmin;
        extent.Width -= padding;

        foreach (var block in blocks)
        {
          if (block.IsVisible)
          {
            pt = block.LayoutOffset;
            pt.X -= padding;
            block.LayoutOffset = pt;
          }
        }
      }

      // Merge pass. Within each line, consecutive WidgetBoxes with the same Style and BreakFlag
      // form a group. Hidden items of other kinds are stepped over, while visible ones or
      // InlineObject2 items close the group.
      if (lastValidBlock != null)
      {
        var xvalue = new System.Text.StringBuilder();
        int j = 0;
        for (int i = 0; i < breaks.Count; i++)
        {
          int glyphsend;
          if (i + 1 < breaks.Count)
            glyphsend = breaks[i + 1];
          else
            glyphsend = blocks.Count;

          // Skips to the line's first WidgetBox. j carries over from line to line, because each
          // line begins where the previous one ended.
          for (; j < glyphsend; j++)
            if (blocks[j] is WidgetBox)
              break;

          while (j < glyphsend)
          {
            var xbref = j;
            var baseblock = blocks[j];

            var xgr = baseblock.Style;
            bool bsbreak = baseblock.BreakFlag;
            // xbref marks the group's first index and xgcount counts its WidgetBoxes; a group of
            // one run is left as it is.
            int xgcount = 1;
            j++;
            for (; j < glyphsend; j++)
            {
              baseblock = blocks[j];
              if (baseblock is WidgetBox)
              {
                // should break after current glyphs if having a different style
                if (xgr != baseblock.Style || bsbreak != baseblock.BreakFlag)
                {
                  break;
                }

                xgcount++;
              }
              else if (baseblock.IsVisible || baseblock is InlineObject2)
              {
                break;
              }
            }

            RectangleF newrect = RectangleF.Empty;

            // Recombine consecutive runs that share the same style.
            xvalue.Length = 0;
            // Group text is joined in list order, and the cast to StyleBox reaches the string Text
            // that WidgetBox's bool Text hides. The bounds are the union of the runs with positive
            // width, seeded by the first one. Example: (100,0,20,10) and (80,0,20,10) give
            // (80,0,40,10).
            if (xgcount > 1)
            {
              for (int h = xbref; h < j; h++)
              {
                var glybase = blocks[h] as WidgetBox;
                if (glybase != null)
                {
                  xvalue.Append(((StyleBox)glybase).Text);
                  if (glybase.LayoutWidth > 0f)
                  {
                    if (newrect.Width > 0)
                    {
                      newrect = RectangleF.Union(newrect, glybase.LayoutRect);
                    }
                    else
                    {
                      newrect = glybase.LayoutRect;
                    }
                  }
                  // The hidden parts stay in Items, so the next Draw can show them again when it
                  // removes the GroupedRun.
                  glybase.SetFlag(Entry.ClipMode.Visible, false);
                }
              }
            }

            // Insert a single run holding the reconstructed text.
            if (xvalue.Length > 0)
            {
              // The merged run is inserted right after its group and drawn, then given the union
              // rectangle as Bounds, which is the last value assigned to it.
              var newBlock = this.CreateGroupedRun(xgr, xvalue.ToString());
              newBlock.BreakFlag = bsbreak;
              this.Items.Insert(j, newBlock);

              newBlock.Draw();
              newBlock.LayoutRect = newrect;

              // The insertion shifts every later item by one, so the line end and all following
              // break indices grow by one, and j steps past the new run.
              glyphsend++;
              for (int k = i + 1; k < breaks.Count; k++)
              {
                breaks[k]++;
              }
              j++;
            }

            for (; j < glyphsend; j++)
              if (blocks[j] is WidgetBox)
                break;
          }
        }
      }
    }

    // Height runs from the area top to the bottom of the last line, whose extents are still held
    // in rowheight and maxascent.
    extent.Height = pt.Y + rowheight + maxascent - area.Y;
    this.ApplySize(true, extent);
    // Adjust x and y positions
    if (breaks.Count > 0)
      AlignLines(breaks);
    this.SetLayoutDirty(false);
  }

  /// <summary>
  /// Gets the last visible entry with a width before the specified index.
  /// </summary>
  /// <param name="index"></param>
  /// <returns></returns>
  private Entry GetPreviousEntry(int index)
  {
    // Steps back past hidden and zero-width items and returns null when nothing qualifies, as for
    // the first item.
    int i = index - 1;
    var blocks = Items;
    for (; i >= 0 && (!blocks[i].IsVisible || blocks[i].LayoutWidth == 0f); i--)
    {
      ;
    }
    if (i >= 0)
      return blocks[i];
    return null;
  }

  /// <summary>
  /// Adjust x and y positions for all glyphs.
  /// </summary>
  /// <param name="breaks"></param>
  private void AlignLines(List<int> breaks)
  {
    var area = ContentRect;
    var halign = Style.HorizontalPosition;
    var valign = Style.VerticalPosition;

    // horizontal align
    if (halign != default(C1.Util.HorizontalAlignment))
    {
      // Stretch is skipped for right-to-left layouts; every other alignment runs in both
      // directions.
      if (halign != C1.Util.HorizontalAlignment.Stretch || !RightToLeft)
      {
        for (int i = halign != C1.Util.HorizontalAlignment.Stretch ? breaks.Count : breaks.Count - 1, j = 0; j < i; j++)
        {
          int start = breaks[j];
          int end = j + 1 < breaks.Count ? breaks[j + 1] : Items.Count;

          if (halign == C1.Util.HorizontalAlignment.Stretch && (Items[end - 1].Flags & Entry.LayoutFlags.LineBreak) != 0)
          {
            continue;
          }

          AlignHorizontally(area, halign, start, end - start);
        }
      }
    }

    // vertical align
    for (int i = 0; i < breaks.Count; i++)
    {
      // Baselines are aligned line by line for every vertical setting, None included.
      int start = breaks[i];
      int end = i + 1 < breaks.Count ? breaks[i + 1] : Items.Count;

      AlignBaselines(start, end - start);
    }

    // adjust without linebreak
    if (valign != default(C1.Util.VerticalAlignment))
      this.DistributeVertically(area, valign, breaks);
  }

  private void AlignBaselines(int start, int count)
  {
    // Finds the largest Height minus Ascent in the range, hidden items included, then moves each
    // item down by the difference from its own value. Example: values 4 and 10 move the first item
    // 6 down and leave the second in place.
    float maxascent = 0f;
    int i = start;
    var localglyphs = Items;
    for (; i < start + count; i++)
    {
      var localglyph = localglyphs[i];
      maxascent = System.Math.Max(maxascent, localglyph.LayoutHeight - localglyph.Ascent);
    }
    i = start;
    for (; i < start + count; i++)
    {
      var block = localglyphs[i];
      float localascent = block.LayoutHeight - block.Ascent;
      block.Offset(0f, maxascent - localascent);
    }
  }

  private void DistributeVertically(RectangleF area, C1.Util.VerticalAlignment alignment, List<int> breaks)
  {
    // Free space is measured below the lowest bottom on the last line only. A value of 0.1 or less
    // means the content fills or overflows the area, and nothing moves.
    float ymax = 0f;
    float adjust;
    var glyphs = this.Items;
    for (int i = breaks[breaks.Count - 1]; i < glyphs.Count; i++)
      ymax = System.Math.Max(ymax, glyphs[i].LayoutRect.Bottom);

    adjust = area.Bottom - ymax;
    if (adjust <= 0.1f)
      return;

    // Top and any other value leave positions unchanged.
    switch (alignment)
    {
      case C1.Util.VerticalAlignment.Bottom:
        for (int i = 0; i < glyphs.Count; i++)
          glyphs[i].Offset(0f, adjust);
        break;

      case C1.Util.VerticalAlignment.Center:
        for (int i = 0; i < glyphs.Count; i++)
          glyphs[i].Offset(0f, adjust / 2f);
        break;

      case C1.Util.VerticalAlignment.Stretch:
        for (int i = 0; i < breaks.Count; i++)
        {
          int start = breaks[i];
          int end = i + 1 < breaks.Count ? breaks[i + 1] : glyphs.Count;
          for (int j = start; j < end; j++)
          {
            // Line i moves by adjust * i / (lines - 1), so the first line stays put and the last
            // reaches the bottom. Example: three lines with adjust 20 move by 0, 10 and 20.
            glyphs[j].Offset(0f, breaks.Count > 1 ? adjust * i / (breaks.Count - 1) : 0f);
          }
        }
        break;
    }
  }

  /// <summary>
  /// Creates a new instance of <see cref="TextLayoutBase.GroupedRun"/> class.
  /// </summary>
  /// <param name="style"></param>
  /// <param name="text"></param>
  /// <returns></returns>
  internal virtual TextLayoutBase.GroupedRun CreateGroupedRun(TextStyle2 style, string text)
  {
    // Draw's merge pass sets BreakFlag and Bounds on the returned run.
    return new TextLayoutBase.GroupedRun(style, text);
  }

  /// <summary>
  /// A run produced by Set. Its bool Text hides StyleBox's string Text, so code that needs the
  /// string must cast to StyleBox.
  /// </summary>
  internal class WidgetBox : StyleBox
  {
    private bool text;

    public WidgetBox(TextStyle2 style, string content, bool flag)
      : base(style, content)
    {
      // Stores the flag that AddRun passed; Draw reads it to pick fallback break points.
      text = flag;
      // Direction is copied from the style only for vertical styles; otherwise the inherited value
      // stays.
      if (style != null && style.Vertical)
      {
        RightToLeft = style.RightToLeft;
      }
    }

    internal new bool Text
    {
      get { return this.text; }
    }
  }

  /// <summary>
  /// Holds the joined text of several same-style runs on a right-to-left line. It is always
  /// right-to-left, is created by Draw's merge pass, and is removed at the start of the next Draw.
  /// </summary>
  internal class GroupedRun : StyleBox
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="GroupedRun"/> class.
    /// </summary>
    public GroupedRun(TextStyle2 style, string text)
      : base(style, text)
    {
      this.RightToLeft = true;
    }
  }
}
