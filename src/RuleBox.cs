#pragma warning disable 1591, 169
using GrapeCity.Documents.Text;
using System;
using System.Drawing;

internal class RuleBox : StackPanel
{
    private static GrapeCity.Documents.Drawing.Image ruleImage;
    private float widthPercent = -1;

    public RuleBox(TextStyle2 style)
      : base(style, false)
    {
        if (ruleImage == null || ruleImage.IsDisposed)
            ruleImage = RuleBox.CreateRuleImage();
    }

    private static GrapeCity.Documents.Drawing.Image CreateRuleImage()
    {
        int size = 5;
        GrapeCity.Documents.Imaging.GcBitmap gcBitmap = C1.Util.Drawing.GetBitmap(size + 1, size + 1);
        GrapeCity.Documents.Drawing.GcGraphics gg = C1.Util.GraphicsRendering.CreateGraphics(gcBitmap);

        try
        {
            gg.FillRectangle(new RectangleF(0, 0, size + 1, size + 1), Color.Transparent);
            gg.DrawLine(0, size, size, size, Color.Gray);
            gg.DrawLine(size, size, size, 0, Color.Gray);
            gg.DrawLine(0, size, 0, 0, Color.DarkGray);
            gg.DrawLine(0, 0, size, 0, Color.DarkGray);
        }
        finally
        {
            if (gg != null)
                (gg as IDisposable).Dispose();
        }

        return C1.Util.Drawing.ToImage(gcBitmap);
    }

    public override void Draw()
    {
        if (this.ac)
        {
            float width = 10;
            if (((Entry)this).a != null && ((Entry)this).a.x != 1e+06f && (double)((Entry)this).a.w.Width > 0.0)
                width = ((Entry)this).a.w.Width;
            this.x = width;

            float num = this.widthPercent;
            if ((double)num < 0.0 || (double)num > 100.0)
                num = 100f;
            this.Items[0].x = this.w.Width * num / 100f;

            TextStyle2 style = this.aj;
            this.y = style.FixedHeight < 0.0 ? this.Items[0].y + Entry.q(this).Height / 2f + style.Border.Vertical + style.Margin.Vertical : style.FixedHeight;

            base.Draw();
        }
    }

    public void ApplyAttributes(RenderContext context)
    {
        this.aj = BoxFactory.c((Entry)this);
        this.aj.VerticalPosition = C1.Util.VerticalAlignment.Center;
        this.aj.HorizontalPosition = C1.Util.HorizontalAlignment.Center;

        TextStyle2 lineStyle = BoxFactory.c((Entry)this);
        lineStyle.Picture = ruleImage;
        StackPanel line = new StackPanel(lineStyle, false);
        line.y = 2f;
        this.Add(line);
        if (context == null)
            return;
        this.aj = context.ResolveBoxWithTag(this.aj, (Entry)this, context.TagName);
        if (this.aj.Vertical)
            this.j = this.aj.RightToLeft;
        if (context.Attributes.ContainsKey("noshade"))
        {
            lineStyle.Picture = null;
            lineStyle.BackColor = BoxFactory.ag("#C2C2C2");
        }
        string str1 = context.GetAttribute("color");
        if (str1 != null && str1.Length > 0)
            lineStyle.BackColor = BoxFactory.ag(str1);
        string str2 = context.GetAttribute("size");
        if (str2 != null && str2.Length > 0)
            line.y = Math.Max(BoxFactory.aj(str2), 1f);
        string str3 = context.GetAttribute("width");
        if (str3 != null && str3.Length > 0 && str3.EndsWith("%"))
        {
            string s = str3.Substring(0, str3.Length - 1);
            this.widthPercent = BoxFactory.aj(s);
        }
        string str4 = context.GetAttribute("align");
        if (str4 == null || str4.Length <= 0)
            return;
        object o = BoxFactory.o(str4);
        if (o == null)
            return;
        this.aj.HorizontalPosition = (C1.Util.HorizontalAlignment)o;
    }

    public override float MinimumWidth
    {
        get => Entry.s((Entry)this);
    }

    public override Entry.LayoutFlags LayoutFlags => Entry.LayoutFlags.b | Entry.LayoutFlags.c;
}
