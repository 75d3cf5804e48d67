namespace C1.Util
{
    /// <summary>
    /// A renderer that entry bounds may be measured for; the markup engine passes none.
    /// </summary>
    public interface IDocumentRenderer
    {
    }
}
