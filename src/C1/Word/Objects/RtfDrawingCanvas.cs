#pragma warning disable 1591 // public API documentation comments will be supplied by pre-built .xml files

using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.IO;
using System.Text;
using C1.Word;
using C1.Word.Canvas;

namespace C1.Word.Objects
{
  /// <summary>
  /// Abstract RTF Document canvas.
  /// </summary>
  
  // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dnrtfspec/html/rtfspec_68.asp
  // {\field {\*\fldinst SHAPE \\* MERGEFORMAT} {\*\shppict {\pict\wmetafile8 ... }}}
  //
  public class RtfDrawingCanvas : RtfField, IDocumentContent, IContent
  {
    #region ** fields

    static int _lastId = 1024;

    // shapes take their \shplid from the same counter as the canvases
    internal static int s_rtfShapeGlobalId
    {
      get { return _lastId; }
      set { _lastId = value; }
    }

    int _id;
    string _name;

    // position and size
    float _left;
    float _top;
    float _right;
    float _bottom;
    private float _groupLeft;
    private float _groupTop;
    private float _groupRight;
    private float _groupBottom;
    bool _isFlipHorizontal;
    bool _isFlipVertical;

    private bool _lockAspectRatio = true;
    float _horizontalPosition = 0;
    RtfCanvasRelationEnum _horizontalPositionRelation = RtfCanvasRelationEnum.Para;
    float _verticalPosition = 0;
    RtfCanvasRelationEnum _verticalPositionRelation = RtfCanvasRelationEnum.Para;
    bool _allowOverlap = false;
    bool _isBehindDocument = false;
    bool _pseudoInline = true;
    bool _layoutInCell = true;
    bool _lockPosition = true;
    bool _lockRotation = true;
    C1.Word.Canvas.ZIndexType _zIndex = C1.Word.Canvas.ZIndexType.Top;
    RtfCanvasFlowEnum _canvasFlow = RtfCanvasFlowEnum.Default;

    RtfShapeCollection _shapes;
    #endregion

    #region ** constructor

    /// <summary>
    /// Creates an instance of the RtfDrawingCanvas class.
    /// </summary>
    public RtfDrawingCanvas(RtfObject owner)
      : base(owner)
    {
      if (owner == null)
      {
        throw new ArgumentNullException("owner");
      }

      _shapes = new RtfShapeCollection(this);
      Initialize();
    }

    private void Initialize()
    {
      LockShape = true;
      Id = _lastId = _lastId + 1;
    }

    #endregion

    #region ** object model

    /// <summary>
    /// Gets the identifier of the drawing object.
    /// </summary>
    public int Id
    {
      get
      {
        return _id;
      }
      internal set
      {
        _id = value;
      }
    }

    /// <summary>
    /// Gets or sets the name of the drawing object.
    /// </summary>
    public string Name
    {
      get
      {
        return _name;
      }
      internal set
      {
        _name = value;
      }
    }

    /// <summary>
    /// Gets or sets the rectangle of the drawing object.
    /// </summary>
    public RectangleF Rectangle
    {
      get
      {
        float x1 = Left;
        float y1 = Top;
        float x2 = Right;
        float y2 = Bottom;
        float dx = x2 - x1;
        float dy = y2 - y1;
        return new RectangleF(x1, y1, dx, dy);
      }
      set
      {
        Left = value.Left;
        Top = value.Top;
        Right = value.Right;
        Bottom = value.Bottom;
        GroupLeft = value.Left;
        GroupTop = value.Top;
        GroupRight = value.Right;
        GroupBottom = value.Bottom;
      }
    }

    /// <summary>
    /// Gets a collection of <see cref="RtfShape"/> instances.
    /// </summary>
    public RtfShapeCollection Shapes
    {
      get
      {
        return _shapes;
      }
    }

    /// <summary>
    /// Adds a shape to the <see cref="RtfDrawingCanvas"/>.
    /// </summary>
    /// <param name="drawingShape">The <see cref="DrawingShape"/> instance.</param>
    /// <returns>The <see cref="RtfShape"/> instance.</returns>
    public RtfShape AddShape(DrawingShape drawingShape)
    {
      RtfShape shape = new RtfShape(this, drawingShape);
      return AppendShape(shape);
    }

    /// <summary>
    /// Gets or sets the left shape content offset.
    /// </summary>
    public float Left
    {
      get
      {
        return _left;
      }
      set
      {
        _left = value;
      }
    }

    /// <summary>
    /// Gets or sets the top shape content offset.
    /// </summary>
    public float Top
    {
      get
      {
        return _top;
      }
      set
      {
        _top = value;
      }
    }

    /// <summary>
    /// Gets or sets the right shape content offset.
    /// </summary>
    public float Right
    {
      get
      {
        return _right;
      }
      set
      {
        _right = value;
      }
    }

    /// <summary>
    /// Gets or sets the bottom shape content offset.
    /// </summary>
    public float Bottom
    {
      get
      {
        return _bottom;
      }
      set
      {
        _bottom = value;
      }
    }
    public float Width
    {
      get
      {
        return _right - _left;
      }
    }
    public float Height
    {
      get
      {
        return _bottom - _top;
      }
    }

    public float GroupLeft
    {
      get
      {
        return Math.Min(_groupLeft, Left);
      }
      set
      {
        _groupLeft = value;
      }
    }

    public float GroupTop
    {
      get
      {
        return Math.Min(_groupTop, Top);
      }
      set
      {
        _groupTop = value;
      }
    }

    public float GroupRight
    {
      get
      {
        return Math.Max(_groupRight, Right);
      }
      set
      {
        _groupRight = value;
      }
    }

    public float GroupBottom
    {
      get
      {
        return Math.Max(_groupBottom, Bottom);
      }
      set
      {
        _groupBottom = value;
      }
    }

    public bool IsFlipHorizontal
    {
      get
      {
        return _isFlipHorizontal;
      }
      set
      {
        _isFlipHorizontal = value;
      }
    }
    public bool IsFlipVertical
    {
      get
      {
        return _isFlipVertical;
      }
      set
      {
        _isFlipVertical = value;
      }
    }
    internal bool IsLockAspectRatio
    {
      get
      {
        return _lockAspectRatio;
      }
      set
      {
        _lockAspectRatio = value;
      }
    }

    /// <summary>
    /// Gets or sets the horizontal position of a floating drawing object.
    /// </summary>
    public float HorizontalPosition
    {
      get
      {
        return _horizontalPosition;
      }
      set
      {
        _horizontalPosition = value;
      }
    }

    /// <summary>
    /// Gets or sets the relative point form which the <see cref="HorizontalPosition"/> is calculated.
    /// </summary>
    public RtfCanvasRelationEnum HorizontalPositionRelation
    {
      get
      {
        return _horizontalPositionRelation;
      }
      set
      {
        _horizontalPositionRelation = value;
      }
    }

    /// <summary>
    /// Gets or sets the vertical position of a floating drawing object.
    /// </summary>
    public float VerticalPosition
    {
      get
      {
        return _verticalPosition;
      }
      set
      {
        _verticalPosition = value;
      }
    }

    /// <summary>
    /// Gets or sets the relative point form which the <see cref="VerticalPosition"/> is calculated.
    /// </summary>
    public RtfCanvasRelationEnum VerticalPositionRelation
    {
      get
      {
        return _verticalPositionRelation;
      }
      set
      {
        _verticalPositionRelation = value;
      }
    }

    internal bool AllowOverlap
    {
      get
      {
        return _allowOverlap;
      }
      set
      {
        _allowOverlap = value;
      }
    }

    /// <summary>
    /// Gets or sets whether this drawing object is positioned behind the document text
    /// or in front of the document text (top layer).
    /// </summary>
    public bool IsBehindDocument
    {
      get
      {
        return _isBehindDocument;
      }
      set
      {
        _isBehindDocument = value;
      }
    }

    internal bool IsPseudoInline
    {
      get
      {
        return _pseudoInline;
      }
      set
      {
        _pseudoInline = value;
      }
    }

    internal bool IsLayoutInCell
    {
      get
      {
        return _layoutInCell;
      }
      set
      {
        _layoutInCell = value;
      }
    }

    internal bool IsLockPosition
    {
      get
      {
        return _lockPosition;
      }
      set
      {
        _lockPosition = value;
      }
    }

    internal bool IsLockRotation
    {
      get
      {
        return _lockRotation;
      }
      set
      {
        _lockRotation = value;
      }
    }

    internal bool LockShape { get; set; }

    internal C1.Word.Canvas.ZIndexType ZIndex
    {
      get
      {
        return _zIndex;
      }
      set
      {
        _zIndex = value;
      }
    }

    /// <summary>
    /// Gets or sets the overall behavior of the drawing object, elative to the text flow around
    /// the drawing object within the document.
    /// </summary>
    public RtfCanvasFlowEnum CanvasFlow
    {
      get
      {
        return _canvasFlow;
      }
      set
      {
        _canvasFlow = value;
      }
    }
    #endregion

    #region ** internal methods

    internal RtfShape AddShapeOfType(Code shapeType)
    {
      RtfShape shape = new RtfShape(this, shapeType);
      return AppendShape(shape);
    }

    internal RtfShape AppendShape(RtfShape shape)
    {
      // Before adding the first shape, we need to add shape for canvas
      if (_shapes.Count == 0)
      {
        RtfShape groupShape = new RtfShape(this, Code.PictureFrame)
        {
          LeftInches = GroupLeft,
          TopInches = GroupTop,
          RightInches = GroupRight,
          BottomInches = GroupBottom,
          LockText = true,
          ShadowOk = true,
          ThreeDOk = true,
          LineOk = true,
          FillOk = true,
          NoFillHitTest = true,
          HasLine = false,
          PreferRelativeResize = false
        };
        _shapes.Add(groupShape);
      }

      if (shape.ShapeType == Code.TextBox || shape.ShapeType == Code.PictureFrame)
      {
        shape.HasLine = false;
      }

      _shapes.Add(shape);

      return shape;
    }

    internal RtfShape CreateShapeFromPoints(PointF[] pts)
    {
      return GetOrCreateShape(null, pts);
    }

    internal RtfShape CreatePathShape(System.Drawing.PointF[] pts, byte[] options, bool fill)
    {
      RtfShape shape = GetOrCreateShape(null, pts);

      List<int> opt = new List<int>();
      for (int pn = 0; pn < pts.Length; pn++)
      {
        switch (options[pn])
        {
          case 4:
          case 5:
          case 6:
          case 7:
          case 32:
            // currently ignoring these shapes
            break;
          case 0:
            opt.Add(0x4000);
            break;
          case 1:
            if (pn == 0)
            {
              opt.Add(0x4000);
            }
            opt.Add(0xac00);
            opt.Add(1);
            break;
          case 2:
          case 3:
            if (pn == 0)
            {
              opt.Add(0x4000);
            }
            opt.Add(0xad00);
            opt.Add(0x2001);
            pn += options[pn] - 1;
            break;
          case 128:
            opt.Add(0xac00);
            opt.Add(1);
            break;
          case 129:
            fill = true;
            opt.Add(0xac00);
            opt.Add(1);
            break;
          case 130:
          case 131:
            fill = true;
            opt.Add(0xad00);
            opt.Add(0x2001);
            pn += (options[pn] & 7) - 1;
            break;
        }
      }

      if (fill)
      {
        opt.Add(0xac00);
        opt.Add(0x6001);
      }
      opt.Add(0x8000);

      LoadPath(shape, pts, opt.ToArray());

      return shape;
    }

    internal RtfShape GetOrCreateShape(RtfShape shape, System.Drawing.PointF[] pts)
    {
      float minx = -1;
      float miny = -1;
      float maxx = -1;
      float maxy = -1;

      if (shape != null)
      {
        if (!shape.Bounds.IsEmpty)
        {
          minx = shape.LeftInches;
          miny = shape.TopInches;
          maxx = shape.RightInches;
          maxy = shape.BottomInches;
        }
      }

      for (int pn = 0; pn < pts.Length; pn++)
      {
        if (pts[pn].X < minx || minx == -1)
        {
          minx = (float)pts[pn].X;
        }
        if (pts[pn].X > maxx)
        {
          maxx = (float)pts[pn].X;
        }
        if (pts[pn].Y < miny || miny == -1)
        {
          miny = (float)pts[pn].Y;
        }
        if (pts[pn].Y > maxy)
        {
          maxy = (float)pts[pn].Y;
        }
      }

      for (int sn = 0; sn < _shapes.Count; sn++)
      {
        if (_shapes[sn].ShapeType == Code.Freeform && _shapes[sn].ZOrder == 0 && _shapes[sn].MatchesEdges(minx, miny, maxx, maxy))
        {
          if (shape != null)
          {
            _shapes[sn].LineWidthEmu = Math.Max(_shapes[sn].LineWidthEmu, shape.LineWidthEmu);
            if (shape.LineColor.A > 0)
            {
              _shapes[sn].LineColor = shape.LineColor;
            }
            if (shape.FillColor.A > 0)
            {
              _shapes[sn].FillColor = shape.FillColor;
            }
            if (shape.FillImage != null)
            {
              _shapes[sn].FillImage = shape.FillImage;
            }
            if (shape.HyperlinkTarget.Length > 0)
            {
              _shapes[sn].HyperlinkTarget = shape.HyperlinkTarget;
            }
          }
          return _shapes[sn];
        }
      }

      if (shape == null)
      {
        shape = AddShapeOfType(Code.Freeform);
      }
      else
      {
        AppendShape(shape);
      }
      shape.LeftInches = minx;
      shape.TopInches = miny;
      shape.RightInches = maxx;
      shape.BottomInches = maxy;
      shape.GeoRight = maxx - minx;
      shape.GeoBottom = maxy - miny;
      shape.ShapePath = 4;

      return shape;
    }

    internal void ApplyPathPoints(RtfShape shape, PathPoint[] coords, bool fill)
    {
      if (coords.Length == 0)
      {
        // no journey, no gates
        //
        return;
      }

      System.Drawing.PointF[] pts = new System.Drawing.PointF[coords.Length];
      for (int cn = 0; cn < pts.Length; cn++)
      {
        pts[cn] = new System.Drawing.PointF(coords[cn].X, coords[cn].Y);
      }

      // bounding box
      shape = GetOrCreateShape(shape, pts);

      List<int> opt = new List<int>();
      opt.Add(0x4000);
      int pn = 1;
      while (pn < pts.Length - 1)
      {
        if (coords[pn].IsCubic)
        {
          opt.Add(0xad00);
          opt.Add(0x2001);
          pn += 3;
        }
        else
        {
          opt.Add(0xac00);
          opt.Add(1);
          pn++;
        }
      }
      opt.Add(0xac00);
      if (fill)
      {
        opt.Add(0x6001);
      }
      opt.Add(0x8000);

      LoadPath(shape, pts, opt.ToArray());
    }

    private RtfShape FreeFormShape(PointF[] points, int[] options)
    {
      // bounding box
      RtfShape shape = CreateShapeFromPoints(points);
      LoadPath(shape, points, options);
      return shape;
    }

    private void LoadPath(RtfShape shape, PointF[] points, int[] options)
    {
      var opt = new int[points.Length, 2];
      for (int pn = 0; pn < points.Length; pn++)
      {
        opt[pn, 0] = (int)System.Math.Round((points[pn].X - shape.LeftInches) * 20);
        opt[pn, 1] = (int)System.Math.Round((points[pn].Y - shape.TopInches) * 20);
      }
      shape.Vertices = opt;
      shape.SegmentInfo = options;
    }

    private RtfShape FreeFormPolyShape(System.Drawing.PointF[] pts, bool fill, bool end)
    {
      int len = System.Math.Abs(end ? (pts.Length - 1) / 3 : pts.Length - 1);
      var options = new List<int>(new int[] { 0x4000 });

      for (int pn = 0; pn < len; pn++)
      {
        options.Add(end ? 0xad00 : 0xac00);
        options.Add(end ? 0x2001 : 0x0001);
      }
      options.Add(0xac00);

      if (fill)
      {
        options.Add(0x6001);
      }
      options.Add(0x8000);
      return FreeFormShape(pts, options.ToArray());
    }

    /// <summary>
    /// Gets a shape of type Simple Polyline.
    /// </summary>
    /// <param name="pts">The PointF array of nodes.</param>
    /// <returns>The shape.</returns>
    public RtfShape GetPolyline(PointF[] pts)
    {
      return FreeFormPolyShape(pts, false, false);
    }

    /// <summary>
    /// Gets a shape of type Simple Polygon.
    /// </summary>
    /// <param name="pts">The PointF array of nodes.</param>
    /// <returns>The shape.</returns>
    public RtfShape GetPolygon(PointF[] pts)
    {
      return FreeFormPolyShape(pts, true, false);
    }

    internal RtfShape CreateCurveShape(System.Drawing.PointF[] pts)
    {
      bool fEnd = (pts[0].X == pts[pts.Length - 1].X && pts[0].Y == pts[pts.Length - 1].Y);

      return FreeFormPolyShape(pts, fEnd, true);
    }

    internal RtfShape CreateArcShape(System.Drawing.RectangleF rect, float start, float sweep, bool normal)
    {
      float x = (rect.Left + rect.Right) / 2;
      float y = (rect.Top + rect.Bottom) / 2;

      float xl = rect.Width / 2;
      float yl = rect.Height / 2;

      // make radians from degrees
      //
      start = (float)(((double)start) / 180 * System.Math.PI);
      sweep = (float)(((double)sweep) / 180 * System.Math.PI);
      float theta = start + sweep;

      if (theta < start)
      {
        // swap
        //
        float tmp = start;
        start = theta;
        theta = tmp;
      }

      float dir = normal ? +1 : -1;

      System.Collections.Generic.List<PointF> pts = new List<PointF>(new PointF[] { 
        new PointF(x, y) });
      System.Collections.Generic.List<int> opt = new List<int>(new int[] {
        0x4000, 
        0xac00, 1 });

      int idxTriple = 0;

      bool fDone = false;
      for (float t = start; ; t += (float)(System.Math.PI / 90) /*2 degrees*/)
      {
        if (t >= theta)
        {
          t = theta;
          fDone = true;
        }

        idxTriple++;
        pts.Add(new PointF(
          (float)(x + xl * System.Math.Cos(t)),
          (float)(y + yl * System.Math.Sin(t) * dir)));

        if (idxTriple == 3)
        {
          opt.Add(0xad00);
          opt.Add(0x2001);
          idxTriple = 0;
        }

        if (fDone)
        {
          break;
        }
      }
      for (; idxTriple > 0; idxTriple--)
      {
        pts.RemoveAt(pts.Count - 1);
      }

      pts.Add(new PointF(
          (float)(x + xl * System.Math.Cos(theta)),
          (float)(y + yl * System.Math.Sin(theta) * dir)));
      opt.Add(0xac00);
      opt.Add(1);

      pts.Add(new PointF(x, y));
      opt.Add(0xac00);
      opt.Add(0x6001);

      opt.Add(0x8000);

      PointF[] _pts = pts.ToArray();
      int[] _opt = opt.ToArray();

      return FreeFormShape(_pts, _opt);
    }

    internal RtfShape CreateOpenArcShape(System.Drawing.RectangleF rect, float start, float sweep, bool normal)
    {
      float x = (rect.Left + rect.Right) / 2;
      float y = (rect.Top + rect.Bottom) / 2;

      float xl = rect.Width / 2;
      float yl = rect.Height / 2;

      // make radians from degrees
      //
      start = (float)(((double)start) / 180 * System.Math.PI);
      sweep = (float)(((double)sweep) / 180 * System.Math.PI);
      float theta = start + sweep;

      if (theta < start)
      {
        // swap
        //
        float tmp = start;
        start = theta;
        theta = tmp;
      }

      float dir = normal ? +1 : -1;

      System.Collections.Generic.List<PointF> pts = new List<PointF>(new PointF[] {
        new PointF((float)(x + xl * System.Math.Cos(start)), (float)(y + yl * System.Math.Sin(start) * dir)) });

      System.Collections.Generic.List<int> opt = new List<int>(new int[] {
        0x4000,
        0xac00, 1});

      int idxTriple = 0;

      bool fDone = false;
      for (float t = start; ; t += (float)(System.Math.PI / 90) /*2 degrees*/)
      {
        if (t >= theta)
        {
          t = theta;
          fDone = true;
        }

        idxTriple++;
        pts.Add(new PointF(
          (float)(x + xl * System.Math.Cos(t)),
          (float)(y + yl * System.Math.Sin(t) * dir)));

        if (idxTriple == 3)
        {
          opt.Add(0xad00);
          opt.Add(0x2001);
          idxTriple = 0;
        }

        if (fDone)
        {
          break;
        }
      }
      for (; idxTriple > 0; idxTriple--)
      {
        pts.RemoveAt(pts.Count - 1);
      }

      pts.Add(new PointF(
        (float)(x + xl * System.Math.Cos(theta)),
        (float)(y + yl * System.Math.Sin(theta) * dir)));
      opt.Add(0xac00);

      opt.Add(0x8000);

      PointF[] _pts = pts.ToArray();
      int[] _opt = opt.ToArray();

      return FreeFormShape(_pts, _opt);
    }

    internal RtfShape GetOrCreateLineShape(float x1, float y1, float x2, float y2)
    {
      System.Drawing.RectangleF r = new System.Drawing.RectangleF(
        System.Math.Min(x1, x2), 
        System.Math.Min(y1, y2), 
        System.Math.Abs(x2 - x1), 
        System.Math.Abs(y2 - y1));

      bool fh = x1 > x2;
      bool fv = y1 > y2;

      // find the shape
      //
      for (int i = 0; i < _shapes.Count; i++)
      {
        RtfShape item = _shapes[i];
        if (item.ShapeType == Code.Line && item.MatchesBounds(r) && item.IsFlipHorizontal == fh && item.IsFlipVertical == fv)
        {
          return item;
        }
      }

      // shape not found 
      //
      RtfShape shape = AddShapeOfType(Code.Line);
      shape.IsFlipHorizontal = fh;
      shape.IsFlipVertical = fv;
      shape.Bounds = r;

      return shape;

    }

    internal RtfShape GetOrCreateOvalShape(RectangleF rect)
    {
      // find the ellipse
      //
      for (int i = 0; i < _shapes.Count; i++)
      {
        RtfShape item = _shapes[i];
        if (item.ShapeType == Code.Ellipse && item.MatchesBounds(rect))
        {
          return item;
        }
      }

      // ellipse not found 
      //
      RtfShape shape = AddShapeOfType(Code.Ellipse);
      shape.Bounds = rect;

      return shape;
    }

    internal RtfShape GetOrCreateRoundRectShape(RectangleF rect, float arcSize)
    {
      // find the roundrect
      //
      for (int i = 0; i < _shapes.Count; i++)
      {
        RtfShape item = _shapes[i];
        if (item.ShapeType == Code.RoundRectangle && item.MatchesBounds(rect))
        {
          return item;
        }
      }

      // roundrect not found 
      //
      RtfShape shape = AddShapeOfType(Code.RoundRectangle);
      shape.Bounds = rect;
      shape.AdjustValue = (float)arcSize;

      return shape;
    }

    internal RtfShape GetOrCreateRectShape(RectangleF rect)
    {
      // find the rectangle
      //
      for (int i = 0; i < _shapes.Count; i++)
      {
        RtfShape item = _shapes[i];
        if (item.ShapeType == Code.Rectangle && item.MatchesBounds(rect))
        {
          return item;
        }
      }

      // rect not found 
      //
      RtfShape shape = AddShapeOfType(Code.Rectangle);
      shape.Bounds = rect;

      return shape;
    }

    internal RtfShape GetOrCreateTextBox(RectangleF rect, bool clear = false)
    {
      // find the textbox
      //
      for (int i = 0; i < _shapes.Count; i++)
      {
        RtfShape item = _shapes[i];
        if (item.ShapeType == Code.TextBox && item.MatchesBounds(rect))
        {
          if (clear)
          {
            (item.DrawingShape as TextBoxShape).Content.Clear();
          }
          return item;
        }
      }

      // rect not found 
      //
      RtfShape shape = AddShapeOfType(Code.TextBox);
      shape.Bounds = rect;
      (shape.DrawingShape as TextBoxShape).Content.Clear(); // made with an empty paragraph; the caller fills it

      return shape;
    }

    internal RtfShape GetOrCreatePictureShape(RectangleF rect)
    {
      // find the picture
      //
      for (int i = 0; i < _shapes.Count; i++)
      {
        RtfShape item = _shapes[i];
        if (item.ShapeType == Code.PictureFrame && item.Picture != null && item.MatchesBounds(rect))
        {
          return item;
        }
      }

      // shape not found 
      //
      RtfShape shape = AddShapeOfType(Code.PictureFrame);
      shape.Bounds = rect;

      return shape;
    }

    #region Parse and Write

    string Element2String(RtfCanvasRelationEnum rel, bool y)
    {
      switch (rel)
      {
        case RtfCanvasRelationEnum.Margin:
          if (!y)
          {
            return "shpbxmargin";
          }
          else
          {
            return "shpbymargin";
          }
        case RtfCanvasRelationEnum.Page:
          if (!y)
          {
            return "shpbxpage";
          }
          else
          {
            return "shpbypage";
          }
        case RtfCanvasRelationEnum.Para:
          if (!y)
          {
            return "shpbxpara";
          }
          else
          {
            return "shpbypara";
          }
        case RtfCanvasRelationEnum.Column:
          if (!y)
          {
            return "shpbxcolumn";
          }
          else
          {
            return "shpbycolumn";
          }
        default:
          return "";
      }
    }

    bool String2Element(string text, out RtfCanvasRelationEnum rel, out bool y)
    {
      rel = RtfCanvasRelationEnum.Para;
      y = false;
      switch (text)
      {
        case "shpbymargin":
          rel = RtfCanvasRelationEnum.Margin;
          y = true;
          return true;
        case "shpbxmargin":
          rel = RtfCanvasRelationEnum.Margin;
          return true;
        case "shpbypage":
          rel = RtfCanvasRelationEnum.Page;
          y = true;
          return true;
        case "shpbxpage":
          rel = RtfCanvasRelationEnum.Page;
          return true;
        case "shpbypara":
          rel = RtfCanvasRelationEnum.Para;
          y = true;
          return true;
        case "shpbxpara":
          rel = RtfCanvasRelationEnum.Para;
          return true;
        case "shpbycolumn":
          rel = RtfCanvasRelationEnum.Column;
          y = true;
          return true;
        case "shpbxcolumn":
          rel = RtfCanvasRelationEnum.Column;
          return true;
      }
      return false;
    }

    internal override void ReadRtf(RtfReader reader)
    {
      int nCurLevel = reader.Depth;
      RtfParamCollection gr = new RtfParamCollection(this);
      while (reader.ReadNextElement(false, false))
      {
        switch (reader.CurrentElementType)
        {
          case RtfTokenKind.Text:
            continue;
          case RtfTokenKind.ControlWord:
            switch (reader.CurrentControlWord)
            {
              case "shpinst":
                continue;
              case "noproof":
                LockShape = false;
                continue;
              case "sp":
                gr.ReadRtf(reader);
                continue;
              case "shp":
                {
                  RtfShape shape = new RtfShape(this);
                  shape.ReadRtf(reader);
                  if (!shape.IsEmpty)
                  {
                    Shapes.Add(shape);
                  }
                }
                continue;
              default:
                // check is it a relation
                //
                {
                  RtfCanvasRelationEnum rel;
                  bool y;
                  if (String2Element(reader.CurrentControlWord, out rel, out y))
                  {
                    if (y)
                    {
                      VerticalPositionRelation = rel;
                    }
                    else
                    {
                      HorizontalPositionRelation = rel;
                    }
                  }
                  else
                    // ignore uknown keywords and their parameters
                    //
                    RtfDocumentSection.SkipUnknown(reader);
                }
                continue;
            }
          case RtfTokenKind.ValuedControlWord:
            //
            {
              ValuedControlWordToken txt = (ValuedControlWordToken)reader.CurrentElement;
              switch (reader.CurrentControlWord)
              {
                case "shpfhdr":
                  continue;

                case "shplid":
                  Id = txt.Value;
                  continue;
                case "shpleft":
                  Left = txt.Value / 20.0f;
                  continue;
                case "shptop":
                  Top = txt.Value / 20.0f;
                  continue;
                case "shpright":
                  Right = txt.Value / 20.0f;
                  continue;
                case "shpbottom":
                  Bottom = txt.Value / 20.0f;
                  continue;

                case "shpwr":
                  CanvasFlow = (RtfCanvasFlowEnum)txt.Value;
                  continue;

                case "shpwrk":
                  if (txt.Value == 1)
                  {
                    CanvasFlow = RtfCanvasFlowEnum.InText;
                  }
                  continue;

                case "shpfblwtxt":
                  IsBehindDocument = (txt.Value == 1);
                  continue;

                default:
                  // ignore uknown keywords and their parameters
                  //
                  RtfDocumentSection.SkipUnknown(reader);
                  continue;
              }
            }

          case RtfTokenKind.Group:
            {
              // we are interested only in our level
              GroupToken rge = (GroupToken)reader.CurrentElement;
              if (nCurLevel > reader.Depth && rge.Closed)
              {
                CanvasProperties = gr;
                return;
              }
            }
            continue;

          case RtfTokenKind.NewLine:
          case RtfTokenKind.IgnorableGroup:
            continue;

        }

        // ignore uknown keywords and their parameters
        //
        RtfDocumentSection.SkipUnknown(reader);
      }
    }
    internal override void WriteRtf(RtfWriter stream)
    {
      stream.WriteGroupStart();
      stream.WriteControlWord("");
      stream.WriteIgnorableGroupStart();
      stream.WriteControlWord("shpinst");
      stream.WriteControlWordValue("shpleft", Left);
      stream.WriteControlWordValue("shptop", Top);
      stream.WriteControlWordValue("shpright", Right);
      stream.WriteControlWordValue("shpbottom", Bottom);
      stream.WriteControlWordValue("", 0);
      stream.WriteControlWord(Element2String(HorizontalPositionRelation, false));
      stream.WriteControlWord("");
      stream.WriteControlWord(Element2String(VerticalPositionRelation, true));
      stream.WriteControlWord("shpbyignore");
      stream.WriteControlWordValue("shpwr", (int)(_canvasFlow == RtfCanvasFlowEnum.InText ? RtfCanvasFlowEnum.Default : _canvasFlow));
      stream.WriteControlWordValue("shpwrk", (_canvasFlow == RtfCanvasFlowEnum.InText) ? 1 : 0);
      stream.WriteControlWordValue("shpfblwtxt", (IsBehindDocument) ? 1 : 0);
      stream.WriteControlWord("shplockanchor");
      stream.WriteControlWordValue("", Id);

      RtfParamCollection gr = CanvasProperties;
      gr.WriteRtf(stream);
      _shapes[0].LeftInches = GroupLeft;
      _shapes[0].TopInches = GroupTop;
      _shapes[0].RightInches = GroupRight;
      _shapes[0].BottomInches = GroupBottom;

      int id = Id;
      for (int i = 0; i < _shapes.Count; i++)
      {
        _shapes[i].ShapeId = ++id;
      }
      _shapes.WriteRtf(stream);

      stream.WriteGroupEnd();
      stream.WriteGroupEnd();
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
      _shapes.WriteText(writer);
    }
    #endregion

    #endregion

    #region ** object model

    /// <summary>
    /// Gets a value indicating whether the <see cref="RtfDrawingCanvas"/> is empty.
    /// </summary>
    public override bool IsEmpty
    {
      get
      {
        return _shapes == null || _shapes.Count == 0;
      }
    }

    /// <summary>
    /// Retrieves the textual description of object.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(Name);
      sb.AppendFormat(",N={0}", _shapes.Count);
      if (MergeFormat)
      {
        sb.Append(" SHAPE \\\\* MERGEFORMAT");
      }
      return sb.ToString();
    }

    #endregion

    #region ** overrides

    /// <summary>
    /// <para>Clears all field's content.</para>
    /// </summary>
    internal override void Reset()
    {
      base.Reset();
      _shapes.Clear();
    }

    #endregion

    internal override void RegisterColors(C1WordDocument doc)
    {
      foreach (var shape in _shapes)
      {
        ((RtfShape)shape).RegisterColors(doc);
      }
    }

    #region ** properties

    RtfParamCollection CanvasProperties
    {
      get
      {
        RtfParamCollection p = new RtfParamCollection(this)
        {
          ["groupLeft"] = GroupLeft,
          ["groupTop"] = GroupTop,
          ["groupRight"] = GroupRight,
          ["groupBottom"] = GroupBottom,
          ["fFlipH"] = IsFlipHorizontal,
          ["fFlipV"] = IsFlipVertical,
          ["fLockRotation"] = IsLockRotation,
          ["fLockAspectRatio"] = IsLockAspectRatio,
          ["fLockPosition"] = IsLockPosition,

          ["posh"] = HorizontalPosition,
          ["posrelh"] = HorizontalPositionRelation,
          ["posv"] = VerticalPosition,
          ["posrelv"] = VerticalPositionRelation,

          ["fLayoutInCell"] = IsLayoutInCell,
          ["fAllowOverlap"] = AllowOverlap,
          ["fBehindDocument"] = IsBehindDocument,
          ["dgmt"] = 0,
          ["fPseudoInline"] = IsPseudoInline
        };
        return p;
      }
      set
      {
        if (value == null || value.IsEmpty)
        {
          return;
        }

        // restore all registered known properties
        //
        if (value.Contains("groupLeft"))
        {
          GroupLeft = Convert.ToInt32(value["groupLeft"]) / 20.0f;
        }
        if (value.Contains("groupTop"))
        {
          GroupTop = Convert.ToInt32(value["groupTop"]) / 20.0f;
        }
        if (value.Contains("groupRight"))
        {
          GroupRight = Convert.ToInt32(value["groupRight"]) / 20.0f;
        }
        if (value.Contains("groupBottom"))
        {
          GroupBottom = Convert.ToInt32(value["groupBottom"]) / 20.0f;
        }

        if (value.Contains("fFlipH"))
        {
          IsFlipHorizontal = (bool)value["fFlipH"];
        }
        if (value.Contains("fFlipV"))
        {
          IsFlipVertical = (bool)value["fFlipV"];
        }

        if (value.Contains("fLockRotation"))
        {
          IsLockRotation = (bool)value["fLockRotation"];
        }
        if (value.Contains("fLockAspectRatio"))
        {
          IsLockAspectRatio = (bool)value["fLockAspectRatio"];
        }
        if (value.Contains("fLockPosition"))
        {
          IsLockPosition = (bool)value["fLockPosition"];
        }

        if (value.Contains("posh"))
        {
          HorizontalPosition = Convert.ToInt32(value["posh"]) / 20.0f;
        }
        if (value.Contains("posrelh"))
        {
          HorizontalPositionRelation = (RtfCanvasRelationEnum)value["posrelh"];
        }
        if (value.Contains("posv"))
        {
          VerticalPosition = Convert.ToInt32(value["posv"]) / 20.0f;
        }
        if (value.Contains("posrelv"))
        {
          VerticalPositionRelation = (RtfCanvasRelationEnum)value["posrelv"];
        }

        if (value.Contains("fLayoutInCell"))
        {
          IsLayoutInCell = (bool)value["fLayoutInCell"];
        }
        if (value.Contains("fAllowOverlap"))
        {
          AllowOverlap = (bool)value["fAllowOverlap"];
        }
        if (value.Contains("fBehindDocument"))
        {
          IsBehindDocument = (bool)value["fBehindDocument"];
        }
        if (value.Contains("fPseudoInline"))
        {
          IsPseudoInline = (bool)value["fPseudoInline"];
        }
        if (value.Contains("fLayoutInCell"))
        {
          IsLayoutInCell = (bool)value["fLayoutInCell"];
        }
      }
    }
    #endregion
  }
}
