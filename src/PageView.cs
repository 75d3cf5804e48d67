/*
 * A page view whose draw and parse methods do nothing; its only own state is the tag name behind
 * TagName.
 */
using System.Drawing;

internal class PageView : ViewBase, IEntryHost, IDrawable
{
	private string name;

	/// <summary>
	/// Only the parent context's RootBox reaches the base constructor; the context itself is not
	/// kept.
	/// </summary>
	internal PageView(object owner, ParentContext parent) : base(owner, parent.RootBox)
	{
	}

	public override void Draw()
	{
	}

	public override void DrawIn(RectangleF bounds)
	{
	}

	public void Parse(RenderContext context)
	{
	}

	public string TagName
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
