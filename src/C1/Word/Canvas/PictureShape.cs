using System;
using System.Drawing;
using C1.Util;
using GrapeCity.Documents.Drawing;
#if SILVERLIGHT
using Colors = System.Windows.Media.Colors;
#endif

namespace C1.Word.Canvas
{
	/// <summary>
	/// Represents the picture shape.
	/// </summary>
	public class PictureShape : FilledShape
	{
		private Image _img;
		private PictureViewType _viewType;
		private float _brightness;
		private float _contrast;
		private float _leftClip;
		private float _topClip;
		private float _rightClip;
		private float _bottomClip;
		private string _sFileName;

		/// <summary>
		/// Initializes a new instance of the <see cref="PictureShape"/> class. 
		/// </summary>
		public PictureShape()
			: this(null, null, 0, 0, -1, -1)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PictureShape"/> class. 
		/// </summary>
		/// <param name="img">Image of the picture shape.</param>
		public PictureShape(Image img)
			: this(null, img, 0, 0, -1, -1)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PictureShape"/> class. 
		/// </summary>
		/// <param name="img">Image of the picture shape.</param>
		/// <param name="x">X coordinate of the upper left corner of the shape.</param>
		/// <param name="y">Y coordinate of the upper left corner of the shape.</param>
		public PictureShape(Image img, int x, int y)
			: this(null, img, x, y, -1, -1)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PictureShape"/> class. 
		/// </summary>
		/// <param name="img">Image of the picture shape.</param>
		/// <param name="x">X coordinate of the upper left corner of the shape.</param>
		/// <param name="y">Y coordinate of the upper left corner of the shape.</param>
		/// <param name="width">Width of the shape.</param>
		/// <param name="height">Height of the shape.</param>
		public PictureShape(Image img, int x, int y, int width, int height)
			: this(null, img, x, y, width, height)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PictureShape"/> class. 
		/// </summary>
		/// <param name="img">Image of the picture shape.</param>
		/// <param name="rc">Shape rectangle.</param>
		public PictureShape(Image img, Rectangle rc)
			: this(null, img, rc.X, rc.Y, rc.Width, rc.Height)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PictureShape"/> class. 
		/// </summary>
		/// <param name="img">Image of the picture shape.</param>
		/// <param name="cellSize">Size of the table cell.</param>
		/// <param name="align">Alignment of the image within the cell.</param>
		/// <param name="scale">Image scaling.</param>
		public PictureShape(GrapeCity.Documents.Drawing.Image img, System.Drawing.Size cellSize, C1.Util.ContentAlignment align, ImageScaling scale)
			: this(null, img, 0, 0, -1, -1)
		{
			var committedSize = GetImageSize(img);
			cellSize.Width = (int)(cellSize.Width * 0.85f + 0.5f);

			System.Drawing.RectangleF imageRect;
			switch (scale)
			{
				case ImageScaling.Stretch:
					committedSize = cellSize;
					break;
				case ImageScaling.Scale:
					float ratio = Math.Min((float)cellSize.Width / committedSize.Width, (float)cellSize.Height / committedSize.Height);
					committedSize.Width = (int)(committedSize.Width * ratio);
					committedSize.Height = (int)(committedSize.Height * ratio);
					break;
				case ImageScaling.Clip:
					break;
			}
			imageRect = new System.Drawing.RectangleF(System.Drawing.Point.Empty, committedSize);

			switch (align)
			{
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					imageRect.Y += cellSize.Height - committedSize.Height;
					break;
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					imageRect.Y += (cellSize.Height - committedSize.Height) / 2;
					break;
			}
			switch (align)
			{
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					imageRect.X += cellSize.Width - committedSize.Width;
					break;
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					imageRect.X += (cellSize.Width - committedSize.Width) / 2;
					break;
			}

			if (scale == ImageScaling.Clip)
			{
				if (imageRect.Y < 0)
				{
					this.TopClip = (float)(-imageRect.Y);
					imageRect.Height += imageRect.Y;
					imageRect.Y = 0;
				}
				if (imageRect.X < 0)
				{
					this.LeftClip = (float)(-imageRect.X);
					imageRect.Width += imageRect.X;
					imageRect.X = 0;
				}
				if (imageRect.Right > cellSize.Width)
				{
					this.RightClip = (float)(imageRect.Right - cellSize.Width);
					imageRect.Width = cellSize.Width - imageRect.X;
				}
				if (imageRect.Bottom > cellSize.Height)
				{
					this.BottomClip = (float)(imageRect.Bottom - cellSize.Height);
					imageRect.Height = cellSize.Height - imageRect.Y;
				}
			}

			this.Rectangle = new System.Drawing.Rectangle((int)Math.Round(imageRect.Left), (int)Math.Round(imageRect.Top),
			                                               (int)Math.Round(imageRect.Width), (int)Math.Round(imageRect.Height));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PictureShape"/> class. 
		/// </summary>
		/// <param name="container">Container of the shape. The container can be the page or the <see cref="Fly"/>.</param>
		/// <param name="img">Image of the picture shape.</param>
		/// <param name="x">X coordinate of the upper left corner of the shape.</param>
		/// <param name="y">Y coordinate of the upper left corner of the shape.</param>
		/// <param name="width">Width of the shape.</param>
		/// <param name="height">Height of the shape.</param>
		public PictureShape(IShapeContainer container, Image img, int x, int y, int width, int height)
			: this(container, img)
		{
			if (img != null)
			{
				if (width < 0 || height < 0)
				{
					Size size = GetImageSize(img);
					if (width < 0)
					{
						width = size.Width;
					}
					if (height < 0)
					{
						height = size.Height;
					}
				}
			}

			if (width < 0)
			{
				width = 0;
			}

			if (height < 0)
			{
				height = 0;
			}

			this.Rectangle = new Rectangle(x, y, width, height);
		}

		internal PictureShape(IShapeContainer container, Image img)
			: base(container)
		{
			_brightness = 0.5f;
			_contrast = 0.5f;
			_img = img;
		}

		/// <summary>
		/// Gets value indicates whether the image of the shape is empty.
		/// </summary>
		public bool IsEmpty
		{
			get { return _img == null; }
		}

		/// <summary>
		/// Gets or sets image of the shape.
		/// </summary>
		public Image Image
		{
			get { return _img; }
			internal set { _img = value; }
		}

		/// <summary>
		/// Gets or sets the type of the picture.
		/// </summary>
		public PictureViewType ViewType
		{
			get { return _viewType; }
			set { _viewType = value; }
		}

		/// <summary>
		/// Gets or sets the brightness of the picture. 
		/// </summary>
		/// <remarks>
		/// The value of brightness is ranging from 0 to 1.(The default 0.5) 
		/// <list type="number">
		/// <item><term>0.0  — Brightness is black.</term></item>
		/// <item><term>0.5  — Brightness is grey.</term></item>
		/// <item><term>1.0  — Brightness is white.</term></item>
		/// </list>
		/// </remarks>
		public float Brightness
		{
			get { return _brightness; }
			set { _brightness = Math.Max(0.0f, Math.Min(1.0f, value)); }
		}

		/// <summary>
		/// Gets or sets the contrast of the picture. 
		/// </summary>
		/// <remarks>
		/// The value of contrast is ranging from 0 to 1.(The default 0.5) 
		/// <list type="number">
		/// <item><term>0.0  — Contrast is black.</term></item>
		/// <item><term>0.5  — Contrast is grey.</term></item>
		/// <item><term>1.0  — Contrast is white.</term></item>
		/// </list>
		/// </remarks>
		public float Contrast
		{
			get { return _contrast; }
			set { _contrast = Math.Max(0.0f, Math.Min(1.0f, value)); }
		}

		/// <summary>
		/// Gets or sets left clip.
		/// </summary>
		/// <remarks>
		/// The value of <see cref="LeftClip"/> should be the percentage of image.Width.
		/// </remarks>
		public float LeftClip
		{
			get { return _leftClip; }
			set { _leftClip = value; }
		}

		/// <summary>
		/// Gets or sets right clip.
		/// </summary>
		/// <remarks>
		/// The value of <see cref="RightClip"/> should be the percentage of image.Width.
		/// </remarks>
		public float RightClip
		{
			get { return _rightClip; }
			set { _rightClip = value; }
		}

		/// <summary>
		/// Gets or sets top clip.
		/// </summary>
		/// <remarks>
		/// The value of <see cref="TopClip"/> should be the percentage of image.Height.
		/// </remarks>
		public float TopClip
		{
			get { return _topClip; }
			set { _topClip = value; }
		}

		/// <summary>
		/// Gets or sets bottom clip.
		/// </summary>
		/// <remarks>
		/// The value of <see cref="BottomClip"/> should be the percentage of image.Height.
		/// </remarks>
		public float BottomClip
		{
			get { return _bottomClip; }
			set { _bottomClip = value; }
		}

		/// <summary>
		/// Gets or set the image file name.
		/// </summary>
		public string FileName
		{
			get { return _sFileName ?? string.Empty; }
			set { _sFileName = value; }
		}

		#region ** overrides

		internal override AutoShapeType Geometry
		{
			get { return AutoShapeType.PictureFrame; }
		}

		internal override ShapeTextLayout TextMode
		{
			get { return ShapeTextLayout.Limited; }
		}

		#endregion ** overrides

		internal static Size GetImageSize(Image img)
		{
			float dpiX = img.HorizontalResolution;
			float dpiY = img.VerticalResolution;
			if (dpiX == 0f)
			{
				dpiX = 96f;
			}
			if (dpiY == 0f)
			{
				dpiY = 96f;
			}
			int width = (int)Math.Round(img.Width * 1440 / dpiX);
			int height = (int)Math.Round(img.Height * 1440 / dpiY);
			return new Size(width, height);
		}
	}
}
