// Stand-in for WiX DTF Microsoft.Deployment.Compression.Cab (not served): CabInfo/CabFileInfo as CompClient calls them; a real Microsoft CAB
// (CFHEADER, one CFFOLDER, CFFILEs, CFDATA blocks of up to 32 KB, stored or MSZIP, checksums 0) written and read by hand.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Microsoft.Deployment.Compression.Cab
{
    /// <summary>
    /// Only FullName and Name are public here, unlike DTF's CabFileInfo, which also gives members
    /// such as Length, LastWriteTime and Attributes.
    /// </summary>
    public class CabFileInfo
    {
        internal CabFileInfo(CabInfo cab, string path, int folder, uint offset, uint size)
        {
            Cab = cab;
            Path = path;
            Folder = folder;
            Offset = offset;
            Size = size;
        }
        internal CabInfo Cab { get; }
        internal string Path { get; }
        internal int Folder { get; }
        internal uint Offset { get; }
        internal uint Size { get; }

        // The cabinet's path, '\\', then the name in the cabinet ('\\' between folders), as DTF gives it on Windows.
        public string FullName => Cab.FullName + "\\" + Path;
        public string Name => Path.Substring(Path.LastIndexOf('\\') + 1);
    }

    public class CabInfo
    {
        private const int Block = 32768;

        public CabInfo(string path)
        {
            FullName = path;
        }

        /// <summary>
        /// The path is kept exactly as passed to the constructor and is not made absolute, unlike
        /// DTF, where CabInfo is a FileSystemInfo whose FullName is the full path.
        /// </summary>
        public string FullName { get; }

        // sourceDirectory is the root of relative sourceFileNames; fileNames are the names in the cabinet. Level None = stored, else MSZIP.
        public void PackFiles(string sourceDirectory, IList<string> sourceFileNames, IList<string> fileNames, CompressionLevel compLevel, EventHandler<ArchiveProgressEventArgs> progressHandler)
        {
            // progressHandler is never called in this stub, unlike DTF, which raises progress
            // events through it while packing.
            MemoryStream data = new MemoryStream();
            MemoryStream files = new MemoryStream();
            BinaryWriter fw = new BinaryWriter(files);
            for (int i = 0; i < sourceFileNames.Count; i++)
            {
                string src = System.IO.Path.Combine(sourceDirectory ?? "", sourceFileNames[i]);
                byte[] bytes = File.ReadAllBytes(src);
                byte[] name = Encoding.UTF8.GetBytes((fileNames ?? sourceFileNames)[i].Replace('/', '\\').TrimStart('\\'));
                DateTime t = File.GetLastWriteTime(src);
                fw.Write((uint)bytes.Length);
                fw.Write((uint)data.Length);
                fw.Write((ushort)0);
                fw.Write((ushort)(((t.Year - 1980) << 9) | (t.Month << 5) | t.Day));
                fw.Write((ushort)((t.Hour << 11) | (t.Minute << 5) | (t.Second / 2)));
                fw.Write((ushort)(0x20 | (name.Any(b => b > 0x7F) ? 0x80 : 0)));
                fw.Write(name);
                fw.Write((byte)0);
                data.Write(bytes, 0, bytes.Length);
            }

            bool mszip = compLevel != CompressionLevel.None;
            System.IO.Compression.CompressionLevel level = (int)compLevel >= 8 ? System.IO.Compression.CompressionLevel.SmallestSize : (int)compLevel >= 4 ? System.IO.Compression.CompressionLevel.Optimal : System.IO.Compression.CompressionLevel.Fastest;
            MemoryStream blocks = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(blocks);
            byte[] all = data.ToArray();
            int count = 0;
            for (int pos = 0; pos < all.Length; pos += Block, count++)
            {
                int n = Math.Min(Block, all.Length - pos);
                byte[] payload = all.AsSpan(pos, n).ToArray();
                if (mszip)
                {
                    MemoryStream z = new MemoryStream();
                    z.WriteByte((byte)'C');
                    z.WriteByte((byte)'K');
                    using (DeflateStream ds = new DeflateStream(z, level, true))
                    {
                        ds.Write(payload, 0, n);
                    }
                    payload = z.ToArray();
                }
                bw.Write(0u);
                bw.Write((ushort)payload.Length);
                bw.Write((ushort)n);
                bw.Write(payload);
            }

            const int headerSize = 36, folderSize = 8;
            uint filesOffset = headerSize + folderSize;
            uint dataOffset = filesOffset + (uint)files.Length;
            using (BinaryWriter w = new BinaryWriter(File.Create(FullName)))
            {
                w.Write(Encoding.ASCII.GetBytes("MSCF"));
                w.Write(0u);
                w.Write(dataOffset + (uint)blocks.Length);
                w.Write(0u);
                w.Write(filesOffset);
                w.Write(0u);
                w.Write((byte)3);
                w.Write((byte)1);
                w.Write((ushort)1);
                w.Write((ushort)sourceFileNames.Count);
                w.Write((ushort)0);
                w.Write((ushort)0);
                w.Write((ushort)0);
                w.Write(dataOffset);
                w.Write((ushort)count);
                w.Write((ushort)(mszip ? 1 : 0));
                w.Write(files.ToArray());
                w.Write(blocks.ToArray());
            }
        }

        public IList<CabFileInfo> GetFiles()
        {
            using (BinaryReader r = new BinaryReader(File.OpenRead(FullName)))
            {
                return ReadFiles(r, out _, out _);
            }
        }

        // Writes each cabinet file named in fileNames to destDirectory + the matching destFileNames entry; existing files are overwritten.
        public void UnpackFiles(IList<string> fileNames, string destDirectory, IList<string> destFileNames)
        {
            using (BinaryReader r = new BinaryReader(File.OpenRead(FullName)))
            {
                List<CabFileInfo> files = ReadFiles(r, out var folders, out int dataReserve);
                Dictionary<int, byte[]> decoded = new Dictionary<int, byte[]>();
                for (int i = 0; i < fileNames.Count; i++)
                {
                    string want = fileNames[i].Replace('/', '\\');
                    CabFileInfo f = files.FirstOrDefault(x => x.Path == want);
                    if (f == null) throw new FileNotFoundException("Not in the cabinet: " + fileNames[i]);
                    if (!decoded.ContainsKey(f.Folder)) decoded[f.Folder] = ReadFolder(r, folders[f.Folder], dataReserve);
                    string target = System.IO.Path.Combine(destDirectory ?? "", (destFileNames ?? fileNames)[i].Replace('\\', '/'));
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(target)));
                    File.WriteAllBytes(target, decoded[f.Folder].AsSpan((int)f.Offset, (int)f.Size).ToArray());
                }
            }
        }

        private List<CabFileInfo> ReadFiles(BinaryReader r, out List<(uint start, int blocks, int type)> folders, out int dataReserve)
        {
            if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "MSCF") throw new InvalidDataException("Not a cabinet file: " + FullName);
            r.ReadBytes(12);
            uint filesOffset = r.ReadUInt32();
            r.ReadBytes(6);
            int nFolders = r.ReadUInt16(), nFiles = r.ReadUInt16(), flags = r.ReadUInt16();
            r.ReadBytes(4);
            int folderReserve = 0;
            dataReserve = 0;
            if ((flags & 4) != 0)
            {
                int headerReserve = r.ReadUInt16();
                folderReserve = r.ReadByte();
                dataReserve = r.ReadByte();
                r.ReadBytes(headerReserve);
            }
            folders = new List<(uint, int, int)>();
            for (int i = 0; i < nFolders; i++)
            {
                folders.Add((r.ReadUInt32(), r.ReadUInt16(), r.ReadUInt16()));
                r.ReadBytes(folderReserve);
            }
            r.BaseStream.Position = filesOffset;
            List<CabFileInfo> files = new List<CabFileInfo>();
            for (int i = 0; i < nFiles; i++)
            {
                uint size = r.ReadUInt32(), offset = r.ReadUInt32();
                int folder = r.ReadUInt16();
                r.ReadBytes(6);
                List<byte> name = new List<byte>();
                for (byte b = r.ReadByte(); b != 0; b = r.ReadByte()) name.Add(b);
                files.Add(new CabFileInfo(this, Encoding.UTF8.GetString(name.ToArray()), folder, offset, size));
            }
            return files;
        }

        // Stored or MSZIP blocks. MSZIP keeps the last 32 KB as history: it is fed to the inflater as a stored deflate block first.
        private static byte[] ReadFolder(BinaryReader r, (uint start, int blocks, int type) folder, int dataReserve)
        {
            int type = folder.type & 0x0F;
            // LZX and Quantum folders throw here, unlike DTF, which reads them through the Windows
            // cabinet library.
            if (type > 1) throw new NotSupportedException("Only stored and MSZIP cabinets are supported.");
            r.BaseStream.Position = folder.start;
            MemoryStream output = new MemoryStream();
            for (int i = 0; i < folder.blocks; i++)
            {
                r.ReadUInt32();
                int cb = r.ReadUInt16(), uncomp = r.ReadUInt16();
                r.ReadBytes(dataReserve);
                byte[] payload = r.ReadBytes(cb);
                if (type == 0)
                {
                    output.Write(payload, 0, payload.Length);
                    continue;
                }
                if (payload[0] != 'C' || payload[1] != 'K') throw new InvalidDataException("Bad MSZIP block.");
                int h = (int)Math.Min(output.Length, Block);
                MemoryStream z = new MemoryStream();
                if (h > 0)
                {
                    z.WriteByte(0);
                    z.Write(BitConverter.GetBytes((ushort)h));
                    z.Write(BitConverter.GetBytes((ushort)~h));
                    z.Write(output.GetBuffer(), (int)output.Length - h, h);
                }
                z.Write(payload, 2, payload.Length - 2);
                z.Position = 0;
                byte[] buf = new byte[h + uncomp];
                using (DeflateStream ds = new DeflateStream(z, CompressionMode.Decompress))
                {
                    ds.ReadExactly(buf);
                }
                output.Write(buf, h, uncomp);
            }
            return output.ToArray();
        }
    }
}
