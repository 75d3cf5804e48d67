namespace C1.Word.Objects
{
  /// <summary>
  /// Represents an object with diagonal lines and drawn around or on the object (frames, tables, or style elements).
  /// </summary>
  public abstract class RtfDiagonalObject : RtfFilledObject
  {
    private float _fwd;
    private float _back;
    private System.Drawing.Color _foreFrd;
    private System.Drawing.Color _backFrd;
    private RtfBorderStyle _borderFrdStyle = RtfBorderStyle.Undefined;
    private RtfBorderStyle _borderBackStyle = RtfBorderStyle.Undefined;

    internal RtfDiagonalObject(RtfObject owner)
      : base(owner)
    {
      Init();
    }

    internal RtfDiagonalObject()
    {
      Init();
    }

    private void Init()
    {
      _fwd = 0;
      _back = 0;
      _foreFrd = System.Drawing.Color.FromArgb(0xFF, 0x00, 0x00, 0x00);
      _backFrd = System.Drawing.Color.FromArgb(0xFF, 0x00, 0x00, 0x00);
      _borderFrdStyle = RtfBorderStyle.Undefined;
      _borderBackStyle = RtfBorderStyle.Undefined;
    }

    /// <summary>
    /// Gets or sets the width (in points) of the forward diagonal line. 
    /// 0 - not specified.
    /// </summary>
    public float ForwardDiagonalWidth
    {
      get { return _fwd; }
      set { _fwd = value; }
    }

    /// <summary>
    /// Gets or sets the width (in points) of the backward diagonal line.
    /// 0 - not specified.
    /// </summary>
    public float BackwardDiagonalWidth
    {
      get { return _back; }
      set { _back = value; }
    }

    /// <summary>
    /// Gets or sets the color of the forward diagonal line.
    /// </summary>
    public System.Drawing.Color ForwardDiagonalColor
    {
      get { return _foreFrd; }
      set { _foreFrd = value; }
    }

    /// <summary>
    /// Gets or sets the color of the backward diagonal line.
    /// </summary>
    public System.Drawing.Color BackwardDiagonalColor
    {
      get { return _backFrd; }
      set { _backFrd = value; }
    }

    /// <summary>
    /// Gets or sets the style of the forward diagonal line.
    /// </summary>
    public RtfBorderStyle ForwardDiagonalStyle
    {
      get { return _borderFrdStyle; }
      set { _borderFrdStyle = value; }
    }

    /// <summary>
    /// Gets or sets the style of the backward diagonal line 
    /// </summary>
    public RtfBorderStyle BackwardDiagonalStyle
    {
      get { return _borderBackStyle; }
      set { _borderBackStyle = value; }
    }

    internal bool HasForwardDiagonal
    {
      get
      {
        return ((ForwardDiagonalWidth > 0) ||
         (ForwardDiagonalStyle != RtfBorderStyle.Undefined));
      }
    }

    internal bool HasBackwardDiagonal
    {
      get
      {
        return ((BackwardDiagonalWidth > 0) ||
        (BackwardDiagonalStyle != RtfBorderStyle.Undefined));
      }
    }

    internal override void ReadBorderSide(RtfReader reader, string name)
    {
      string s = name.Substring(name.Length - 2);
      if (s == "gl" || s == "gr")
      {
        System.Drawing.Color color;
        float width;
        RtfBorderStyle style;
        ReadBorder(reader, out width, out color, out style);
        if (s.Equals("gl"))
        {
          _foreFrd = color;
          _fwd = width;
          _borderFrdStyle = style;
        }
        else
        {
          _backFrd = color;
          _back = width;
          _borderBackStyle = style;
        }
      }
      else
      {
        base.ReadBorderSide(reader, name);
      }
    }

    internal override void WriteBorderSide(RtfWriter writer, string name)
    {
      string s = name.Substring(name.Length - 2);
      if (s == "gl" || s == "gr")
      {
        float w = 0;
        System.Drawing.Color clr = System.Drawing.Color.FromArgb(0xFF, 0x00, 0x00, 0x00);
        RtfBorderStyle brdrstyle = RtfBorderStyle.Undefined;
        if (s.Equals("gl"))
        {
          clr = _foreFrd;
          w = _fwd;
          brdrstyle = _borderFrdStyle;
        }
        else
        {
          clr = _backFrd;
          w = _back;
          brdrstyle = _borderBackStyle;
        }
        if (w > 0)
        {
          writer.WriteControlWord(name);
          WriteBorder(writer, w, clr, brdrstyle);
        }
        else if (name.StartsWith("ts"))
        {
          writer.WriteControlWord(name);
        }
      }
      else
      {
        base.WriteBorderSide(writer, name);
      }
    }

    internal override void WriteBorders(RtfWriter writer)
    {
      base.WriteBorders(writer);
      WriteBorderSide(writer, "brdgl");
      WriteBorderSide(writer, "brdgr");
    }

    internal override void Reset()
    {
      base.Reset();
      Init();
    }

    internal override void RegisterColors(C1WordDocument document)
    {
      document.AddColorRef(_foreFrd);
      document.AddColorRef(_backFrd);
      base.RegisterColors(document);
    }

    internal override bool HasAnyBorder
    {
      get
      {
        return (base.HasAnyBorder ||
                (ForwardDiagonalWidth > 0) ||
                (BackwardDiagonalWidth > 0) ||
                (ForwardDiagonalStyle != RtfBorderStyle.Undefined) ||
                (BackwardDiagonalStyle != RtfBorderStyle.Undefined));
      }
    }
  }
}
