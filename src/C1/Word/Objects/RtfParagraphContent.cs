namespace C1.Word.Objects
{
  /// <summary>
  /// Represents the collection of the objects defining the contents of 
  /// <see cref="P:C1.Word.RtfParagraph.Content">paragraph</see>.
  /// See the overview of the <see cref="RtfContent"/> class on the topic of 
  /// the objects accessible through this collection.
  /// </summary>
  public class RtfParagraphContent : RtfInnerContent
  {
    internal RtfParagraphContent(RtfObject owner)
      : base(owner)
    {
    }

    internal int TextLength
    {
      get
      {
        int length = 0;
        for (int i = 0; i < Count; i++)
        {
          RtfObject obj = this[i];
          if (obj is RtfString)
          {
            length += ((RtfString)obj).Text.Length;
          }
        }
        return length;
      }
    }

    internal RtfString AddTextRun(RtfReader reader, RtfString run = null)
    {
      int pos = reader.Depth;
      if (run == null)
      {
        run = new RtfString(this);
        run.Culture = reader.GetCultureAt(pos);
        run.Font = reader.CurrentFont;
      }
      run.ReadRtf(reader);
      if (run.Text.Length > 0)
      {
        Add(run);
        return null;
      }
      return run;
    }

    internal override void WriteRtf(RtfWriter writer)
    {
      bool f = true;
      for (int i = 0; i < Count; i++)
      {
        RtfObject obj = this[i];
        if (!obj.IsEmpty)
        {
          if (obj is RtfString str)
          {
            if (!f && str.Text.Length == 0)
            {
              f = true;
              continue;
            }
            f = str.Text.Length > 0;
          }
          obj.WriteRtf(writer);
        }
      }
    }

    internal override bool ValidateItem(RtfObject item)
    {
      if (item is RtfListText)
      {
        return true;
      }
      if (item is RtfParagraph)
      {
        foreach (RtfObject p in ((RtfParagraph)item).Content)
        {
          Add(p);
        }
        return false;
      }

      if (!(item is IParagraphContent) && !(item is RtfDrawingCanvas))
      {
        throw new System.ArgumentException("Collection for only IParagraphContent objects.");
      }
      return base.ValidateItem(item);
    }
  }
}
