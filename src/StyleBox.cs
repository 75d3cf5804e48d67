/*
 * Holds a run's text for layout. Null becomes empty, and a change invalidates the parent when
 * attached or the item itself once measured. Text ending in a newline reports LineBreak, which
 * ends the line during layout.
 */
using System;

internal class StyleBox : ContentLayoutItem
{
  private string text = string.Empty;
  public StyleBox(TextStyle2 style, string text = null)
    : base(style)
  {
    this.Text = text;
  }

  public string Text
  {
    get
    {
      return this.text;
    }
    set
    {
      if (value == null) { value = string.Empty; }
      if (this.text != value)
      {
        this.text = value;
        if (this.IsAttached)
        {
          this.InvalidateParent();
        }
        else if (this.IsLaidOut)
        {
          this.InvalidateMeasure();
        }
      }
    }
  }

  public override object Content()
  {
    return this.text;
  }

  public override Entry.LayoutFlags Flags
  {
    get
    {
      // Texts ending with new line character
      if (this.text.EndsWith("\n"))
        return Entry.LayoutFlags.LineBreak;
      return Entry.LayoutFlags.None;
    }
  }
}
