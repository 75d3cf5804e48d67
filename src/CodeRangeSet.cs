/// <summary>
/// Wraps an array of inclusive code ranges, searched by binary search and measured for encoding.
/// </summary>
internal class CodeRangeSet
{
  private CodeRange2[] _ranges;
  internal CodeRangeSet(CodeRange2[] ranges) => _ranges = ranges;

  internal CodeRange2[] Ranges => _ranges;

  /// <summary>
  /// Assumes ranges sorted by Start and not overlapping; an empty array gives false.
  /// </summary>
  internal bool Contains(int i)
  {
    CodeRange2[] r = _ranges;
    int bottom = 0;
    int top = r.Length - 1;
    while (bottom <= top)
    {
      int mid =  (bottom + top) >> 1;
      CodeRange2 range = r[mid];
      if (i < range.Start) 
      {
        top = mid - 1;
        continue;
      }
      if (i > range.End) 
      {
        bottom = mid + 1;
        continue;
      }
      return true;
    }
    return false;
  }

  internal int EncodedLength()
  {
    // Three fixed bytes, then 3 per single-code range and 6 per wider one: ranges 5..5 and 10..20
    // give 3 + 3 + 6 = 12.
    int num = 3;
    CodeRange2[] ranges = _ranges;
    int j = ranges.Length;
    if (j > 0)
    {
      int k = 0;
      while (k < j)
      {
        CodeRange2 codeRange = ranges[k];
        num +=  codeRange.Start == codeRange.End ? 3 : 6;
        k++;
      }
    }
    return num;
  }
}
