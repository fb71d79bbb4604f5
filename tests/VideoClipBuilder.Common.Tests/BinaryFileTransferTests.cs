/*
 * Tests BinaryFileTransfer's chunked download and upload against real files in a temporary folder,
 * plus one BinaryFileAccess write to a full device. Each test starts a transfer with ReadFirst or
 * WriteFirst and passes the returned FindID to every later call. The upload tests share the Upload
 * helper, which sends the same 4500 bytes in three pieces.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace VideoClipBuilder.Common.Tests
{
    public class BinaryFileTransferTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, and
        /// Dispose deletes that folder with everything left in it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "vcb-" + Guid.NewGuid().ToString("N"));
        private readonly byte[] _content = new byte[4500];

        public BinaryFileTransferTests()
        {
            Directory.CreateDirectory(_folder);
            // The fixed seed gives the same 4500 bytes on every run.
            new Random(7).NextBytes(_content);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string WriteSource()
        {
            string path = Path.Combine(_folder, "source.bin");
            File.WriteAllBytes(path, _content);
            return path;
        }

        [Fact]
        public void Download_ReadsTheFileBackInChunks()
        {
            BinaryFileTransfer transfer = new BinaryFileTransfer();
            FindFirstInformation first = transfer.ReadFirst(WriteSource());
            Assert.True(first.Success);
            Assert.Equal(4500, first.FileSize);
            // The assertions expect 2000-byte chunks. 4500 bytes split into 2000 + 2000 + 500,
            // which makes three chunks.
            Assert.Equal(3, first.Chunks);

            MemoryStream received = new MemoryStream();
            received.Write(first.FileData, 0, first.FileData.Length);
            FindNextInformation next;
            // The first chunk came with ReadFirst. ReadNext then returns the rest, and an empty
            // FileData marks the end of the file.
            while ((next = transfer.ReadNext(first.FindID)).FileData.Length > 0)
            {
                Assert.True(next.Success);
                received.Write(next.FileData, 0, next.FileData.Length);
            }
            Assert.Equal(_content, received.ToArray());
            Assert.Equal(4500, transfer.GetReadLength(first.FindID));
            Assert.True(transfer.IsReadComplete(first.FindID, 4500));

            // Chunk index 1 covers bytes 2000 to 3999, which is the same slice that
            // Skip(2000).Take(2000) takes.
            FindNextInformation chunk = transfer.ReadNext(1, first.FindID);
            Assert.True(chunk.Success);
            Assert.Equal(_content.Skip(2000).Take(2000).ToArray(), chunk.FileData);

            // After CloseRead the id is forgotten: its length reads as 0 and ReadNext answers
            // "Request Unknown".
            transfer.CloseRead(first.FindID);
            Assert.Equal(0, transfer.GetReadLength(first.FindID));
            next = transfer.ReadNext(first.FindID);
            Assert.False(next.Success);
            Assert.Equal("Request Unknown", next.ErrorMessage);
        }

        [Fact]
        public void Download_RefusesAMissingFileAndAnOpenId()
        {
            BinaryFileTransfer transfer = new BinaryFileTransfer();
            FindFirstInformation missing = transfer.ReadFirst(Path.Combine(_folder, "none.bin"));
            Assert.False(missing.Success);
            Assert.Equal("File Not Found", missing.ErrorMessage);

            string source = WriteSource();
            Assert.True(transfer.ReadFirst(source, "job1").Success);
            // Reusing an id that still has an open read is refused, even for the same file.
            FindFirstInformation again = transfer.ReadFirst(source, "job1");
            Assert.False(again.Success);
            Assert.Equal("Invalid File ID. Already Exists", again.ErrorMessage);
        }

        private string Upload(BinaryFileTransfer transfer, string target)
        {
            // The empty id leaves the transfer to return its own FindID. With the full size
            // declared as 4500, the write counts as complete only after the third piece brings the
            // total to 4500.
            FindFirstInformation first = transfer.WriteFirst(target, _content.Take(2000).ToArray(), false, string.Empty, _content.Length);
            Assert.True(first.Success);
            Assert.False(transfer.IsWriteComplete(first.FindID, _content.Length));
            Assert.True(transfer.WriteNext(first.FindID, _content.Skip(2000).Take(2000).ToArray()).Success);
            Assert.True(transfer.WriteNext(first.FindID, _content.Skip(4000).ToArray()).Success);
            Assert.True(transfer.IsWriteComplete(first.FindID, _content.Length));
            return first.FindID;
        }

        [Fact]
        public void Upload_RebuildsTheFileAndCloseWriteKeepsOrDeletesIt()
        {
            BinaryFileTransfer transfer = new BinaryFileTransfer();
            string kept = Path.Combine(_folder, "kept.bin");
            transfer.CloseWrite(Upload(transfer, kept));
            Assert.Equal(_content, File.ReadAllBytes(kept));

            string dropped = Path.Combine(_folder, "dropped.bin");
            // CloseWrite with true removes the uploaded file, while the call above without the
            // flag keeps it.
            transfer.CloseWrite(Upload(transfer, dropped), true);
            Assert.False(File.Exists(dropped));
        }

        [Fact]
        public void Upload_FailsOnAnExistingFileWithoutOverwrite()
        {
            BinaryFileTransfer transfer = new BinaryFileTransfer();
            // Without overwrite, an existing target makes WriteFirst fail, and the file keeps its
            // old bytes.
            FindFirstInformation first = transfer.WriteFirst(WriteSource(), new byte[] { 1 }, false);
            Assert.False(first.Success);
            Assert.Equal(_content, File.ReadAllBytes(Path.Combine(_folder, "source.bin")));
        }

        [Fact]
        public void Write_FailsOnAFullDiskAtTheChunk()
        {
            BinaryFileAccess writer = new BinaryFileAccess();
            // On Linux /dev/full opens but fails every write as a full disk. StartWrite therefore
            // succeeds and the first Write reports the failure.
            Assert.True(writer.StartWrite("/dev/full", true));
            Assert.False(writer.Write(new byte[] { 1, 2, 3 }));
            writer.StopWrite();
        }

        [Fact]
        public void IdleUpload_IsDroppedAfterTimeoutAndItsPartialFileDeleted()
        {
            BinaryFileTransfer transfer = new BinaryFileTransfer();
            // Only 3 of the declared 4500 bytes are sent, so the upload stays incomplete and goes
            // idle. The 300 ms timeout then drops it, and the loop below waits up to 100 × 50 ms
            // for the partial file to disappear.
            transfer.Timeout = TimeSpan.FromMilliseconds(300);
            string target = Path.Combine(_folder, "partial.bin");
            FindFirstInformation first = transfer.WriteFirst(target, new byte[] { 1, 2, 3 }, false, "idle", 4500);
            Assert.True(first.Success);
            Assert.True(File.Exists(target));

            for (int i = 0; i < 100 && File.Exists(target); i++) Thread.Sleep(50);
            Assert.False(File.Exists(target));
            Assert.Equal(0, transfer.GetWriteLength("idle"));
            Assert.False(transfer.WriteNext("idle", new byte[] { 4 }).Success);
        }
    }
}
