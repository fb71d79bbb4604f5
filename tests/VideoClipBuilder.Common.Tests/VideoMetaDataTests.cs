/*
 * Writes minimal MP4 files into a temporary folder of its own and checks that VideoMetaData stores
 * a file ID in them and reads it back. Box builds a box from a big-endian size and a
 * four-character type, and WriteMinimalMp4 joins ftyp, moov holding mvhd, and mdat. xUnit builds a
 * new instance for each test, so every test gets a fresh folder from the constructor, and Dispose
 * deletes it with its contents.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace VideoClipBuilder.Common.Tests
{
    public class VideoMetaDataTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "vcb-" + Guid.NewGuid().ToString("N"));

        public VideoMetaDataTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static byte[] Box(string type, params byte[][] parts)
        {
            MemoryStream body = new MemoryStream();
            foreach (byte[] part in parts) body.Write(part, 0, part.Length);
            // Size counts the 8-byte header plus the body; reversing turns BitConverter's
            // little-endian bytes into big-endian order on little-endian machines, so a 16-byte
            // body gives 00 00 00 18.
            byte[] size = BitConverter.GetBytes(8 + (int)body.Length);
            Array.Reverse(size);
            MemoryStream box = new MemoryStream();
            box.Write(size, 0, 4);
            box.Write(Encoding.ASCII.GetBytes(type), 0, 4);
            body.WriteTo(box);
            return box.ToArray();
        }

        // the smallest MP4 that TagLib opens: ftyp, moov holding an mvhd, and mdat
        private string WriteMinimalMp4(string name)
        {
            byte[] mvhd = new byte[100];
            mvhd[14] = 0x03; mvhd[15] = 0xE8;   // time scale 1000, the rest left at zero
            byte[] file = Concat(
                Box("ftyp", Encoding.ASCII.GetBytes("isom"), new byte[4], Encoding.ASCII.GetBytes("isommp41")),
                Box("moov", Box("mvhd", mvhd)),
                Box("mdat", new byte[16]));
            string path = Path.Combine(_folder, name);
            File.WriteAllBytes(path, file);
            return path;
        }

        private static byte[] Concat(params byte[][] parts)
        {
            MemoryStream all = new MemoryStream();
            foreach (byte[] part in parts) all.Write(part, 0, part.Length);
            return all.ToArray();
        }

        [Fact]
        public void FileId_IsWrittenIntoAndReadBackFromAnMp4()
        {
            // An upper-case .MP4 extension is accepted.
            string path = WriteMinimalMp4("clip.MP4");
            VideoMetaData meta = new VideoMetaData();
            Assert.True(meta.SetFileID(path, "a1b2c3d4"));

            string fileid;
            Assert.True(new VideoMetaData().GetFileID(path, out fileid));
            Assert.Equal("a1b2c3d4", fileid);
        }

        [Fact]
        public void FileId_IsRefusedForAnotherExtensionOrAnEmptyIdAndNotFoundWhereNoneIsSet()
        {
            string mp4 = WriteMinimalMp4("clip.mp4");
            string other = WriteMinimalMp4("clip.mov");
            VideoMetaData meta = new VideoMetaData();
            string fileid;

            // A fresh mp4 holds no ID, so reading fails; the .mov file is refused for both calls
            // with an empty out value, and an empty ID is not written.
            Assert.False(meta.GetFileID(mp4, out fileid));
            Assert.False(meta.SetFileID(other, "a1b2c3d4"));
            Assert.False(meta.GetFileID(other, out fileid));
            Assert.Equal(string.Empty, fileid);
            Assert.False(meta.SetFileID(mp4, string.Empty));
        }
    }
}
