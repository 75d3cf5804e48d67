using System;
using System.IO;
using System.Drawing;
using System.Xml;

namespace C1.Word.Objects
{
    #region RtfColorCollection
    /// <summary>
    /// Represents of list of colors structure in RTF document.
    /// </summary>
    public class RtfColorCollection : RtfCollection
    {
        internal RtfColorCollection(RtfDocumentSection owner) : base(owner)
        {
        }
        #region Get/Set
        /// <summary>
        /// Access to RtfColor object in collection
        /// </summary>
        public RtfColor this[int index]
        {
            get { return (RtfColor)base[index]; }
            set { base[index] = value; }
        }
        #endregion

        #region Parse RTF
        internal override void ReadRtf(RtfReader parser)
        {
			bool first = true;
            while (parser.ReadNextElement(true, false))
            {
                switch(parser.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                    case RtfTokenKind.ValuedControlWord:
                        {
							parser.RepeatNextElement();
							RtfColor style = new RtfColor();
							style.ReadRtf(parser);
							if (!first)
								this.Add(style);
							first = false;
                            break;
                        }
                    case RtfTokenKind.Group:
                        if (((GroupToken)parser.CurrentElement).Closed)
                            return;
                        C1WordDocument.Assert(false);
                        break;
                    case RtfTokenKind.Semicolon:
						first = false;
						continue;
                    case RtfTokenKind.NewLine:
                        continue;
                    case RtfTokenKind.Text:
                        continue;
                    default:
                        C1WordDocument.Assert(false);
                        break;
                }
            }
        }
        #endregion

        #region RTF
        internal override void WriteRtf(RtfWriter writer)
        {
            writer.WriteGroupStart();
            writer.WriteControlWord("colortbl");
            writer.WriteEmptyText();
            writer.WriteSemicolon();
            foreach (RtfColor cl in this)
            {
                cl.WriteRtf(writer);
                writer.WriteSemicolon();
            }
            writer.WriteGroupEnd();
        }
        #endregion

        #region Parse OpenXml
        internal override void ReadXml(XmlReader xr)
        {
        }
        internal override void WriteXml(XmlWriter xw)
        {
        }
        #endregion

        #region Parse Txt
        internal override void ReadText(TextReader pp)
        {
        }
        internal override void WriteText(TextWriter ss)
        {
        }
        #endregion

        #region Clone, Add
        /// <summary>
        /// Clone styles list.
        /// </summary>
        /// <param name="owner">RTF owner object. It is must RtfDocumentSection!</param>
        /// <returns></returns>
        public override RtfCollection Clone(RtfObject owner)
        {
            if (!(owner is RtfDocumentSection))
                throw new FormatException("The owner is RTF document main section only.");

            RtfColorCollection coll = ((RtfDocumentSection)owner).RtfColorsTable; 
            coll.Clear();

            for (int i=0; i<Count; i++)
            {
                RtfColor pr = (RtfColor)this[i].Clone();
                coll.Add(pr);
            }

            return coll;
        }

        internal override bool ValidateItem(RtfObject obj)
        {
            if (!(obj is RtfColor))
                throw new ArgumentException("Collection for only RtfColor objects.");

            return base.ValidateItem(obj);
        }
        #endregion
    }
    #endregion

    #region RtfColor
    /// <summary>
    /// Color structure in RTF document.
    /// </summary>
    public class RtfColor : RtfObject
    {
        private Color _clr;

        /// <summary>
        /// Creates new instance of RtfColor by system Color.
        /// </summary>
        /// <param name="clr"></param>
        public RtfColor(Color clr)
        {
            _clr = clr; 
        }
        /// <summary>
        /// Creates new empty instance of RtfColor.
        /// </summary>
        internal RtfColor() {}
        /// <summary>
        /// Color
        /// </summary>
        public Color Color
        {
            get { return _clr; }
        }

        #region Parse RTF
        internal override void ReadRtf(RtfReader parser)
        {
            byte alpha = 255, red = 0, green = 0, blue = 0;

            int lineNo = parser.Depth;

            int ctint=0;
            while (parser.ReadNextElement(false, false))
            {
                switch(parser.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                        switch(parser.CurrentControlWord)
                        {
                            case "ctextone" : 
                            case "ctexttwo" : 
                            case "ctextsix" : 
                            case "ctextthree" : 
                            case "caccenttwo" :  
                            case "caccentsix" : 
                            case "chyperlink" : 
                            case "ctextfour" :  
                            case "ctextfive" : 
                            case "caccentthree" : 
                            case "caccentfour" :  
                            case "caccentfive" :                            
                                break;
                        }
                        break;
                    case RtfTokenKind.ValuedControlWord:
                        ValuedControlWordToken carg = (ValuedControlWordToken)parser.CurrentElement;
                        switch(parser.CurrentControlWord)
                        {
                            case "red":
                                red = (byte)carg.Value;
                                break;
                            case "green":
                                green = (byte)carg.Value;
                                break;
                            case "blue":
                                blue = (byte)carg.Value;
                                break;
                            case "cshade":
							    break;
                            case "ctint":
							    // Apply tints to document colors based on their color component intensity.
								ctint = (int)carg.Value;
							    break;

                        }
                        break;
                    case RtfTokenKind.Semicolon:
                        _clr = Color.FromArgb(alpha, red, green, blue);
						if(ctint != 0)
						{
							_clr = ApplyTint(_clr, ctint/255d);
						}
						return;
                    case RtfTokenKind.Group:
                        GroupToken sarg = (GroupToken)parser.CurrentElement;
                        if (lineNo == parser.Depth && sarg.Closed)
                        {
                            _clr = Color.FromArgb(alpha, red, green, blue);
                            return;
                        }
                        break;
                    case RtfTokenKind.NewLine:
                        break;
                    case RtfTokenKind.Text:
                        break;
                }
            }
        }
        #endregion

        #region RTF
        internal override void WriteRtf(RtfWriter writer)
        {
            writer.WriteControlWordValue("red", _clr.R);
            writer.WriteControlWordValue("green", _clr.G);
            writer.WriteControlWordValue("blue", _clr.B);
        }
        #endregion

        #region Parse OpenXml
        internal override void ReadXml(XmlReader xr)
        {
        }
        internal override void WriteXml(XmlWriter xw)
        {
        }
        #endregion

        #region Parse Txt
        internal override void ReadText(TextReader pp)
        {
        }
        internal override void WriteText(TextWriter ss)
        {
        }
		#endregion

		#region Helping methods

		/// <summary>
		/// Determines whether the color is fully transparent or not.
		/// </summary>
		/// <param name="clr">Color structure to check.</param>
		/// <returns>True if color has zero alpha component, else false.</returns>
		public static bool IsTransparent(Color clr)
		{
			if (clr.A == 0)
				return true;
			return false;
		}

		/// <summary>
		/// Determines whether the color is an Empty color or not.
		/// </summary>
		/// <param name="clr">Color structure to check.</param>
		/// <returns>True if color is an Empty color, else false.</returns>
		public static bool IsEmpty(Color clr)
		{
			return clr.A == 0 && clr.R == 0 && clr.G == 0 && clr.B == 0;
		}

		/// <summary>
		/// Determines whether the color has White RGB values.
		/// </summary>
		/// <param name="clr">Color structure to check.</param>
		/// <returns>True if color has White RGB values, else false.</returns>
		public static bool IsWhite(Color clr)
		{
			return clr.A == 255 && clr.R == 255 && clr.G == 255 && clr.B == 255;
		}

		/// <summary>
		/// Determines whether the color has Black RGB values.
		/// </summary>
		/// <param name="clr">Color structure to check.</param>
		/// <returns>True if color has Black RGB values, else false.</returns>
		public static bool IsBlack(Color clr)
		{
			return clr.A == 255 && clr.R == 0 && clr.G == 0 && clr.B == 0;
		}

		internal static bool MatchesOpaqueRgb(Color source, byte R, byte G, byte B)
		{
			return (source.A >= 254 && source.R == R && source.G == G && source.B == B);
		}
		internal static bool MatchesArgb(Color source, byte A, byte R, byte G, byte B)
		{
			return (source.A == A && source.R == R && source.G == G && source.B == B);
		}

		internal static bool EqualsArgb(Color source, Color compare)
		{
			return (source.A == compare.A && source.R == compare.R && source.G == compare.G && source.B == compare.B);
		}

		internal static Color ApplyTint(Color source, double val)
		{
			if (val == 0 || Double.IsNaN(val))
				return source;

			byte a = source.A;
			byte r = source.R;
			byte g = source.G;
			byte b = source.B;

			if (val > 0) // Tint - keeps val of the colour, the rest is white
			{
				double val2 = Math.Round(val, 2);
				r = (byte)Math.Round((r * val2) + ((byte.MaxValue) * (1 - val2)));
				g = (byte)Math.Round((g * val2) + ((byte.MaxValue) * (1 - val2)));
				b = (byte)Math.Round((b * val2) + ((byte.MaxValue) * (1 - val2)));
			}
			else // Shade - Lightness
			{
				double val2 = Math.Round((1 + val), 2);
				a = (byte)Math.Round(a * val2);
				r = (byte)Math.Round(r * val2);
				g = (byte)Math.Round(g * val2);
				b = (byte)Math.Round(b * val2);
			}
			return Color.FromArgb(a, r, g, b);
		}

		#endregion

		#region Operators
		/// <summary>
		/// Converting from C1.Word.Objects.RtfColor object to System.Drawing.Color object.
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static implicit operator System.Drawing.Color (RtfColor color)
		{
			return color.Color;
		}
		#endregion
	}
    #endregion
}
