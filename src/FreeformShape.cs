/*
 * Keeps a freeform shape as an ordered list of line or cubic-curve points, dropping a point equal
 * to the last one. Draw passes a snapshot array of them to the owning canvas; HitTest checks
 * whether a selection polygon's widened bounding box covers the shape's bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using C1.Word.Objects;

internal class FreeformShape : RtfShape
{
    /// <summary>
    /// Set by the first curve point and never cleared, so HasCurves stays true afterwards.
    /// </summary>
    private bool _closingCurve = false;
    private List<PathPoint> shapeLines;

    internal FreeformShape(RtfObject owner)
        : base(owner, Code.Freeform)
    {
        shapeLines = new List<PathPoint>();
    }

    public bool HasCurves 
    {
        get 
        {
            return _closingCurve;
        }
    }
    
    public void AddLine(double x, double y)
    {
        int i = shapeLines.Count - 1;
        // Compares after conversion to float, so doubles that round to the last point's floats
        // count as duplicates.
        if (i < 0 || shapeLines[i].X != (float)x || shapeLines[i].Y != (float)y)
        {
            shapeLines.Add(new PathPoint((float)x, (float)y));
        }
    }

    public void AddCurve(double x, double y)
    {
        int i = shapeLines.Count - 1;
        if (i < 0 || shapeLines[i].X != (float)x || shapeLines[i].Y != (float)y)
        {
            shapeLines.Add(new PathPoint((float)x, (float)y, true));
            _closingCurve = true;
        }
    }

    internal void Draw(bool isRtf)
    {
        RtfDrawingCanvas dc = Owner as RtfDrawingCanvas;
        PathPoint[] lines = shapeLines.ToArray();
        dc.ApplyPathPoints(this, lines, isRtf);
    }

    internal bool HitTest(PointF[] pt)
    {
        // Two or fewer points never hit.
        if (pt.Length <= 2) return false;
        double startX = double.MaxValue, startY = double.MaxValue, endX = double.MinValue, endY = double.MinValue;
        int i;
        for (i = 0; i < pt.Length; i++)
        {
            startX = Math.Min(pt[i].X, startX);
            endX = Math.Max(pt[i].X, endX);
            startY = Math.Min(pt[i].Y, startY);
            endY = Math.Max(pt[i].Y, endY);
        }

        float range = LineWidthEmu / 9525.0F;
        // The margin is at least 1, then ten times larger for shapes with curves: a width of 19050
        // gives 2, or 20 with curves.
        range = Math.Max(range, 1) * (_closingCurve ? 10 : 1);

        // Hits only when the shape's whole bounds lie inside the widened box.
        if (startX - range <= LeftInches && startY - range <= TopInches && endX + range >= RightInches && endY + range >= BottomInches)
            return true;
        else
            return false;
    }
}

internal struct PathPoint
{
    public float X;
    public float Y;
    public bool IsCubic;

    public PathPoint(float x, float y, bool isCubic = false)
    {
        X = x;
        Y = y;
        IsCubic = isCubic;
    }
}
