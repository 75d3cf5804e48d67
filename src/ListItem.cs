/*
 * List-item block that refuses table rows, cells and nested items of its own tag, and that,
 * outside an OrderedList, attaches through a new "ul" element instead of its parent.
 */
#pragma warning disable 1591, 169

// A Box class that is represent <li> (ListItem)
internal class ListItem : BlockContainer
{
    internal ListItem(TextStyle2 style)
      : base(style)
    {
        this.TagName = "li";
    }

    public override bool CanContain(string tag)
    {
        if (tag == "tr" || tag == "td" || tag == "th")
            return false;
        return tag != this.TagName;
    }

    /// <summary>
    /// Under an OrderedList the base attach is used; anywhere else a new "ul" is added to the
    /// parent and returned as the store.
    /// </summary>
    public override IEntryStore AttachChild(IEntryStore parent)
    {
        if (parent is OrderedList)
            return base.AttachChild(parent);
        IEntryStore list = (IEntryStore)null;
        if (list == null)
            list = BlockContainer.CreateElement(null, "ul");
        parent.Add((Entry)(list as Entry));
        return list;
    }
}
