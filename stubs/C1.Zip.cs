// Stand-in for the C1.Zip namespace (an outside zip library no registry serves): only the members the
// library calls. Zip archives hand on to System.IO.Compression.ZipArchive, zlib streams to ZLibStream.
using System;
using System.IO;
using System.IO.Compression;

namespace C1.Zip
{
    /// <summary>
    /// How hard new entries are compressed.
    /// </summary>
    public enum CompressionLevelEnum
    {
        /// <summary>Balanced compression.</summary>
        DefaultCompression = 6,
        /// <summary>Smallest output.</summary>
        BestCompression = 9,
    }

    /// <summary>
    /// A zip archive opened either to read its entries or to write new ones.
    /// </summary>
    public class C1ZipFile : IDisposable
    {
        private readonly ZipArchive _archive;
        private readonly Stream _ownedStream;

        /// <summary>Opens an existing zip file to read.</summary>
        public C1ZipFile(string fileName) : this(File.OpenRead(fileName), false, true)
        {
        }

        /// <summary>Creates (or overwrites) a zip file when <paramref name="create"/> is true, else opens it to read.</summary>
        public C1ZipFile(string fileName, bool create) : this(create ? File.Create(fileName) : File.OpenRead(fileName), create, true)
        {
        }

        /// <summary>Writes a new zip archive to a stream when <paramref name="create"/> is true, else reads one; the stream stays open.</summary>
        public C1ZipFile(Stream stream, bool create) : this(stream, create, false)
        {
        }

        private C1ZipFile(Stream stream, bool create, bool ownsStream)
        {
            _archive = new ZipArchive(stream, create ? ZipArchiveMode.Create : ZipArchiveMode.Read, true);
            _ownedStream = ownsStream ? stream : null;
            Entries = new C1ZipEntryCollection(this);
        }

        /// <summary>Compression of the entries added from now on.</summary>
        public CompressionLevelEnum CompressionLevel { get; set; } = CompressionLevelEnum.DefaultCompression;

        /// <summary>The entries of the archive.</summary>
        public C1ZipEntryCollection Entries { get; }

        internal ZipArchive Archive => _archive;

        /// <summary>Writes the archive (when creating) and closes the file.</summary>
        public void Dispose()
        {
            _archive.Dispose();
            _ownedStream?.Dispose();
        }
    }

    /// <summary>
    /// The entries of a <see cref="C1ZipFile"/>. Names are compared ignoring case, with '\' read as '/'.
    /// </summary>
    public class C1ZipEntryCollection
    {
        private readonly C1ZipFile _zip;

        internal C1ZipEntryCollection(C1ZipFile zip)
        {
            _zip = zip;
        }

        /// <summary>The entry with the given name, or null when there is none.</summary>
        public C1ZipEntry this[string entryName]
        {
            get
            {
                string name = entryName.Replace('\\', '/');
                foreach (ZipArchiveEntry e in _zip.Archive.Entries)
                    if (string.Equals(e.FullName, name, StringComparison.OrdinalIgnoreCase))
                        return new C1ZipEntry(e);
                return null;
            }
        }

        /// <summary>Adds an entry holding <paramref name="data"/> from its current position to its end.</summary>
        public void Add(Stream data, string entryName)
        {
            CompressionLevel level = _zip.CompressionLevel == CompressionLevelEnum.BestCompression ? CompressionLevel.SmallestSize : CompressionLevel.Optimal;
            using (Stream s = _zip.Archive.CreateEntry(entryName.Replace('\\', '/'), level).Open())
                data.CopyTo(s);
        }
    }

    /// <summary>
    /// An entry of a zip archive opened to read.
    /// </summary>
    public class C1ZipEntry
    {
        private readonly ZipArchiveEntry _entry;

        internal C1ZipEntry(ZipArchiveEntry entry)
        {
            _entry = entry;
        }

        /// <summary>Size of the entry's content in bytes.</summary>
        public long SizeUncompressed => _entry.Length;

        /// <summary>Returns the decompressed content in a stream of its own, positioned at its start.</summary>
        public Stream OpenReader()
        {
            MemoryStream ms = new MemoryStream();
            using (Stream s = _entry.Open())
                s.CopyTo(ms);
            ms.Position = 0;
            return ms;
        }
    }

    /// <summary>
    /// Writes zlib (RFC 1950) compressed data to another stream, which stays open. <see cref="Flush"/> finishes
    /// the compressed stream; nothing can be written after it.
    /// </summary>
    public class C1ZStreamWriter : Stream
    {
        private readonly ZLibStream _zlib;

        /// <summary>Creates a writer that compresses into <paramref name="baseStream"/>.</summary>
        public C1ZStreamWriter(Stream baseStream)
        {
            _zlib = new ZLibStream(baseStream, CompressionLevel.Optimal, true);
        }

        /// <summary>Compresses bytes into the base stream.</summary>
        public override void Write(byte[] buffer, int offset, int count) => _zlib.Write(buffer, offset, count);

        /// <summary>Writes the data compressed so far into the base stream; closing the writer finishes the stream.</summary>
        public override void Flush() => _zlib.Flush();

        /// <summary>Finishes the compressed stream.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _zlib.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>False.</summary>
        public override bool CanRead => false;

        /// <summary>False.</summary>
        public override bool CanSeek => false;

        /// <summary>True.</summary>
        public override bool CanWrite => true;

        /// <summary>Not supported.</summary>
        public override long Length => throw new NotSupportedException();

        /// <summary>Not supported.</summary>
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        /// <summary>Not supported.</summary>
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        /// <summary>Not supported.</summary>
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
