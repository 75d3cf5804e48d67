/*
 * Writes the signature dictionary of a PDF signature field and fills its Contents with a
 * CMS/PKCS#7 signature over the bytes already written. WriteSignature writes the text entries and
 * a fixed-width /ByteRange. GetSignData then reads the output back from offset 0, skipping the
 * reserved hex hole when the trailer position is known, and CreateSignature signs the result. With
 * PPKLite the raw bytes are signed as a detached signature; with any other handler their SHA-1
 * digest is signed and embedded. Certificate must be set before WriteSignature runs.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using C1.Pdf;
using GrapeCity.Documents.Drawing;

namespace C1.Pdf
{
    /// <summary>
    /// Represents a signature field to the PDF document.
    /// </summary>
    public class PdfSignature : PdfFieldBase
    {
        #region public

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSignature"/> class.
        /// </summary>
        public PdfSignature()
        {
            // Fields start hidden, and 4000 bytes stay reserved until WriteSignature sets
            // ReservedSize to the real encoded length.
            Visibility = FieldVisibility.Hidden;
            _numOfBytesForItem = 4000;
        }


        /// <summary>
        /// Gets or sets a certificate for digital signature.
        /// </summary>
        public X509Certificate2 Certificate
        {
            get
            {
                return this._certificate;
            }
            set
            {
                // Null clears the certificate; a certificate without a private key is rejected,
                // since signing needs that key.
                if (value != null && !value.HasPrivateKey)
                    throw new ArgumentException("Incorrect certificate (must be private key).");
                this._certificate = value;
            }
        }

        /// <summary>
        /// Gets or sets contact informathion about the signer.
        /// </summary>
        public string ContactInfo
        {
            get
            {
                // Null reads as empty, so ContactInfo, like Location and Reason, can always be
                // written as a text entry.
                return this._contactInfo == null ? string.Empty : this._contactInfo;
            }
            set
            {
                this._contactInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the location where the document was signed.
        /// </summary>
        public string Location
        {
            get
            {
                return this._location == null ? string.Empty : this._location;
            }
            set
            {
                this._location = value;
            }
        }

        /// <summary>
        /// Gets or sets the reason that the document was signed.
        /// </summary>
        public string Reason
        {
            get
            {
                return this._reason == null ? string.Empty : this._reason;
            }
            set
            {
                this._reason = value;
            }
        }

        /// <summary>
        /// Gets or sets the handler
        /// </summary>
        public SignatureHandler Handler
        {
            get
            {
                return _handler;
            }
            set
            {
                _handler = value;
            }
        }

        /// <summary>
        /// Gets or sets the image to be shown in the signature field.
        /// </summary>
        public GrapeCity.Documents.Drawing.Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }

        /// <summary>
        /// Gets or sets the field display content.
        /// </summary>
        public override string Text
        {
            get
            {
                // Text reads empty while an image is set; the stored base text is kept.
                if (_image != null)
                    return string.Empty;
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        #endregion

        #region internals
        internal override PdfFieldType FieldType
        {
            get
            {
                return PdfFieldType.Signature;
            }
        }
        #endregion

        #region private
        X509Certificate2 _certificate;
        private SignatureHandler _handler;
        private string _contactInfo;
        private string _location;
        private string _reason;
        private int _numOfBytesForItem;
        GrapeCity.Documents.Drawing.Image _image;

        internal PdfImage appearance;
        internal int appearanceId;

        /// <summary>
        /// Bytes reserved for the signature; the hole in the file is twice this in hex digits plus
        /// two brackets, so 4000 gives 8002.
        /// </summary>
        internal int ReservedSize
        {
            get { return _numOfBytesForItem; }
            set { _numOfBytesForItem = value; }
        }

        /// <summary>
        /// Returns the object number. The order matters: /ByteRange is written at a fixed length
        /// first, then the bytes so far are read back and signed, and only then is Contents
        /// appended.
        /// </summary>
        internal int WriteSignature(C1PdfDocumentBase doc)
        {
            _certificate.GetCertHashString();
            _ = _certificate.SignatureAlgorithm.FriendlyName;
            // Passing true takes the simple name from the issuer rather than the subject.
            string name = _certificate.GetNameInfo(X509NameType.SimpleName, true);
            X509Chain ch = new X509Chain();
            ch.Build(_certificate);

            // Create the certificates collection to embed
            X509Certificate2Collection ccol = new X509Certificate2Collection();
            ccol.Add(_certificate);

            int objId = doc.BeginObj("Digital signature");
            doc.BeginDict();

            doc.AddTextEntry("Location", Location, true);
            doc.AddTextEntry("Reason", Reason, true);
            // PDF date form: zzz gives +02:00, the colon becomes an apostrophe and one more is
            // appended, so the value ends in +02'00'.
            doc.AddTextEntry("M", "D:" + doc.Security.SignedTime.ToString("yyyyMMddHHmmsszzz").Replace(':', '\'') + "'", true);
            if (name != string.Empty)
            {
                doc.AddTextEntry("Name", name, true);
            }

            // Create space for the signature

            // Get the correct string length
            long bytePos = doc._stream.BaseStream.Position + 74;
            // bytePos, 74 bytes ahead, counts on the padded /ByteRange line (64 bytes with CRLF)
            // and the Contents key before the hex keeping their lengths. byteRangeLength starts as
            // the trailer position.
            long byteRangeLength = doc._trailerIDPos;
            // The hole ends 2 * ReservedSize + 2 bytes later, so bytePos 1000 with ReservedSize
            // 4000 gives 9002.
            long endMarkerPos = bytePos + ReservedSize * 2 + 2;
            // A value of -1 means the trailer position is unknown: the document is flagged and the
            // second range length is written as 0.
            if (byteRangeLength == -1)
            {
                doc._trailerIDReserved = true;
                byteRangeLength = 0;
            }
            else
            {
                // The second range ends just before the trailer position, so a trailer at 20000
                // gives 20000 - (9002 + 1) = 10997.
                byteRangeLength -= endMarkerPos + 1;
            }

            string tmp = String.Format("/ByteRange [{0} {1} {2} {3}]", doc.FmtDouble(0), doc.FmtDouble(bytePos), doc.FmtDouble(endMarkerPos), doc.FmtDouble(byteRangeLength));
            doc.Write(tmp);
            // Padding to 62 characters keeps the 74-byte offset valid whatever the digit counts; a
            // longer tmp makes new string throw ArgumentOutOfRangeException.
            doc.Write(new string(' ', 62 - tmp.Length));
            doc.Write("\r\n");

            // Set correct ReservedSize
            byte[] bytes = CreateSignature(GetSignData(doc, 0, bytePos, Handler == SignatureHandler.PPKLite), _certificate, Handler == SignatureHandler.PPKLite);
            ReservedSize = bytes.Length;
            byte[] newArr = new byte[ReservedSize];
            Array.Copy(bytes, 0, newArr, 0, bytes.Length);
            string strSig = ToHex(newArr);
            doc.AddDictEntry("Contents", string.Format("<{0}>", strSig));
            if (Handler == SignatureHandler.PPKLite)
            {
                doc.AddDictEntry("SubFilter", "/adbe.pkcs7.detached");
                doc.AddDictEntry("Filter", "/Adobe.PPKLite");
            }
            else
            {
                doc.AddDictEntry("SubFilter", "/adbe.pkcs7.sha1");
                doc.AddDictEntry("Filter", "/Adobe.PPKMS");
            }

            doc.AddTextEntry("ContactInfo", ContactInfo, true);
            doc.AddDictEntry("Type", "/Sig");
            doc.EndDict();

            doc.EndObj();

            return objId;
        }

        /// <summary>
        /// Uppercase hex, two digits per byte, so {0x0A, 0xFF} becomes 0AFF.
        /// </summary>
        private static string ToHex(byte[] buf)
        {
            var sb = new System.Text.StringBuilder(buf.Length * 2);
            for (int i = 0; i < buf.Length; ++i)
                sb.Append(buf[i].ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// Encodes a CMS SignedData whose signer includes only its own certificate, not the chain.
        /// isNoCert is passed as the detached flag, which keeps the data out of the message.
        /// </summary>
        private static byte[] CreateSignature(byte[] data, X509Certificate2 certificate, bool isNoCert)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            if (certificate == null)
                throw new ArgumentNullException("certificate");

            var cms = new SignedCms(new ContentInfo(data), isNoCert);
            CmsSigner signer = new CmsSigner(certificate);
            signer.IncludeOption = X509IncludeOption.EndCertOnly;
            // adbe.pkcs7.sha1 signs the SHA-1 digest with SHA-1 (the signer's default is SHA-256 here)
            if (!isNoCert)
                signer.DigestAlgorithm = new Oid("1.3.14.3.2.26");
            // The false argument is the silent flag, so the platform may show a prompt when the
            // private key is used.
            cms.ComputeSignature(signer, false);
            return cms.Encode();
        }

        /// <summary>
        /// Flushes the writer and reads the base stream from offset1. Returns either the bytes read
        /// (noData) or their SHA-1 hash, then restores the position so writing resumes where it
        /// stopped.
        /// </summary>
        private byte[] GetSignData(C1PdfDocumentBase doc, long offset1, long offset2, bool noData)
        {
            int length = 0;
            HashAlgorithm shaM = null;
            long endPos = doc._trailerIDPos;
            doc._stream.Flush();
            Stream stream = doc._stream.BaseStream;
            int currPos = (int)stream.Position;
            stream.Seek(offset1, SeekOrigin.Begin);
            // rng counts the bytes left to read, so offset1 0, offset2 1000 and currPos 990 give
            // 1000; reaching the end of the stream also stops the reading.
            int rng = (int)(Math.Max(offset2, currPos) - offset1);
            if (!noData)
                shaM = SHA1.Create();
            // using accepts a null variable and then disposes nothing, which is the noData case.
            using (shaM)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] buff = new byte[8192];
                    while ((length = (stream.Read(buff, 0, Math.Min(rng, buff.Length)))) > 0)
                    {
                        if (noData)
                            ms.Write(buff, 0, length);
                        else
                            shaM.TransformBlock(buff, 0, length, buff, 0);
                        rng -= length;
                    }
                    // Skip the signature item
                    if (endPos > currPos)
                    {
                        byte[] contentsBytes = new byte[2 * ReservedSize + 2];
                        stream.Read(contentsBytes, 0, contentsBytes.Length);
                        rng = (int)(endPos - offset2 - contentsBytes.Length - 1);
                        while ((length = (stream.Read(buff, 0, Math.Min(rng, buff.Length)))) > 0)
                        {
                            if (noData)
                                ms.Write(buff, 0, length);
                            else
                                shaM.TransformBlock(buff, 0, length, buff, 0);
                            rng -= length;
                        }
                    }

                    stream.Position = currPos;
                    if (!noData)
                    {
                        // A zero-length final block closes the hash so that Hash can be read.
                        shaM.TransformFinalBlock(buff, 0, 0);
                        return shaM.Hash;
                    }
                    else
                        return ms.ToArray();
                }
            }
        }
        #endregion
    }
}
