/// <summary>
/// Holds any object as layout content. A change invalidates the parent when attached and the item
/// itself otherwise. Because != on objects compares references, equal boxed values still count as a
/// change.
/// </summary>
internal abstract class ValueItem : ContentLayoutItem
{
    private object value;
    protected ValueItem(TextStyle2 style, object value)
        : base(style)
    {
        this.Value = value;
    }
    public object Value
    {
        get
        {
            return this.value;
        }
        set
        {
            if (this.value != value)
            {
                this.value = value;
                if (this.IsAttached)
                {
                    this.InvalidateParent();
                }
                else
                {
                    this.InvalidateMeasure();
                }
            }
        }
    }
    public override object Content()
    {
        return this.Value;
    }
}
