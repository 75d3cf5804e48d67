/*
 * A frame entry built on FrameBase from a source object and an owning ParentContext. Drawing and
 * parsing do nothing here, and TagName only stores a string.
 */
#pragma warning disable 109

using System.Drawing;

internal class FrameElement : FrameBase, IEntryHost, IDrawable {
    private string frameSource;

    internal FrameElement(object source, ParentContext owner)
      : base(source, owner, null) {
    }

    public override void Draw() {
    }

    public override void DrawIn(RectangleF bounds) {
    }

    public void Parse(RenderContext context) {
    }

    public string TagName {
        get {
            return this.frameSource;
        }
        set {
            this.frameSource = value;
        }
    }
}
