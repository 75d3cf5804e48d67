using System.Security.Cryptography;

namespace C1.Pdf
{
    /// <summary>
    /// Represents the encryption type.
    /// </summary>
    public enum PdfEncryptionType
    {
        /// <summary>The file is not permitted for encryption.</summary>
        NotPermit = 0,
        /// <summary>The 40-bits standard encryption.</summary>
        Standard40 = 2,
        /// <summary>The 128-bits standard encryption.</summary>
        Standard128 = 3,
        /// <summary>The AES encryption with key is generated from SHA256.</summary>
        Aes128 = 4,
    }

}
