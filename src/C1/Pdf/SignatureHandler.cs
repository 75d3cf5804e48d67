/*
 * Names two signature handlers as a plain enum, valued zero and one.
 */
namespace C1.Pdf
{
    public enum SignatureHandler
    {
        PPKMS,
        PPKLite
    }
}
