/// <summary>
/// An inclusive pair of integer codes, Start through End.
/// </summary>
internal struct CodeRange2
{
  public int Start;

  public int End;

  internal CodeRange2(int start, int end)
  {
    this.Start = start;
    this.End = end;
  }
}
