using System.Drawing;

internal class PageView : ViewBase, IEntryHost, IDrawable
{
	private string name;

	internal PageView(object owner, ParentContext parent) : base(owner, parent.aj)
	{
	}

	public override void Draw()
	{
	}

	public override void DrawIn(RectangleF bounds)
	{
	}

	public void Apply(RenderContext context)
	{
	}

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}
}
