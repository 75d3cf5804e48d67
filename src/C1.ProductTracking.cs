/// <summary>
/// Hashes a string with 32-bit FNV-1a, folding in each whole UTF-16 char; null returns 0, and an
/// empty string returns the offset basis.
/// </summary>
internal sealed class Fnv1aHasher
{
    // 32-bit FNV-1a hash algorithm
    internal static uint ComputeHash(string text)
    {
        uint num = default(uint);
        if (text != null)
        {
            num = 2166136261u;
            for (int i = 0; i < text.Length; i++)
            {
                num = ((uint)text[i] ^ num) * 16777619u;
            }
        }
        return num;
    }
}
