// Stand-in for nsoftware IPWorks ZIP (not served): zip reading and writing for Zip and Jar, on SharpZipLib (password = ZipCrypto).
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace nsoftware.IPWorksZip
{
    internal static class ZipIO
    {
        internal static List<(string name, long ticks)> Scan(string archive)
        {
            var list = new List<(string, long)>();
            using (ZipFile zf = new ZipFile(archive))
            {
                foreach (ZipEntry e in zf)
                {
                    if (e.IsFile) list.Add((e.Name, e.DateTime.Ticks));
                }
            }
            return list;
        }

        internal static void Create(string archive, List<(string src, string name)> files, int level, string password)
        {
            using (ZipOutputStream zos = new ZipOutputStream(File.Create(archive)))
            {
                zos.SetLevel(Math.Clamp(level, 0, 9));
                if (!string.IsNullOrEmpty(password)) zos.Password = password;
                foreach (var (src, name) in files)
                {
                    zos.PutNextEntry(new ZipEntry(name) { DateTime = File.GetLastWriteTime(src), Size = new FileInfo(src).Length });
                    using (FileStream fs = File.OpenRead(src))
                    {
                        fs.CopyTo(zos);
                    }
                    zos.CloseEntry();
                }
            }
        }

        internal static void Append(string archive, List<(string src, string name)> files, string password)
        {
            using (ZipFile zf = new ZipFile(archive))
            {
                if (!string.IsNullOrEmpty(password)) zf.Password = password;
                zf.BeginUpdate();
                foreach (var (src, name) in files) zf.Add(src, name);
                zf.CommitUpdate();
            }
        }

        internal static void Delete(string archive, string name)
        {
            using (ZipFile zf = new ZipFile(archive))
            {
                ZipEntry e = zf.GetEntry(name);
                if (e == null) return;
                zf.BeginUpdate();
                zf.Delete(e);
                zf.CommitUpdate();
            }
        }

        // A wrong or missing password on an encrypted entry gives 105 (checked by the library, by a failed unpacking, then by the CRC).
        internal static void Extract(string archive, string password, List<(string name, string target)> plan, Func<int, string, bool> fail)
        {
            using (ZipFile zf = new ZipFile(archive))
            {
                if (!string.IsNullOrEmpty(password)) zf.Password = password;
                foreach (var (name, target) in plan)
                {
                    ZipEntry e = zf.GetEntry(name);
                    MemoryStream ms = new MemoryStream();
                    try
                    {
                        using (Stream s = zf.GetInputStream(e))
                        {
                            s.CopyTo(ms);
                        }
                    }
                    catch (Exception) when (e.IsCrypted)
                    {
                        fail(Work.InvalidPassword, "Invalid password: " + name);
                        continue;
                    }
                    Crc32 crc = new Crc32();
                    crc.Update(new ArraySegment<byte>(ms.GetBuffer(), 0, (int)ms.Length));
                    if (e.IsCrypted && e.HasCrc && crc.Value != e.Crc && fail(Work.InvalidPassword, "Invalid password: " + name)) continue;
                    ms.Position = 0;
                    Work.Save(target, ms);
                }
            }
        }
    }
}
