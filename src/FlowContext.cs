/*
 * Base of ParentContext: holds the markup source, the flow document the engine draws on and the
 * root style. The constructor creates a style of its own first, so that the very first TextStyle2
 * (which becomes the locked TextStyle2.Default) is never the root style a caller goes on to change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal class FlowContext : IDrawable, IItemHolder {
    private object source;
    private readonly C1.Util.IFlowDocument renderer;
    private readonly List<Entry> items = new List<Entry>();
    private TextStyle2 rootBox;

    protected FlowContext(string source, C1.Util.IFlowDocument document)
      : this((object)source, document) {
    }

    protected FlowContext(Uri source, C1.Util.IFlowDocument document)
      : this((object)source, document) {
    }

    private FlowContext(object source, C1.Util.IFlowDocument document) {
        this.source = source;
        this.renderer = document;
        this.RootBox = new TextStyle2(this);
    }

    /// <summary>
    /// Gets or sets the source of the markup: a string or a Uri.
    /// </summary>
    public object Source {
        get {
            return this.source;
        }
        set {
            this.source = value;
        }
    }

    /// <summary>
    /// Gets the document the markup is measured and drawn on.
    /// </summary>
    public C1.Util.IFlowDocument Renderer {
        get {
            return this.renderer;
        }
    }

    /// <summary>
    /// Gets the entries held directly by this context.
    /// </summary>
    public List<Entry> Items {
        get {
            return this.items;
        }
    }

    /// <summary>
    /// Gets or sets the root style.
    /// </summary>
    public virtual TextStyle2 RootBox {
        get {
            return this.rootBox;
        }
        set {
            this.rootBox = value;
        }
    }

    /// <summary>
    /// Lays out the content; the base context has none.
    /// </summary>
    public virtual void Draw() {
    }

    /// <summary>
    /// Draws the content into the given rectangle; the base context has none.
    /// </summary>
    public virtual void DrawIn(RectangleF bounds) {
    }
}
