/// <summary>
/// Reads and writes one six-byte record whose first three bytes are a big-endian code; bit 23 of
/// that code picks the layout of the other three.
/// </summary>
internal struct TableEntry
{
  public int Code;
  public ushort Offset;
  public byte Primary;
  public byte Secondary;
  internal unsafe TableEntry(byte* p)
  {
    int num = (((int)(*p) << 8) + (int)p[1] << 8) + (int)p[2];
    // Flag clear: a 16-bit Offset and Primary follow, and Secondary is set to 255 to mark it
    // absent; WriteTo picks this layout whenever Secondary is 255.
    if ((num & 8388608) == 0)
    {
      this.Code = num;
      this.Offset = (ushort)(((int)p[3] << 8) + (int)p[4]);
      this.Primary = p[5];
      this.Secondary = byte.MaxValue;
      return;
    }
    // Flag set: the flag is masked off, and an 8-bit Offset, Primary and Secondary follow.
    this.Code = num & 8388607;
    this.Offset = (ushort)p[3];
    this.Primary = p[4];
    this.Secondary = p[5];
  }

  internal void WriteTo(byte[] b)
  {
    uint num = (uint)this.Code;
    if (this.Secondary == byte.MaxValue)
    {
      b[0] = (byte)(num >> 16);
      b[1] = (byte)(num >> 8);
      b[2] = (byte)num;
      b[3] = (byte)(this.Offset >> 8);
      b[4] = (byte)this.Offset;
      b[5] = this.Primary;
      return;
    }
    num |= 8388608U;
    b[0] = (byte)(num >> 16);
    b[1] = (byte)(num >> 8);
    b[2] = (byte)num;
    b[3] = (byte)this.Offset;
    b[4] = this.Primary;
    b[5] = this.Secondary;
  }
}
