using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;
using System.Drawing;
using GrapeCity.Documents.Drawing;
using GrapeCity.Documents.Imaging;
using Image = GrapeCity.Documents.Drawing.Image;
using Color = System.Drawing.Color;

namespace C1.Word.Objects
{
    #region ** object model
    /// <summary>
    /// Represents a collection of RTF parameters.
    /// </summary>
    public class RtfParamCollection : RtfObject, IEnumerable
	{
		private List<Object> _values;
		private Dictionary<string, int> _indexes; 

        internal RtfParamCollection(RtfObject owner)
            : base(owner)
        {
			_indexes = new Dictionary<string, int>();
			_values = new List<Object>();
        }

		#region ** IEnumerable

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _values.GetEnumerator();
		}

		#endregion

        /// <summary>
        /// Gets the number of parameters in this collection.
        /// </summary>
        public int Count { get { return _values.Count; } }

        /// <summary>
        /// Gets the name of the parameter at the specified index.
        /// </summary>
        public virtual string this[int index]
        {
            get
            {
				foreach (string key in _indexes.Keys)
				{
					if (_indexes[key] == index)
						return key;
				}
				return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the parameter that has the specified name.
        /// </summary>
        public virtual object this[string name]
        {
            get
            {
				if (_indexes.ContainsKey(name))
				{
					int index = _indexes[name];
					if (index >= 0 && index < _values.Count)
					{
						return _values[index];
					}
				}
				return null;
			}
            set
            {
				if (_indexes.ContainsKey(name))
				{
					int index = _indexes[name];
					if (index >= 0 && index < _values.Count)
					{
						_values[index] = value;
						return;
					}
				}
				else
				{
					int index = _values.Count;
					_values.Add(value);

					_indexes.Add(name, index);
				}
			}
        }

        /// <summary>
        /// Removes all values from collection.
        /// </summary>
        public virtual void Clear()
        {
			_values.Clear();
            _indexes.Clear();
        }

		/// <summary>
		/// Represents a value indicating whether the collection has an element with the 
		/// specified name.
		/// </summary>
		/// <param name="name">The name of parameter to check for.</param>
		/// <returns>
		/// A value indicating whether there is a parameter in the collection that has
		/// the specified name, true if parameter found; otherwise, false.
		/// </returns>
		public bool Contains(string name)
		{
			return _indexes.ContainsKey(name);
		}

		/// <summary>
		/// Determines the index of the specified element in the collection.
		/// </summary>
		/// <param name="name">The name of the option.</param>
		/// <returns>
		/// The index of the collection element whose value matches the supplied value, if
		/// found; otherwise, –1.
		/// </returns>
		public int IndexOf(string name)
		{
			if (_indexes.ContainsKey(name))
			{
				return _indexes[name];
			}
			return -1;
		}

        /// <summary>
        /// Removes the specified parameter from this collection.
        /// </summary>
        /// <param name="name">The parameter name.</param>
		public void Remove(string name)
        {
			if (_indexes.ContainsKey(name))
			{
				int index = _indexes[name];
				if (index >= 0 && index < _values.Count)
				{
					_values.RemoveAt(index);
					List<string> keys = new List<string>(_indexes.Keys);
					foreach (string key in keys)
					{
						if (_indexes[key] > index)
							_indexes[key]--;
					}
				}
				_indexes.Remove(name);
			}
		}

		#region ** Internal

		internal override void ReadRtf(RtfReader reader)
		{
			string paramName = null;
			int depth = reader.Depth;
			bool name = false, value = false;
			while (reader.ReadNextElement(false, false))
			{
				switch (reader.CurrentElementType)
				{
					case RtfTokenKind.Text:
						if (reader.CurrentText != string.Empty)
						{
							if (name)
							{
								// name of parameter was loaded
								paramName = reader.CurrentText;
							}
							else if (value)
							{
								// name of parameter was loaded, value exists
								C1WordDocument.Assert((paramName != null) && (paramName.Length > 0));
								this[paramName] = ParseValue(paramName, reader.CurrentText);
								value = false;
							}
							else
							{
								// skip string
								RtfDocumentSection.SkipUnknown(reader);
							}
						}
						name = false;
						break;

					case RtfTokenKind.ControlWord:
						string key = reader.CurrentControlWord;
						switch (key)
						{
							case "sp":
								// shape property
								break;
							case "sn":
								// name of parameter
								name = true;
								break;
							case "sv":
								// value of parameter
								value = true;
								if (!string.IsNullOrEmpty(paramName) && paramName == "pib")
								{
									// load picture from binary data
									RtfPicture pict = new RtfPicture(Owner);
									pict.ReadRtf(reader);
									this[paramName] = pict;
								}
								break;
							default:
								RtfDocumentSection.SkipUnknown(reader);
								break;
						}
						break;

					case RtfTokenKind.ValuedControlWord:
						RtfDocumentSection.SkipUnknown(reader);
						break;

					case RtfTokenKind.Group:
						GroupToken group = (GroupToken)reader.CurrentElement;
						if (depth > reader.Depth &&
							group.Closed)
						{
							// end of group
							return;
						}
						break;

					case RtfTokenKind.NewLine:
						break;

					default:
						RtfDocumentSection.SkipUnknown(reader);
						break;
				}
			}
		}

		internal override void WriteRtf(RtfWriter writer)
		{
			for (int i = 0; i < Count; i++)
			{
				string name = this[i];
				object value = this[name];
				if (string.IsNullOrEmpty(name) || value == null)
					continue;
				writer.WriteGroupStart();
				writer.WriteControlWord("sp");
				writer.WriteGroupStart();
				writer.WriteControlWord("sn");
				writer.WriteText(name, true, false);
				writer.WriteGroupEnd();
				writer.WriteGroupStart();
				writer.WriteControlWord("sv");
				if (value is RtfObject)
				{
					((RtfObject)value).WriteRtf(writer);
				}
				else if (value is Byte[])
				{
					writer.WriteBinary((Byte[])value);
				}
				else
				{
					writer.WriteText(FormatValue(value), true, false);
				}
				writer.WriteGroupEnd();
				writer.WriteGroupEnd();
			}
		}

		internal override void ReadXml(XmlReader reader)
		{
		}

		internal override void WriteXml(XmlWriter writer)
		{
		}

		internal override void ReadText(TextReader reader)
		{
		}

		internal override void WriteText(TextWriter writer)
		{
		}

		internal override void Reset()
        {
			base.Reset();
			Clear();
        }

        internal static string FormatValue(object value)
		{
            if (value == null) return string.Empty;

			if (value is bool)
			{
				bool boolValue = (bool)value;
				if (boolValue == false)
					return "0";
				return "1";
			}

            if (value is Code)
            {
                return ((int)value).ToString();
            }

            if (value is RtfCanvasFlowEnum)
            {
                return ((int)value).ToString();
            }

            if (value is RtfCanvasRelationEnum)
            {
                return ((int)value).ToString();
            }

            if (value is Color)
			{
				Color colorValue = (Color)value;
				return (((colorValue.B << 16) + (colorValue.G << 8) + colorValue.R)).ToString();
			}

			if (value is float)
			{
				float floatValue = (float)value;
				return ((int)Math.Round((20 * floatValue))).ToString();
			}

			if (value is double)
			{
				double doubleValue = (double)value;
				return ((int)Math.Round((double)(20 * doubleValue))).ToString();
			}

			int[] underlinling = value as int[];

			if (underlinling != null)
			{
                StringBuilder sb = new StringBuilder();
				int count = underlinling.Length;

				sb.Append("2;")
					.Append(count);

				for (int i = 0; i < count; ++i)
				{
					sb.Append(';')
						.Append((underlinling[i]).ToString());
				}

				return sb.ToString();
			}

			int[,] hyphenation = value as int[,];

			if (hyphenation != null)
			{
                StringBuilder sb = new StringBuilder();
				int count = hyphenation.GetLength(0);

				sb.Append("8;")
					.Append(count);

				for (int i = 0; i < count; ++i)
				{
					sb.Append(';')
						.Append('(');
					sb.Append(hyphenation[i, 0].ToString())
						.Append(',')
						.Append(hyphenation[i, 1].ToString());
					sb.Append(')');
				}

				return sb.ToString();
			}

			return value.ToString();
		}

		internal static object ParseValue(string name, string str)
		{
			// check string on digit
			bool onlyNumbers = true;
			for (int i = 0; i < str.Length; i++)
			{
				if (!char.IsDigit(str, i))
				{
					onlyNumbers = false;
					break;
				}
			}

			if (!onlyNumbers)
			{
				// parse underlining
				if (str.StartsWith("2;"))
				{
					int startPos = 1;
					string[] list = str.Split(';');
					int count = list.Length - 1;
					if (!list[1].Contains(","))
					{
						count = Convert.ToInt32(list[1]);
						startPos++;
					}
					if (count < 0 || count > list.Length - startPos)
					{
						count = list.Length - startPos;
					}
					int[] value = new int[count];
					for (int i = 0; i < count; i++)
					{
						value[i] = Convert.ToInt32(list[i + startPos], 10);
					}
					return value;
				}
				else if (str.StartsWith("8;")) // parse hyphenation
				{
					int startPos = 1;
					string[] list = str.Split(';');
					int count = list.Length - 1;
					if (!list[1].Contains(","))
					{
						count = Convert.ToInt32(list[1]);
						startPos++;
					}
					if (count < 0 || count > list.Length - startPos)
					{
						count = list.Length - startPos;
					}
					int[,] value = new int[count,2];
					for (int i = 0; i < count; i++)
					{
						string[] pair = list[i + startPos].Split(',');
						value[i, 0] = Convert.ToInt32(pair[0].TrimStart('('));
						value[i, 1] = Convert.ToInt32(pair[1].TrimEnd(')'));
					}
					return value;
				}
			}

			// parse boolean value
			if (name.Length > 1 && name.StartsWith("f")
				&& !char.IsLower(name, 1))
			{
				if (str == "0" || str == "1")
					return (str == "1") ? true : false;
			}

			// parse color
			if (onlyNumbers && name.EndsWith("Color"))
			{
				int color = Convert.ToInt32(str, 10);
				byte r = (byte)((color & 0x000000FF));
				byte g = (byte)((color & 0x0000FF00) >> 8);
				byte b = (byte)((color & 0x00FF0000) >> 16);
				return Color.FromArgb(255, r, g, b);
			}
			// parse digital
			if (onlyNumbers)
				return Convert.ToInt32(str, 10);

			return str;
		}

		#endregion
	}

    /// <summary>
    /// Represents RTF inline shape.
    /// </summary>
    public class RtfPictureShape : RtfShape, IDocumentContent
        , IContent, IParagraphContent
	{
		private RtfPicture _pvPict;

        /// <summary>
        /// Initializes a new instance of the <see cref="RtfPictureShape"/> class.
        /// </summary>
        /// <param name="img">The image to initialize shape.</param>
        /// <param name="width">The width of shape (in inches).</param>
        /// <param name="height">The height of shape (in inches).</param>
        public RtfPictureShape(Image img, float width = -1, float height = -1)
            : this(null, img, width, height)
        {
        }

        internal RtfPictureShape(RtfObject owner, Image img,
            float width, float height)
            : this(owner)
        {
            if (img != null)
            {
                Picture = new RtfPicture(img);
                if (width >= 0)
                {
                    Picture.Width = width;
                }
                if (height >= 0)
                {
                    Picture.Height = height;
                }
            }
        }

        internal RtfPictureShape(RtfObject owner)
            : base(owner)
        {
			InitializeShape();
        }

		void InitializeShape()
        {
            ShapeType = Code.PictureFrame;
			Picture = null;
        }

        internal override void ReadRtf(RtfReader reader)
        {
            RtfParamCollection shapeProps = null;
			int depth = reader.Depth;
            while (reader.ReadNextElement(false, false))
            {
                RtfTokenKind dest = reader.CurrentElementType;
                switch (dest)
                {
                    case RtfTokenKind.ControlWord:
                        // tags, shape properties
                        switch (reader.CurrentControlWord)
                        {
                            case "pict":
								Picture = new RtfPicture(this);
                                break;
                            case "nonshppict":
                                _pvPict = new RtfPicture(this);
                                _pvPict.ReadRtf(reader);
                                break;
                            case "picprop":
                                shapeProps = new RtfParamCollection(this);
                                break;
                            case "sp":
                                if (shapeProps != null)
                                {
                                    shapeProps.ReadRtf(reader);
                                }
                                break;
                            default:
                                if (Picture != null && Picture.Image == null)
                                {
                                    if (shapeProps != null)
                                    {
                                        ShapeParams = shapeProps;
                                    }
                                    reader.RepeatNextElement();    // reread group
                                    Picture.ReadRtf(reader);
                                }
                                else
                                {
                                    RtfDocumentSection.SkipUnknown(reader);
                                }
                                break;
                        }
                        break;

                    case RtfTokenKind.ValuedControlWord:
                        // shape number
                        ValuedControlWordToken token = (ValuedControlWordToken)reader.CurrentElement;
                        switch (reader.CurrentControlWord)
                        {
                            case "shplid":
                                ShapeId = token.Value;
                                break;
                            default:
                                RtfDocumentSection.SkipUnknown(reader);
                                break;
                        }
                        break;

                    case RtfTokenKind.Group:
                        GroupToken group = (GroupToken)reader.CurrentElement;
                        if (depth > reader.Depth &&
                            group.Closed)
                        {
                            // end of group
                            return;
                        }
                        break;

                    case RtfTokenKind.NewLine:
                        break;

                    case RtfTokenKind.IgnorableGroup:
                        break;

                    case RtfTokenKind.Text:
                        break;

                    default:
                        RtfDocumentSection.SkipUnknown(reader);
                        break;
                }
            }
        }

        internal override void WriteRtf(RtfWriter writer)
        {
            writer.WriteIgnorableGroupStart();
            writer.WriteControlWord("shppict");
            writer.WriteGroupStart();
            writer.WriteControlWord("pict");
            writer.WriteIgnorableGroupStart();
            writer.WriteControlWord("picprop");
            writer.WriteControlWordValue("shplid", ShapeId);
            ShapeParams.WriteRtf(writer);
            writer.WriteGroupEnd();

            ImageEncoding format = Picture.ImageFormat;
            Picture.WriteBlipProperties(writer, format);
            Picture.WriteImageData(writer, format);
            
            writer.WriteGroupEnd();
            writer.WriteGroupEnd();
        }

        internal override void ReadXml(XmlReader reader)
        {
        }

        internal override void WriteXml(XmlWriter writer)
        {
        }

        /// <summary>
        /// Gets a value indicates whether content is empty.
        /// </summary>
        public override bool IsEmpty
        {
            get { return (Picture == null) || Picture.IsEmpty; }
        }

		internal override void Reset()
        {
			base.Reset();
			InitializeShape();
        }

        internal override void RegisterColors(C1WordDocument document)
        {
            Picture.RegisterColors(document);
            base.RegisterColors(document);
        }

		/// <summary>
		/// Gets or sets shape properties.
		/// </summary>
		internal override RtfParamCollection ShapeParams
		{
			get
			{
				RtfParamCollection paramsCollection = base.ShapeParams;
				paramsCollection.Remove("pib");
				paramsCollection.Remove("fFilled");
				return paramsCollection;
			}
			set
			{
				base.ShapeParams = value;
			}
		}
	}

	/// <summary>
	/// Represents a pictures.
	/// </summary>
	public class RtfPicture : RtfFilledObject, IDocumentContent
        , IContent, IParagraphContent
	{
		#region ** private vars

		const ImageEncoding UnknownEncoding = (ImageEncoding)255;

		Image _image;

        float _width, _height;

        float _cropLeft, _cropTop, _cropRight, _cropBottom;

        int _scaleX, _scaleY;

        string _title;

        bool _scaleAspectRatio;

        RtfHorizontalAlignment _alignment;

		#endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RtfPicture"/> class with the
        /// specified image.
        /// </summary>
        /// <param name="img">The image to initialize picture.</param>
        public RtfPicture(Image img)
            : this(null, img)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="RtfPicture"/> class with
		/// the specified owner and image.
        /// </summary>
        /// <param name="owner">The owner of this picture.</param>
        /// <param name="img">The image to initialize picture.</param>
		public RtfPicture(RtfObject owner, Image img)
            : this(owner)
		{
			_image = img;
        }

		internal RtfPicture(RtfObject owner)
            : base(owner)
		{
			InitializeImage();
        }

		void InitializeImage()
        {
            _alignment = RtfHorizontalAlignment.Undefined;
            _scaleX = 100;
            _scaleY = 100;
        }

        /// <summary>
        /// Gets the image of this picture.
        /// </summary>
        public Image Image { get { return _image; } }

		
		/// <summary>
		/// Gets or sets the alignment of the picture.
		/// </summary>
		public RtfHorizontalAlignment Alignment
        {
            get
            {
                return (_alignment == RtfHorizontalAlignment.Justify) ? RtfHorizontalAlignment.Left : _alignment;
            }
            set
            {
                Document.CurrentAlignment = _alignment = value;
            }
        }

		/// <summary>
		/// Gets or sets a title of the picture.
		/// </summary>
		public string Title
        {
            get { return (_title == null) ? string.Empty : _title; }
            set { _title = value; }
        }

		/// <summary>
		/// Gets or sets the width of this <see cref="RtfPicture"/> in points.
		/// </summary>
		public float Width
        {
            get
            {
				float res = (_width != 0) ? _width : NativeSize.Width;
				return res;
            }
            set
            {
                _width = value;
                if ((_height > 0) && _scaleAspectRatio)
                {
                    AdjustSizeToRatio();
                }
            }
        }

		/// <summary>
		/// Gets or sets the height of this <see cref="RtfPicture"/> in points.
		/// </summary>
		public float Height
        {
            get
            {
                float res = (_height != 0) ? _height : NativeSize.Height;
				return res;
            }
            set
            {
                _height = value;
                if ((_width > 0) && _scaleAspectRatio)
                {
                    AdjustSizeToRatio();
                }
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether the width and the height
		/// of this picture should be changed together, so as their aspect
		/// ratio remains the same when its size is changed.
		/// </summary>
		public bool ProportionalScale
        {
            get { return _scaleAspectRatio; }
            set { _scaleAspectRatio = value; }
        }

		/// <summary>
		/// Gets or sets the left cropping of the picture in points.
		/// </summary>
		public float ClipLeft
        {
            get { return _cropLeft; }
            set { _cropLeft = value; }
        }

		/// <summary>
		/// Gets or sets the top cropping of the picture in points.
		/// </summary>
		public float ClipTop
        {
            get { return _cropTop; }
            set { _cropTop = value; }
        }

		/// <summary>
		/// Gets or sets the right cropping of the picture in points.
		/// </summary>
		public float ClipRight
        {
            get { return _cropRight; }
            set { _cropRight = value; }
        }

		/// <summary>
		/// Gets or sets the bottom cropping of the picture in points.
		/// </summary>
		public float ClipBottom
        {
            get { return _cropBottom; }
            set { _cropBottom = value; }
        }

		internal float ClippedWidth
        {
            get { return ((_width == 0) ? NativeSize.Width : _width) - _cropLeft - _cropRight; }
        }

		internal float ClippedHeight
        {
            get { return ((_height == 0) ? NativeSize.Height : _height) - _cropTop - _cropBottom; }
        }

		internal int ScaleX
        {
            get { return _scaleX; }
            set { _scaleX = value; }
        }

		internal int ScaleY
        {
            get { return _scaleY; }
            set { _scaleY = value; }
        }

		/// <summary>
		/// Gets the encoding of the image in this RtfPicture.
		/// </summary>
		/// <value>
		/// Encoding of <see cref="Image"/>.
		/// </value>
		public ImageEncoding ImageFormat
        {
            get
            {
				if (_image != null)
				{
					return _image.Encoding;
				}
                return UnknownEncoding;
            }
        }

        internal SizeF NativeSize
        {
            get
            {
                if (_image != null)
                    return GetSizeInPoints(_image);
                return SizeF.Empty;
            }
        }

		#region ** private methods

		/// <summary>
		/// Load image from array of bytes.
		/// </summary>
        /// <param name="buffer">The array of bytes.</param>
		protected virtual void SetImage(byte[] buffer)
        {
            MemoryStream stream = null;
            try
            {
                stream = new MemoryStream(buffer);
                _image = Image.FromStream(stream);
            }
            catch 
            {
            }
        }

		/// <summary>
		/// Parses RTF.
		/// </summary>
		/// <param name="reader">The reader to parse RTF.</param>
		internal override void ReadRtf(RtfReader reader)
        {
			bool name = false;
            float image_width = 0f, image_height = 0f;
            int depth = reader.Depth;
			ImageEncoding format = UnknownEncoding;
            StringBuilder sb = new StringBuilder();
            while (reader.ReadNextElement(false, false))
            {
                switch (reader.CurrentElementType)
                {
                    case RtfTokenKind.Text:
                        // text string
                        // The blip word may be blank: the data is kept and its format found from its bytes.
                        if (!name && reader.CurrentText != "")
                        {
                            sb.Append(reader.CurrentText);
                        }
                        name = false;
                        break;

                    case RtfTokenKind.ControlWord:
                        // tags
                        switch (reader.CurrentControlWord)
                        {
                            case "pict":
                                break;
                            case "emfblip":
                                break;
                            case "brdrt":
                            case "brdrl":
                            case "brdrb":
                            case "brdrr":
                                ReadBorderSide(reader, reader.CurrentControlWord);
                                break;
                            case "bmpblip":
                                format = ImageEncoding.Bmp;
                                break;
                            case "jpegblip":
                                format = ImageEncoding.Jpeg;
                                break;
                            case "pngblip":
                                format = ImageEncoding.Png;
                                break;
                            case "blipuid":
                                name = true;
                                break;
                            default:
                                RtfDocumentSection.SkipUnknown(reader);
                                break;
                        }
                        break;

                    case RtfTokenKind.ValuedControlWord:
                        // plane properties
                        ValuedControlWordToken token = (ValuedControlWordToken)reader.CurrentElement;
                        switch (reader.CurrentControlWord)
                        {
                            case "wmetafile":
                                if (token.Value != 8)
                                {
                                    throw new NotSupportedException("Not support not 8 bit metafiles.");
                                }
								format = UnknownEncoding;
								break;
                            case "picw":
                                break;
                            case "pich":
                                break;
                            case "picwgoal":
                                image_width = token.Value / 20.0f;
                                break;
                            case "pichgoal":
                                image_height = token.Value / 20.0f;
                                break;
                            case "picscalex":
                                _scaleX = token.Value;
                                break;
                            case "picscaley":
                                _scaleY = token.Value;
                                break;

                            case "piccropl":
                                _cropLeft = token.Value / 20.0f;
                                break;
                            case "piccropr":
                                _cropRight = token.Value / 20.0f;
                                break;
                            case "piccropt":
                                _cropTop = token.Value / 20.0f;
                                break;
                            case "piccropb":
                                _cropBottom = token.Value / 20.0f;
                                break;

                            case "bin":
                                // read picture data (the tokenizer took the delimiter space)
                                SetImage(reader.ReadBytes(token.Value));

								_height = image_height;
								_width = image_width;
								return;

							default:
                                RtfDocumentSection.SkipUnknown(reader);
                                break;
                        }
                        break;

                    case RtfTokenKind.Group:
                        GroupToken group = (GroupToken)reader.CurrentElement;
                        if (depth > reader.Depth &&
                            group.Closed)
                        {
                            // end of group
                            {
                                // соседние символы переводим в число
                                Byte[] array = new Byte[sb.Length / 2];
                                for (int i = 0; i < array.Length; i++)
                                {
                                    array[i] = Convert.ToByte(sb.ToString(i * 2, 2), 16);
                                }
                                SetImage(array);
                            }

                            _height = image_height;
                            _width = image_width;

                            return;
                        }
                        break;

                    case RtfTokenKind.NewLine:
                        break;

                    case RtfTokenKind.IgnorableGroup:
                        break;

                    default:
                        RtfDocumentSection.SkipUnknown(reader);
                        break;
                }
            }
        }

        internal override void WriteRtf(RtfWriter writer)
        {
            switch (Alignment)
            {
                case RtfHorizontalAlignment.Center:
                    writer.WriteControlWord("qc");
                    break;
                case RtfHorizontalAlignment.Right:
                    writer.WriteControlWord("qr");
                    break;
                case RtfHorizontalAlignment.Left:
                    break;
                case RtfHorizontalAlignment.Justify:
                    writer.WriteControlWord("qj");
                    break;
            }
            writer.WriteGroupStart();
            writer.WriteControlWord("pict");

            base.WriteRtf(writer);

            ImageEncoding format = ImageFormat;
            WriteBlipProperties(writer, format);
            WriteImageData(writer, format);
            
            writer.WriteGroupEnd();
        }

        internal void WriteBlipProperties(RtfWriter writer, ImageEncoding format)
        {
            SizeF desiredSize = GetSizeInPoints(_image);
            float height = Height;
            float width = Width;

            if (format == ImageEncoding.Jpeg)
            {
                writer.WriteControlWord("jpegblip");
            }
            else if (format == ImageEncoding.Bmp)
            {
                writer.WriteControlWord("");
            }
            else
            {
                writer.WriteControlWord(""); // png
            }
            if ((width == 0) || (height == 0))
            {
                return;
            }
            if (format != UnknownEncoding)
            {
                writer.WriteControlWordValue("picw", desiredSize.Width);
                writer.WriteControlWordValue("pich", desiredSize.Height);
            }
            writer.WriteControlWordValue("picwgoal", width);
            writer.WriteControlWordValue("pichgoal", height);
            if (format != UnknownEncoding)
            {
                if (_scaleX != 100)
                {
                    writer.WriteControlWordValue("picscalex", _scaleX);
                }
                if (_scaleY != 100)
                {
                    writer.WriteControlWordValue("picscaley", _scaleY);
                }
            }
            writer.WriteControlWordValue("piccropl", _cropLeft);
            writer.WriteControlWordValue("piccropr", _cropRight);
            writer.WriteControlWordValue("piccropt", _cropTop);
            writer.WriteControlWordValue("piccropb", _cropBottom);
        }

        internal void WriteImageData(RtfWriter writer, ImageEncoding format)
        {
            if (_image.Width == 0 || _image.Height == 0)
                return;

            byte[] array;
            using (MemoryStream memory = new MemoryStream())
            {
                SaveImage(memory, _image, format);
                array = memory.ToArray();
            }
            int startPos = 0;


            StringBuilder builder = new StringBuilder();

            for (int i = startPos; i < array.Length; i++)
            {
                builder.Append(array[i].ToString("X2"));
            }

            writer.WriteText(builder.ToString(), true, false);
        }

        internal override void ReadXml(XmlReader reader)
        {
        }

        internal override void WriteXml(XmlWriter writer)
        {
        }

        internal override void ReadText(TextReader reader)
        {
        }

        internal override void WriteText(TextWriter writer)
        {
        }

        /// <summary>
        /// Gets a value indicates whether content is empty.
        /// </summary>
        public override bool IsEmpty
        {
            get { return (_image == null); }
        }

		internal override void Reset()
        {
            base.Reset();

            InitializeImage();
            _image = null;
        }

        internal override void RegisterColors(C1WordDocument parent)
        {
            if (_width == 0 || _height == 0)
            {
                if (_width == 0)
                {
                    _width = Math.Min(Width, parent.ClientRectangle.Width);
                }
                if (_height == 0)
                {
                    _height = Math.Min(Height, parent.ClientRectangle.Height);
                }
                AdjustSizeToRatio();
            }

            base.RegisterColors(parent);
        }

        private void AdjustSizeToRatio()
        {
            if (_image != null)
            {
                SizeF imageSize = GetSizeInPoints(_image);
                float aspectWidth = imageSize.Width;
                float aspectHeight = imageSize.Height;

                if (aspectWidth > _width && ((aspectWidth / _width) > (aspectHeight / _height)))
                {
                    _height = (float)((_width / aspectWidth) * aspectHeight);
                    return;
                }
                if (aspectHeight > _height)
                {
                    _width = (float)((_height / aspectHeight) * aspectWidth);
                }
            }
        }

        static internal SizeF GetSizeInPoints(Image image)
        {
			float imageResX = image.HorizontalResolution;
			float imageResY = image.VerticalResolution;
			if (imageResX == 0) imageResX = 96f;
			if (imageResY == 0) imageResY = 96f;
			float width = (float)Math.Round(image.Width * 72 / imageResX, 4);
			float height = (float)Math.Round(image.Height * 72 / imageResY, 4);
			return new SizeF(width, height);

        }

        static internal ImageEncoding GetEncoding(Image image)
        {
            return NormalizeEncoding(image.Encoding);
        }

        static internal ImageEncoding NormalizeEncoding(ImageEncoding encoding)
        {
            if (encoding == ImageEncoding.Bmp || 
				encoding == ImageEncoding.Png ||
                encoding == ImageEncoding.Jpeg ||
                encoding == ImageEncoding.Gif ||
                encoding == ImageEncoding.Tiff)
            {
                return encoding;
            }
            return encoding;
        }

        static internal void SaveImage(Stream stream, Image img, ImageEncoding format)
        {
            GcBitmap bmp = img.ToGcBitmap();
            if (format == ImageEncoding.Bmp)
            {
                bmp.SaveAsBmp(stream);
            }
            else if (format == ImageEncoding.Gif)
            {
                bmp.SaveAsGif(stream);
            }
            else if (format == ImageEncoding.Jpeg)
            {
                bmp.SaveAsJpeg(stream, null, 95);
            }
            else if (format == ImageEncoding.Tiff)
            {
                bmp.SaveAsTiff(stream);
            }
            else if (format == ImageEncoding.Ico)
            {
                bmp.SaveAsIco(stream);
            }
            else
            {
                bmp.SaveAsPng(stream);
            }
            stream.Flush();
        }

        #endregion
    }

    /// <summary>
    /// Represents a colletion of RTF rows.
    /// </summary>
    public class RtfRowCollection : RtfCollection
    {
        internal RtfRowCollection(RtfTable owner)
            : base(owner)
        {
        }
        
        #region ** Internal

        internal override void ReadRtf(RtfReader reader)
        {
            while (reader.CurrentControlWord == "trowd")
            {
                RtfRow row = new RtfRow(this);
                row.ReadRtf(reader);
                if (row.NestingLevel > 0)
                {
                    Add(row);
                }

                // may be more rows
                do
                {
                    if (!reader.ReadNextElement(false, false))
                        return;
                }
                while (reader.IsBlankText || reader.IsClosingGroup || (reader.CurrentControlWord == "row"));
            }
            reader.RepeatNextElement();
        }

		internal override void WriteRtf(RtfWriter writer)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].WriteRtf(writer);
            }
        }

		internal override void ReadXml(XmlReader reader)
        {
        }

		internal override void WriteXml(XmlWriter writer)
        {
        }

		internal override void ReadText(TextReader reader)
        {
        }

		internal override void WriteText(TextWriter writer)
        {
			foreach (RtfRow row in this)
            {
				row.WriteText(writer);
			}
		}

		#endregion

		/// <summary>
		/// Gets or sets the row at the specified index.
		/// </summary>
        public new RtfRow this[int index]
        {
            get { return (RtfRow)base[index]; }
            set { base[index] = value; }
        }

		/// <summary>
		/// Removes all values from this collection and apply values from passed collection.
		/// </summary>
		/// <param name="owner">Initialize the collection with the values from this model.</param>
		/// <returns>A clone of this collection.</returns>
        public override RtfCollection Clone(RtfObject owner)
        {
            if (!(owner is RtfTable))
            {
                throw new FormatException("The owner is RTF table only.");
            }
            RtfRowCollection list = ((RtfTable)owner).Rows;
            list.Clear();
            for (int i = 0; i < Count; i++)
            {
                RtfRow content = (RtfRow)(this[i].Clone());
                list.Add(content);
            }
            return list;
        }
        internal override bool ValidateItem(RtfObject obj)
        {
            if (!(obj is RtfRow))
                throw new ArgumentException("Need real RTF row object.");
            return base.ValidateItem(obj);
        }
	}
	#endregion
}
