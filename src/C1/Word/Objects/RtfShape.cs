using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using C1.Word.Canvas;
using GrapeCity.Documents.Drawing;

namespace C1.Word.Objects
{
  public class RtfShape : RtfObject, IShapeContainer
  {
    private DrawingShape _shape;
    private RtfPicture _rtfpicture;
    private int _rtfShapeId;
    private bool _rtfIsFlipHorizontal;
    private bool _rtfIsFlipVertical;
    private int _rtfShapePath;
    private bool _rtfIsFill;
    private bool _rtfIsFilled;
    private bool _rtfIsArrowheadsOk;
    private bool _rtfIsLayoutInCell;
    private bool _rtfIsLineEndArrowhead;
    private bool _rtfIsRecolorFillAsPicture;
    private bool _rtfIsUseShapeAnchor;
    private bool _rtfIsLine;
    private bool _rtfIsLineOk;
    private bool _rtfIsLockText;
    private bool _rtfIsPossibleShadow;
    private bool _rtfIsPossible3D;
    private bool _rtfIsNoFillHitTest;
    private bool _rtfIsPreferRelativeResize;
    private int _rtfIdToContainWrap;
    private bool _rtfIsFitShapeToText;
    private float _rtfAdjustment2;
    private float _rtfAdjustment3;
    private float _rtfAdjustment4;
    private int[,] _rtfPolyVerticies;
    private int[] _rtfSegments;
    private string _hyperlink;

    internal RtfShape(RtfObject owner)
      : this(owner, Code.a) { }

    internal RtfShape(RtfObject owner, DrawingShape shape)
      : base(owner)
    {
      if (shape == null) throw new ArgumentNullException("shape");
      _shape = shape;
      Initialize();
      _shape.Owner = this;
    }

    internal RtfShape(RtfObject owner, Code shapeType) : base(owner)
    {
      Initialize();
      ShapeType = shapeType;
    }

    private void Initialize()
    {
      _rtfShapeId = ++RtfDrawingCanvas.s_rtfShapeGlobalId;
      _rtfIsLayoutInCell = true;
      _rtfIsArrowheadsOk = true;
      _rtfIsLine = true;
      _rtfIsPreferRelativeResize = true;
      _rtfIdToContainWrap = ushort.MaxValue;
      IsWrapText = false;
    }

    internal Code ShapeType
    {
      get { return _shape.Geometry; }
      set
      {
        if (_shape != null && _shape.Geometry == value)
          return;
        DrawingShape shape = null;
        switch (value)
        {
          case Code.a: shape = new NoneShape(); break;
          case Code.b: shape = new RectangleShape(); break;
          case Code.c: shape = new RoundRectangleShape(); break;
          case Code.d: shape = new EllipseShape(); break;
          case Code.e: shape = new DiamondShape(); break;
          case Code.f: shape = new IsoscelesTriangleShape(); break;
          case Code.g: shape = new RightTriangleShape(); break;
          case Code.h: shape = new ParallelogramShape(); break;
          case Code.i: shape = new TrapezoidShape(); break;
          case Code.j: shape = new HexagonShape(); break;
          case Code.k: shape = new OctagonShape(); break;
          case Code.l: shape = new PlusShape(); break;
          case Code.m: shape = new StarShape(); break;
          case Code.n: shape = new ArrowShape(); break;
          case Code.o: shape = new ThickArrowShape(); break;
          case Code.p: shape = new HomePlateShape(); break;
          case Code.q: shape = new CubeShape(); break;
          case Code.r: shape = new BalloonShape(); break;
          case Code.s: shape = new SealShape(); break;
          case Code.t: shape = new ArcShape(); break;
          case Code.u: shape = new LineShape(); break;
          case Code.v: shape = new PlaqueShape(); break;
          case Code.w: shape = new CanShape(); break;
          case Code.x: shape = new DonutShape(); break;
          case Code.y: shape = new TextSimpleShape(); break;
          case Code.z: shape = new TextOctagonShape(); break;
          case Code.aa: shape = new TextHexagonShape(); break;
          case Code.ab: shape = new TextCurveShape(); break;
          case Code.ac: shape = new TextWaveShape(); break;
          case Code.ad: shape = new TextRingShape(); break;
          case Code.ae: shape = new TextOnCurveShape(); break;
          case Code.af: shape = new TextOnRingShape(); break;
          case Code.ag: shape = new StraightConnector1Shape(); break;
          case Code.ah: shape = new BentConnector2Shape(); break;
          case Code.ai: shape = new BentConnector3Shape(); break;
          case Code.aj: shape = new BentConnector4Shape(); break;
          case Code.ak: shape = new BentConnector5Shape(); break;
          case Code.al: shape = new CurvedConnector2Shape(); break;
          case Code.am: shape = new CurvedConnector3Shape(); break;
          case Code.an: shape = new CurvedConnector4Shape(); break;
          case Code.ao: shape = new GenericShape(); break;
          case Code.ap: shape = new Callout1Shape(); break;
          case Code.aq: shape = new Callout2Shape(); break;
          case Code.ar: shape = new Callout3Shape(); break;
          case Code.@as: shape = new AccentCallout1Shape(); break;
          case Code.at: shape = new AccentCallout2Shape(); break;
          case Code.au: shape = new AccentCallout3Shape(); break;
          case Code.av: shape = new BorderCallout1Shape(); break;
          case Code.aw: shape = new BorderCallout2Shape(); break;
          case Code.ax: shape = new BorderCallout3Shape(); break;
          case Code.ay: shape = new AccentBorderCallout1Shape(); break;
          case Code.az: shape = new AccentBorderCallout2Shape(); break;
          case Code.ba: shape = new AccentBorderCallout3Shape(); break;
          case Code.bb: shape = new RibbonShape(); break;
          case Code.bc: shape = new Ribbon2Shape(); break;
          case Code.bd: shape = new ChevronShape(); break;
          case Code.be: shape = new PentagonShape(); break;
          case Code.bf: shape = new NoSmokingShape(); break;
          case Code.bg: shape = new Seal8Shape(); break;
          case Code.bh: shape = new Seal16Shape(); break;
          case Code.bi: shape = new Seal32Shape(); break;
          case Code.bj: shape = new WedgeRectCalloutShape(); break;
          case Code.bk: shape = new WedgeRRectCalloutShape(); break;
          case Code.bl: shape = new WedgeEllipseCalloutShape(); break;
          case Code.bm: shape = new WaveShape(); break;
          case Code.bn: shape = new FoldedCornerShape(); break;
          case Code.bo: shape = new LeftArrowShape(); break;
          case Code.bp: shape = new DownArrowShape(); break;
          case Code.bq: shape = new UpArrowShape(); break;
          case Code.br: shape = new LeftRightArrowShape(); break;
          case Code.bs: shape = new UpDownArrowShape(); break;
          case Code.bt: shape = new IrregularSeal1Shape(); break;
          case Code.bu: shape = new IrregularSeal2Shape(); break;
          case Code.bv: shape = new LightningBoltShape(); break;
          case Code.bw: shape = new HeartShape(); break;
          case Code.bx: shape = new PictureShape(); break;
          case Code.by: shape = new QuadArrowShape(); break;
          case Code.bz: shape = new LeftArrowCalloutShape(); break;
          case Code.ca: shape = new RightArrowCalloutShape(); break;
          case Code.cb: shape = new UpArrowCalloutShape(); break;
          case Code.cc: shape = new DownArrowCalloutShape(); break;
          case Code.cd: shape = new LeftRightArrowCalloutShape(); break;
          case Code.ce: shape = new UpDownArrowCalloutShape(); break;
          case Code.cf: shape = new QuadArrowCalloutShape(); break;
          case Code.cg: shape = new BevelShape(); break;
          case Code.ch: shape = new LeftBracketShape(); break;
          case Code.ci: shape = new RightBracketShape(); break;
          case Code.cj: shape = new LeftBraceShape(); break;
          case Code.ck: shape = new RightBraceShape(); break;
          case Code.cl: shape = new LeftUpArrowShape(); break;
          case Code.cm: shape = new BentUpArrowShape(); break;
          case Code.cn: shape = new BentArrowShape(); break;
          case Code.co: shape = new Seal24Shape(); break;
          case Code.cp: shape = new StripedRightArrowShape(); break;
          case Code.cq: shape = new NotchedRightArrowShape(); break;
          case Code.cr: shape = new BlockArcShape(); break;
          case Code.cs: shape = new SmileyFaceShape(); break;
          case Code.ct: shape = new VerticalScrollShape(); break;
          case Code.cu: shape = new HorizontalScrollShape(); break;
          case Code.cv: shape = new CircularArrowShape(); break;
          case Code.cw: shape = new NotchedCircularArrowShape(); break;
          case Code.cx: shape = new UturnArrowShape(); break;
          case Code.cy: shape = new CurvedRightArrowShape(); break;
          case Code.cz: shape = new CurvedLeftArrowShape(); break;
          case Code.da: shape = new CurvedUpArrowShape(); break;
          case Code.db: shape = new CurvedDownArrowShape(); break;
          case Code.dc: shape = new CloudCalloutShape(); break;
          case Code.dd: shape = new EllipseRibbonShape(); break;
          case Code.de: shape = new EllipseRibbon2Shape(); break;
          case Code.df: shape = new FlowChartProcessShape(); break;
          case Code.dg: shape = new FlowChartDecisionShape(); break;
          case Code.dh: shape = new FlowChartInputOutputShape(); break;
          case Code.di: shape = new FlowChartPredefinedProcessShape(); break;
          case Code.dj: shape = new FlowChartInternalStorageShape(); break;
          case Code.dk: shape = new FlowChartDocumentShape(); break;
          case Code.dl: shape = new FlowChartMultidocumentShape(); break;
          case Code.dm: shape = new FlowChartTerminatorShape(); break;
          case Code.dn: shape = new FlowChartPreparationShape(); break;
          case Code.dp: shape = new FlowChartManualInputShape(); break;
          case Code.dq: shape = new FlowChartManualOperationShape(); break;
          case Code.dr: shape = new FlowChartConnectorShape(); break;
          case Code.ds: shape = new FlowChartPunchedCardShape(); break;
          case Code.dt: shape = new FlowChartPunchedTapeShape(); break;
          case Code.du: shape = new FlowChartSummingJunctionShape(); break;
          case Code.dv: shape = new FlowChartOrShape(); break;
          case Code.dw: shape = new FlowChartCollateShape(); break;
          case Code.dx: shape = new FlowChartSortShape(); break;
          case Code.dy: shape = new FlowChartExtractShape(); break;
          case Code.dz: shape = new FlowChartMergeShape(); break;
          case Code.ea: shape = new FlowChartOfflineStorageShape(); break;
          case Code.eb: shape = new FlowChartOnlineStorageShape(); break;
          case Code.ec: shape = new FlowChartMagneticTapeShape(); break;
          case Code.ed: shape = new FlowChartMagneticDiskShape(); break;
          case Code.ee: shape = new FlowChartMagneticDrumShape(); break;
          case Code.ef: shape = new FlowChartDisplayShape(); break;
          case Code.eg: shape = new FlowChartDelayShape(); break;
          case Code.eh: shape = new TextPlainTextShape(); break;
          case Code.ei: shape = new TextStopShape(); break;
          case Code.ej: shape = new TextTriangleShape(); break;
          case Code.ek: shape = new TextTriangleInvertedShape(); break;
          case Code.el: shape = new TextChevronShape(); break;
          case Code.em: shape = new TextChevronInvertedShape(); break;
          case Code.en: shape = new TextRingInsideShape(); break;
          case Code.eo: shape = new TextRingOutsideShape(); break;
          case Code.ep: shape = new TextArchUpCurveShape(); break;
          case Code.eq: shape = new TextArchDownCurveShape(); break;
          case Code.er: shape = new TextCircleCurveShape(); break;
          case Code.es: shape = new TextButtonCurveShape(); break;
          case Code.et: shape = new TextArchUpPourShape(); break;
          case Code.eu: shape = new TextArchDownPourShape(); break;
          case Code.ev: shape = new TextCirclePourShape(); break;
          case Code.ew: shape = new LegacyTextShape(); break;
          case Code.ex: shape = new TextCurveUpShape(); break;
          case Code.ey: shape = new TextCurveDownShape(); break;
          case Code.ez: shape = new TextCascadeUpShape(); break;
          case Code.fa: shape = new TextCascadeDownShape(); break;
          case Code.fb: shape = new TextWave1Shape(); break;
          case Code.fc: shape = new TextWave2Shape(); break;
          case Code.fd: shape = new TextWave3Shape(); break;
          case Code.fe: shape = new TextWave4Shape(); break;
          case Code.ff: shape = new TextInflateShape(); break;
          case Code.fg: shape = new LegacyPlainShape(); break;
          case Code.fh: shape = new TextInflateBottomShape(); break;
          case Code.fi: shape = new TextDeflateBottomShape(); break;
          case Code.fj: shape = new TextInflateTopShape(); break;
          case Code.fk: shape = new TextDeflateTopShape(); break;
          case Code.fl: shape = new TextDeflateInflateShape(); break;
          case Code.fm: shape = new TextDeflateInflateDeflateShape(); break;
          case Code.fn: shape = new TextFadeRightShape(); break;
          case Code.fo: shape = new TextFadeLeftShape(); break;
          case Code.fp: shape = new TextFadeUpShape(); break;
          case Code.fq: shape = new TextFadeDownShape(); break;
          case Code.fr: shape = new TextSlantUpShape(); break;
          case Code.fs: shape = new TextSlantDownShape(); break;
          case Code.ft: shape = new TextCanUpShape(); break;
          case Code.fu: shape = new TextCanDownShape(); break;
          case Code.fv: shape = new FlowChartAlternateProcessShape(); break;
          case Code.fw: shape = new FlowChartOffpageConnectorShape(); break;
          case Code.fx: shape = new Callout90Shape(); break;
          case Code.fy: shape = new AccentCallout90Shape(); break;
          case Code.fz: shape = new BorderCallout90Shape(); break;
          case Code.ga: shape = new AccentBorderCallout90Shape(); break;
          case Code.gb: shape = new LeftRightUpArrowShape(); break;
          case Code.gc: shape = new SunShape(); break;
          case Code.gd: shape = new MoonShape(); break;
          case Code.ge: shape = new BracketPairShape(); break;
          case Code.gf: shape = new BracePairShape(); break;
          case Code.gg: shape = new Seal4Shape(); break;
          case Code.gh: shape = new DoubleWaveShape(); break;
          case Code.gi: shape = new ActionButtonBlankShape(); break;
          case Code.gj: shape = new ActionButtonHomeShape(); break;
          case Code.gk: shape = new ActionButtonHelpShape(); break;
          case Code.gl: shape = new ActionButtonInformationShape(); break;
          case Code.gm: shape = new ActionButtonForwardNextShape(); break;
          case Code.gn: shape = new ActionButtonBackPreviousShape(); break;
          case Code.go: shape = new ActionButtonEndShape(); break;
          case Code.gp: shape = new ActionButtonBeginningShape(); break;
          case Code.gq: shape = new ActionButtonReturnShape(); break;
          case Code.gr: shape = new ActionButtonDocumentShape(); break;
          case Code.gs: shape = new ActionButtonSoundShape(); break;
          case Code.gt: shape = new ActionButtonMovieShape(); break;
          case Code.gu:
            throw new NotSupportedException();
          case Code.gv: shape = new TextBoxShape(); break;
        }

        if (_shape != null)
        {
          shape.Rectangle = _shape.Rectangle;
          shape.DashedLineStyle = _shape.DashedLineStyle;
          shape.Hyperlink = _shape.Hyperlink;
          shape.LineColor = _shape.LineColor;
          shape.LineStyle = _shape.LineStyle;
          shape.LineWidth = _shape.LineWidth;
          shape.Options = _shape.Options;
          shape.Rotation = _shape.Rotation;
          shape.Tag = _shape.Tag;
          shape.IsHidden = _shape.IsHidden;
          if (_shape.IsExtrusion)
            shape.Extrusion = _shape.Extrusion.CloneFor(shape);
          if (_shape.IsShadow)
            shape.Shadow = _shape.Shadow.CloneFor(shape);
          if (shape is FilledShape && _shape is FilledShape)
          {
            if (((FilledShape) _shape).IsFilled)
              ((FilledShape) shape).Fill = ((FilledShape) _shape).Fill.WithShape(shape);

            ((FilledShape) shape).IsFitShapeToText = ((FilledShape) _shape).IsFitShapeToText;
            ((FilledShape) shape).IsFitTextToShape = ((FilledShape) _shape).IsFitTextToShape;
            ((FilledShape) shape).IsWrapText = ((FilledShape) _shape).IsWrapText;
            ((FilledShape) shape).Content = ((FilledShape) _shape).Content;
          }
          if (shape is NoneShape && _shape is NoneShape)
          {
            ((NoneShape)shape).SegmentInfo = ((NoneShape)_shape).SegmentInfo;
            ((NoneShape)shape).Verticies = ((NoneShape)_shape).Verticies;
          }
        }
        shape.Owner = this;
        _shape = shape;
      }
    }

    public DrawingShape DrawingShape
    {
      get { return _shape; }
    }

    public RtfDrawingCanvas Canvas
    {
      get { return Owner is RtfShapeCollection ? ((RtfShapeCollection) Owner).Owner as RtfDrawingCanvas : null; }
    }

    internal int ShapeId
    {
      get { return _shape.Id; }
      set { _shape.Id = value; }
    }

    internal IRtfContent ShapeContent
    {
      get
      {
        if (_shape is FilledShape)
        {
          RtfInnerContent content = ((FilledShape) _shape).Content;
          content.Owner = this;
          return content;
        }
        return null;
      }
    }

    internal float LeftInches
    {
      get { return _shape.Left/20f; }
      set { _shape.Rectangle = new Rectangle((int) Math.Round((double) (value*20f)), _shape.Top, _shape.Width, _shape.Height); }
    }

    internal float TopInches
    {
      get { return _shape.Top/20f; }
      set { _shape.Rectangle = new Rectangle(_shape.Left, (int) Math.Round((double) (value*20f)), _shape.Width, _shape.Height); }
    }

    internal float RightInches
    {
      get { return _shape.Right/20f; }
      set { _shape.Rectangle = new Rectangle(_shape.Left, _shape.Top, (int) Math.Round((double) (value*20f))-_shape.Left, _shape.Height); }
    }

    internal float BottomInches
    {
      get { return _shape.Bottom/20f; }
      set { _shape.Rectangle = new Rectangle(_shape.Left, _shape.Top, _shape.Width, (int) Math.Round((double) (value*20f))-_shape.Top); }
    }

    internal float WidthInches
    {
      get { return _shape.Width/20f; }
      set { _shape.Rectangle = new Rectangle(_shape.Left, _shape.Top, (int) Math.Round((double) (value*20f)), _shape.Height); }
    }

    internal float HeightInches
    {
      get { return _shape.Height/20f; }
      set { _shape.Rectangle = new Rectangle(_shape.Left, _shape.Top, _shape.Width, (int) Math.Round((double) (value*20f))); }
    }

    internal RectangleF Bounds
    {
      get
      {
        return new RectangleF(_shape.Left/20f,
          _shape.Top/20f,
          _shape.Width/20f,
          _shape.Height/20f);
      }
      set
      {
        _shape.Rectangle = new Rectangle((int) Math.Round((double) (value.Left*20f)),
          (int) Math.Round((double) (value.Top*20f)),
          (int) Math.Round((double) (value.Width*20f)),
          (int) Math.Round((double) (value.Height*20f)));
      }
    }

    public bool IsFlipHorizontal
    {
      get { return _rtfIsFlipHorizontal; }
      set
      {
        _rtfIsFlipHorizontal = value;
      }
    }

    public bool IsFlipVertical
    {
      get { return _rtfIsFlipVertical; }
      set
      {
        _rtfIsFlipVertical = value;
      }
    }

    internal int ShapePath
    {
      get { return _rtfShapePath; }
      set { _rtfShapePath = value; }
    }

    internal RtfPicture Picture
    {
      get
      {
        if ((_rtfpicture == null) && 
          _shape is PictureShape && 
          ((PictureShape) _shape).Image != null)
        {
          _rtfpicture = new RtfPicture(this, ((PictureShape) _shape).Image);
        }
        return _rtfpicture;
      }
      set { _rtfpicture = value; }
    }

    internal float Rotation
    {
      get { return _shape.Rotation*3276.8f; }
      set { _shape.Rotation = value/3276.8f; }
    }

    internal bool FillOk
    {
      get { return _rtfIsFill; }
      set { _rtfIsFill = value; }
    }

    internal bool IsFilled
    {
      get { return _rtfIsFilled || (_shape is FilledShape && ((FilledShape) _shape).IsFilled); }
      set { _rtfIsFilled = value; }
    }

    internal bool ArrowheadsOk
    {
      get { return _rtfIsArrowheadsOk; }
      set { _rtfIsArrowheadsOk = value; }
    }

    internal bool LayoutInCell
    {
      get { return _rtfIsLayoutInCell; }
      set { _rtfIsLayoutInCell = value; }
    }

    internal Color LineColor
    {
      get { return _shape.LineColor; }
      set { _shape.LineColor = value; }
    }

    internal int LineWidthEmu
    {
      get { return 12700*_shape.LineWidth/18; }
      set { _shape.LineWidth = 18*value/12700; }
    }

    internal int DashStyle
    {
      get { return (int) _shape.DashedLineStyle; }
      set { _shape.DashedLineStyle = (ShapeDashedLineStyle) value; }
    }

    internal bool LineEndArrowhead
    {
      get { return _rtfIsLineEndArrowhead; }
      set { _rtfIsLineEndArrowhead = value; }
    }

    internal Color FillColor
    {
      get { return _shape is FilledShape && ((FilledShape) _shape).IsFilled ? ((FilledShape) _shape).Fill.Color : Color.FromArgb(0, 255, 255, 255); }
      set
      {
        if (_shape is FilledShape)
          ((FilledShape) _shape).Fill.Color = value;
      }
    }

    internal int FillOpacity
    {
      get { return _shape is FilledShape && ((FilledShape) _shape).IsFilled ? ((FilledShape) _shape).Fill.Opacity : 65536; }
      set
      {
        if (_shape is FilledShape)
          ((FilledShape) _shape).Fill.Opacity = value;
      }
    }

    internal bool RecolorFillAsPicture
    {
      get { return _rtfIsRecolorFillAsPicture; }
      set { _rtfIsRecolorFillAsPicture = value; }
    }

    internal bool UseShapeAnchor
    {
      get { return _rtfIsUseShapeAnchor; }
      set { _rtfIsUseShapeAnchor = value; }
    }

    internal bool HasLine
    {
      get { return _rtfIsLine || (_shape != null && _shape.LineWidth > 0); }
      set { _rtfIsLine = value; }
    }

    internal bool LineOk
    {
      get { return _rtfIsLineOk; }
      set { _rtfIsLineOk = value; }
    }

    internal bool LockText
    {
      get { return _rtfIsLockText; }
      set { _rtfIsLockText = value; }
    }

    internal bool ShadowOk
    {
      get { return _rtfIsPossibleShadow; }
      set { _rtfIsPossibleShadow = value; }
    }

    internal bool ThreeDOk
    {
      get { return _rtfIsPossible3D; }
      set { _rtfIsPossible3D = value; }
    }

    internal bool NoFillHitTest
    {
      get { return _rtfIsNoFillHitTest; }
      set { _rtfIsNoFillHitTest = value; }
    }

    internal bool PreferRelativeResize
    {
      get { return _rtfIsPreferRelativeResize; }
      set { _rtfIsPreferRelativeResize = value; }
    }

    internal int TextId
    {
      get { return _rtfIdToContainWrap; }
      set { _rtfIdToContainWrap = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public RtfTextFlow TextFlow
    {
      get { return (_shape is TextBoxShape) ? ((TextBoxShape) _shape).TextFlow : RtfTextFlow.LeftToRight; }
      set
      {
        if (_shape is TextBoxShape && TextFlow != value)
          ((TextBoxShape) _shape).TextFlow = value;
      }
    }
    internal int TextLeftMargin
    {
      get { return (_shape is TextBoxShape) ? ((TextBoxShape) _shape).TextMarginLeft : 4500; }
      set
      {
        if (_shape is TextBoxShape && TextLeftMargin != value)
          ((TextBoxShape) _shape).TextMarginLeft = value;
      }
    }

    internal int TextTopMargin
    {
      get { return (_shape is TextBoxShape) ? ((TextBoxShape) _shape).TextMarginTop : 2340; }
      set
      {
        if (_shape is TextBoxShape && TextTopMargin != value)
          ((TextBoxShape) _shape).TextMarginTop = value;
      }
    }

    internal int TextRightMargin
    {
      get { return (_shape is TextBoxShape) ? ((TextBoxShape) _shape).TextMarginRight : 4500; }
      set
      {
        if (_shape is TextBoxShape && TextRightMargin != value)
          ((TextBoxShape) _shape).TextMarginRight = value;
      }
    }

    internal int TextBottomMargin
    {
      get { return (_shape is TextBoxShape) ? ((TextBoxShape) _shape).TextMarginBottom : 2340; }
      set
      {
        if (_shape is TextBoxShape && TextBottomMargin != value)
          ((TextBoxShape) _shape).TextMarginBottom = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool IsWrapText
    {
      get { return (_shape is FilledShape) && ((FilledShape) _shape).IsWrapText; }
      set
      {
        if (_shape is FilledShape && IsWrapText != value)
          ((FilledShape) _shape).IsWrapText = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool IsHidden
    {
      get { return _shape.IsHidden; }
      set { _shape.IsHidden = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool IsFitShapeToText
    {
      get { return _rtfIsFitShapeToText; }
      set { _rtfIsFitShapeToText = value; }
    }

    internal float GeoRight
    {
      get { return _rtfAdjustment2; }
      set { _rtfAdjustment2 = value; }
    }

    internal float GeoBottom
    {
      get { return _rtfAdjustment3; }
      set { _rtfAdjustment3 = value; }
    }

    internal float AdjustValue
    {
      get { return _rtfAdjustment4; }
      set { _rtfAdjustment4 = value; }
    }

    internal int[,] Vertices
    {
      get
      {
        return (_shape is NoneShape && ((NoneShape)_shape).Verticies != null) 
          ? ((NoneShape)_shape).Verticies 
          : _rtfPolyVerticies;
      }
      set 
      { 
        if (_shape is NoneShape)
          ((NoneShape)_shape).Verticies = value;
        _rtfPolyVerticies = value; 
      }
    }

    internal int[] SegmentInfo
    {
      get
      {
        return (_shape is NoneShape && ((NoneShape)_shape).SegmentInfo != null) 
          ? ((NoneShape)_shape).SegmentInfo 
          : _rtfSegments;
      }
      set 
      { 
        if (_shape is NoneShape)
          ((NoneShape)_shape).SegmentInfo = value;
        _rtfSegments = value; 
      }
    }

    internal string HyperlinkTarget
    {
      get
      {
        string res = string.Empty;
        if (!string.IsNullOrEmpty(_hyperlink))
        {
          res = _hyperlink;
        }
        else if (_shape != null && !string.IsNullOrEmpty(_shape.Hyperlink))
        {
          res = _shape.Hyperlink;
        }
        if (res.StartsWith("#"))
        {
          return res.Substring(1);
        }
        return res;
      }
      set { _hyperlink = value; }
    }

    internal ShapeWrapType WrapType
    {
      get { return _shape == null ? ShapeWrapType.Default : _shape.Wrap; }
      set { if (_shape != null) _shape.Wrap = value; }
    }

    internal ZIndexType ZOrder
    {
      get { return _shape == null ? ZIndexType.Default : _shape.ZIndex; }
      set { if (_shape != null) _shape.ZIndex = value; }
    }

    internal Image FillImage
    {
      get { return _shape is FilledShape && ((FilledShape)_shape).IsFilled
        ? ((FilledShape) _shape).Fill.Image 
        : null; }
      set
      {
        if (_shape is FilledShape)
        {
          ((FilledShape) _shape).Fill.FillType = value != null ? FillType.Picture : FillType.Solid;
          ((FilledShape) _shape).Fill.Image = value;
        }
      }
    }

    internal bool MatchesBounds(RectangleF rect)
    {
      return MatchesEdges(rect.Left, rect.Top, rect.Right, rect.Bottom);
    }

    internal bool MatchesEdges(float l, float t, float r, float b)
    {
      const float delta = 1;

      RectangleF cur = Bounds;
      if (Math.Abs(cur.Left-l) < delta &&
        Math.Abs(cur.Top-t) < delta &&
        Math.Abs(cur.Right-r) < delta &&
        Math.Abs(cur.Bottom-b) < delta)
        return true;

      return false;
    }

    internal override void ReadRtf(RtfReader reader)
    {
      int depth = reader.Depth;
      RtfInnerContent innercontent;
      RtfParamCollection parameters = new RtfParamCollection(this);
      while (reader.ReadNextElement(false, false))
      {
        switch (reader.CurrentElementType)
        {
          case RtfTokenKind.Text:
            break;
          case RtfTokenKind.ControlWord:
            string keyword = reader.CurrentControlWord;
            switch (keyword)
            {
              case "shpinst": break;
              case "sp":
                parameters.ReadRtf(reader);
                break;
              case "shptxt":
                C1WordDocument.Assert(reader.ReadNextElement(false, false));
                innercontent = ShapeContent as RtfInnerContent;
                if (innercontent == null)
                  break;
                innercontent.Clear();
                if (!RtfContent.ReadContent(reader, innercontent))
                  RtfDocumentSection.SkipUnknown(reader);
                break;
              case "pard":
                innercontent = ShapeContent as RtfInnerContent;
                if (innercontent != null)
                {
                  RtfParagraph par = new RtfParagraph(this);
                  par.ReadRtf(reader);
                  if (!par.IsEmpty)
                    innercontent.Add(par);
                }
                break;
              default:
                RtfDocumentSection.SkipUnknown(reader);
                break;
            }
            break;
          case RtfTokenKind.ValuedControlWord:
            ValuedControlWordToken token = (ValuedControlWordToken) reader.CurrentElement;
            if (reader.CurrentControlWord == "shplid")
            {
              _rtfShapeId = token.Value;
            }
            else
            {
              RtfDocumentSection.SkipUnknown(reader);
            }
            break;
          case RtfTokenKind.Group:
            GroupToken group = (GroupToken) reader.CurrentElement;
            if (depth > reader.Depth && group.Closed)
            {
              ShapeParams = parameters;
              return;
            }
            break;
          case RtfTokenKind.NewLine:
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
      writer.WriteGroupStart();
      writer.WriteControlWord("shp");
      writer.WriteIgnorableGroupStart();
      writer.WriteControlWord("shpinst");
      writer.WriteControlWordValue("shplid", _rtfShapeId);
      ShapeParams.WriteRtf(writer);
      var shape = _shape as FilledShape;
      if (shape != null)
      {
        RtfInnerContent content = ShapeContent as RtfInnerContent;
        if (content != null && content.Count > 0)
        {
          writer.WriteGroupStart();
          writer.WriteControlWord("shptxt");
          writer.WriteEmptyText();
          content.WriteRtf(writer);
          writer.WriteGroupEnd();
        }
      }
      writer.WriteGroupEnd();
      writer.WriteGroupEnd();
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
      var shape = _shape as FilledShape;
      if (shape != null)
        shape.Content.WriteText(writer);
    }

    internal override void Reset()
    {
      base.Reset();
      ShapeType = Code.a;
      Initialize();
    }

    internal override void RegisterColors(C1WordDocument c1Document)
    {
      var content = _shape as FilledShape;
      if (content != null)
      {
        content.Content.RegisterColors(c1Document);
      }
    }

    internal virtual RtfParamCollection ShapeParams
    {
      get
      {
        RtfParamCollection parameters = new RtfParamCollection(this);
        RtfDrawingCanvas canvas = FindAncestor(typeof(RtfDrawingCanvas)) as RtfDrawingCanvas;
        if (canvas != null)
        {
          float x = canvas.Left;
          float y = canvas.Top;
          if (ShapeType == Code.u)
          {
            Point start = DrawingShape.StartPoint;
            Point end = DrawingShape.EndPoint;
            parameters["relLeft"] = x + start.X/20.0;
            parameters["relTop"] = y + start.Y/20.0;
            parameters["relRight"] = x + end.X/20.0;
            parameters["relBottom"] = y + end.Y/20.0;
          }
          else
          {
            parameters["relLeft"] = x + LeftInches;
            parameters["relTop"] = y + TopInches;
            parameters["relRight"] = x + RightInches;
            parameters["relBottom"] = y + BottomInches;
          }
        }
        
        parameters["fRelFlipH"] = IsFlipHorizontal;
        parameters["fRelFlipV"] = IsFlipVertical;
        parameters["shapeType"] = ShapeType;
        if (GeoRight > 0)
          parameters["geoRight"] = GeoRight;
        if (GeoBottom > 0)
          parameters["geoBottom"] = GeoBottom;
        if (ShapePath > 0)
          parameters["shapePath"] = ShapePath;
        if (Rotation != 0)
          parameters["rotation"] = Rotation;

        if (TextId > ushort.MaxValue || ShapeType == Code.gv)
        {
          if (TextId > ushort.MaxValue)
            parameters["lTxid"] = TextId;
          if (TextFlow != RtfTextFlow.LeftToRight)
            parameters["txflTextFlow"] = (int) TextFlow;
          if (LockText)
            parameters["fLockText"] = LockText;
          if (TextLeftMargin != 4500)
            parameters["dxTextLeft"] = 20*TextLeftMargin;
          if (TextTopMargin != 2340)
            parameters["dyTextTop"] = 20*TextTopMargin;
          if (TextRightMargin != 4500)
            parameters["dxTextRight"] = 20*TextRightMargin;
          if (TextBottomMargin != 2340)
            parameters["dyTextBottom"] = 20*TextBottomMargin;
          if (!IsWrapText)
            parameters["WrapText"] = (int) (IsFitShapeToText ? ShapeWrapType.Tight : WrapType);
          if (IsWrapText || IsFitShapeToText)
            parameters["fFitShapeToText"] = IsFitShapeToText;
        }
        if (ShapeType == Code.c && AdjustValue != 200f)
          parameters["adjustValue"] = AdjustValue;
        if (ShapeType == Code.bx)
        {
          parameters["cxk"] = 0;
        }
        if (Picture != null)
        {
          Picture.RegisterColors(Document);
          parameters["pib"] = Picture;
          parameters["pibFlags"] = 2;
        }
        if (FillImage != null)
        {
          var fill = new RtfPicture(FillImage);
          fill.RegisterColors(Document);
          parameters["fillBlip"] = fill;
        }
        if (Vertices != null)
        {
          parameters["pVerticies"] = Vertices;
        }
        if (SegmentInfo != null)
        {
          parameters["pSegmentInfo"] = SegmentInfo;
        }
        if (ShadowOk)
          parameters["fShadowOK"] = ShadowOk;
        if (ThreeDOk)
          parameters["f3DOK"] = ThreeDOk;
        if (LineOk)
          parameters["fLineOK"] = LineOk;
        if (IsFilled)
          parameters["fillColor"] = FillColor;
        if (FillOpacity != 65536)
          parameters["fillOpacity"] = FillOpacity;
        if ((FillOpacity != 65536) || ShapeType == Code.gv)
          parameters["fRecolorFillAsPicture"] = RecolorFillAsPicture;
        if (UseShapeAnchor || (ShapeType == Code.gv && IsWrapText))
          parameters["fUseShapeAnchor"] = UseShapeAnchor;
        if (FillOk)
          parameters["fFillOK"] = FillOk;
        parameters["fFilled"] = IsFilled;
        if (IsFilled && _shape is FilledShape && ((FilledShape) _shape).Fill != null)
          parameters["fillType"] = ((int) ((FilledShape) _shape).Fill.FillType).ToString();
        bool isLineDrawn = HasLine && !RtfColor.IsTransparent(LineColor);
        if (isLineDrawn)
        {
          if (!RtfColor.IsBlack(LineColor))
            parameters["lineColor"] = LineColor;
          if (LineEndArrowhead)
            parameters["lineEndArrowhead"] = LineEndArrowhead;
          if (!ArrowheadsOk)
            parameters["fArrowheadsOK"] = ArrowheadsOk;
          if (LineWidthEmu != 9525)
            parameters["lineWidth"] = LineWidthEmu;
          if (DashStyle != 0)
            parameters["lineDashing"] = DashStyle;
        }
        if (NoFillHitTest)
          parameters["fNoFillHitTest"] = NoFillHitTest;
        parameters["fLine"] = isLineDrawn;
        if (!PreferRelativeResize)
          parameters["fPreferRelativeResize"] = PreferRelativeResize;

        if (HyperlinkTarget.Length > 0)
        {
          using (MemoryStream memoryStream = new MemoryStream())
          {
            using (RtfWriter writer = new RtfWriter(Document, memoryStream))
            {
              string hyperlink = HyperlinkTarget;
              bool isExternal = RtfHyperlink.IsExternalUri(hyperlink);
              if (isExternal)
              {
                if (hyperlink[hyperlink.Length - 1] != '/')
                  hyperlink += "/";
              }

              writer.WriteIgnorableGroupStart();
              writer.WriteControlWord("hl");

              writer.WriteGroupStart();
              writer.WriteControlWord("hlfr");
              writer.WriteText(hyperlink, true, false);
              writer.WriteGroupEnd();

              writer.WriteGroupStart();
              writer.WriteControlWord(isExternal ? "hlsrc" : "hlloc");
              writer.WriteText(hyperlink, true, false);
              writer.WriteGroupEnd();

              writer.WriteGroupEnd();
              parameters["pihlShape"] = memoryStream.ToArray();
              parameters["fIsButton"] = 1;
            }
          }
        }
        if (ZOrder != ZIndexType.Default)
          parameters["dhgt"] = (long) ZOrder;
        if (IsHidden)
          parameters["fHidden"] = IsHidden;
        parameters["fLayoutInCell"] = LayoutInCell;
        return parameters;
      }
      set
      {
        if (value == null || value.IsEmpty) return;

        RtfDrawingCanvas canvas = FindAncestor(typeof(RtfDrawingCanvas)) as RtfDrawingCanvas;
        if (canvas != null)
        {
          float x = canvas.Left;
          float y = canvas.Top;
          float left = LeftInches;
          float top = TopInches;
          float right = RightInches;
          float bottom = BottomInches;
          if (value.Contains("relLeft"))
            left = Convert.ToInt32(value["relLeft"])/20f - x;
          if (value.Contains("relTop"))
            top = Convert.ToInt32(value["relTop"])/20f - y;
          if (value.Contains("relRight"))
            right = Convert.ToInt32(value["relRight"])/20f - x;
          if (value.Contains("relBottom"))
            bottom = Convert.ToInt32(value["relBottom"])/20f - y;
          Bounds = new RectangleF(
            left, 
            top, 
            right - left, 
            bottom - top);
        }

        if (value.Contains("fRelFlipH"))
          IsFlipHorizontal = (bool)value["fRelFlipH"];
        if (value.Contains("fRelFlipV"))
          IsFlipVertical = (bool)value["fRelFlipV"];
        if (value.Contains("shapeType"))
          ShapeType = (Code) value["shapeType"];
        if (value.Contains("geoRight"))
          GeoRight = Convert.ToInt32(value["geoRight"])/20f;
        if (value.Contains("geoBottom"))
          GeoBottom = Convert.ToInt32(value["geoBottom"])/20f;
        if (value.Contains("shapePath"))
          ShapePath = Convert.ToInt32(value["shapePath"]);
        if (value.Contains("rotation"))
          Rotation = Convert.ToInt32(value["rotation"])/20f;
        if (value.Contains("lTxid") || ShapeType == Code.gv)
        {
          if (value.Contains("lTxid"))
            TextId = (int) value["lTxid"];
          if (value.Contains("txflTextFlow"))
            TextFlow = (RtfTextFlow)value["txflTextFlow"];
          if (value.Contains("fLockText"))
            LockText = (bool) value["fLockText"];
          if (value.Contains("dxTextLeft"))
            TextLeftMargin = Convert.ToInt32(value["dxTextLeft"])/20;
          if (value.Contains("dyTextTop"))
            TextTopMargin = Convert.ToInt32(value["dyTextTop"])/20;
          if (value.Contains("dxTextRight"))
            TextRightMargin = Convert.ToInt32(value["dxTextRight"])/20;
          if (value.Contains("dyTextBottom"))
            TextBottomMargin = Convert.ToInt32(value["dyTextBottom"])/20;
          if (value.Contains("WrapText") && (int) value["WrapText"] == (int) ShapeWrapType.Tight)
          {
            IsWrapText = false;
          }
          if (value.Contains("fFitShapeToText"))
            IsFitShapeToText = (bool) value["fFitShapeToText"];
        }
        if (value.Contains("adjustValue"))
          AdjustValue = Convert.ToInt32(value["adjustValue"])/20f;
        if (value.Contains("pib"))
        {
          var picture = value["pib"] as RtfPicture;
          if (picture != null)
            Picture = picture;
        }      
        if (value.Contains("pVerticies"))
        {
          Vertices = (int[,]) value["pVerticies"];
        }
        if (value.Contains("pSegmentInfo"))
        {
          SegmentInfo = (int[]) value["pSegmentInfo"];
        }
        if (value.Contains("fShadowOK"))
          ShadowOk = (bool) value["fShadowOK"];
        if (value.Contains("f3DOK"))
          ThreeDOk = (bool) value["f3DOK"];
        if (value.Contains("fLineOK"))
          LineOk = (bool) value["fLineOK"];
        if (value.Contains("fillColor"))
          FillColor = (Color) value["fillColor"];
        if (value.Contains("fillOpacity"))
          FillOpacity = (int)value["fillOpacity"];  
        if (value.Contains("fRecolorFillAsPicture"))
          RecolorFillAsPicture = (bool) value["fRecolorFillAsPicture"];
        if (value.Contains("fUseShapeAnchor"))
          UseShapeAnchor = (bool) value["fUseShapeAnchor"];
        if (value.Contains("fFillOK"))
          FillOk = (bool) value["fFillOK"];
        if (value.Contains("fFilled"))
          IsFilled = (bool) value["fFilled"];
        if (value.Contains("lineColor"))
          LineColor = (Color) value["lineColor"];
        if (value.Contains("lineEndArrowhead"))
          LineEndArrowhead = (int) value["lineEndArrowhead"] != 0;
        if (value.Contains("fArrowheadsOK"))
          ArrowheadsOk = (bool) value["fArrowheadsOK"];
        if (value.Contains("lineWidth"))
          LineWidthEmu = (int) value["lineWidth"];
        if (value.Contains("fNoFillHitTest"))
          NoFillHitTest = (bool) value["fNoFillHitTest"];
        if (value.Contains("fLine"))
          HasLine = (bool) value["fLine"];
        if (value.Contains("fPreferRelativeResize"))
          PreferRelativeResize = (bool) value["fPreferRelativeResize"];
        if (value.Contains("pihlShape"))
        {
          using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes((string)value["pihlShape"])))
          {
            using (RtfReader reader = new RtfReader(Document, memoryStream))
            {
              while (reader.ReadNextElement(false, false))
              {
                switch (reader.CurrentElementType)
                {
                  case RtfTokenKind.Text:
                    HyperlinkTarget = reader.CurrentText;
                    break;
                  case RtfTokenKind.ControlWord:
                    string keyword = reader.CurrentControlWord;
                    switch (keyword)
                    {
                      case "hl":
                      case "hlfr":
                      case "hlsrc":
                      case "hlloc":
                        break;
                      default:
                        RtfDocumentSection.SkipUnknown(reader);
                        break;
                    }
                    break;
                  case RtfTokenKind.ValuedControlWord:
                    RtfDocumentSection.SkipUnknown(reader);
                    break;
                  case RtfTokenKind.NewLine:
                  case RtfTokenKind.Group:
                  case RtfTokenKind.IgnorableGroup:
                    break;
                  default:
                    RtfDocumentSection.SkipUnknown(reader);
                    break;
                }
              }
            }
          }
        }
        if (value.Contains("dhgt"))
          ZOrder = (ZIndexType) Convert.ToInt32(value["dhgt"]);
        if (value.Contains("fHidden"))
          IsHidden = (bool) value["fHidden"];
        if (value.Contains("fLayoutInCell"))
          LayoutInCell = (bool) value["fLayoutInCell"];
      }
    }
  }
}
