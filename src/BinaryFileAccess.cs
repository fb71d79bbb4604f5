using System;
using System.IO;

namespace VideoClipBuilder.Common
{
    /// <summary>
    /// Handles the reading and writing of files using a chunk of bytes
    /// </summary>
    public class BinaryFileAccess
    {
        /// <summary>
        /// Binary File reader stream
        /// </summary>
        FileStream _filereader_stream;

        /// <summary>
        /// Binary File writer stream
        /// </summary>
        FileStream _filewriter_stream;

        /// <summary>
        /// Binary Reader
        /// </summary>
        BinaryReader _binary_reader;

        /// <summary>
        /// Binary Writer
        /// </summary>
        BinaryWriter _binary_writer;

        /// <summary>
        /// Number of bytes per read/write
        /// </summary>
        public int BufferSize { get; set; }

        /// <summary>
        /// Total File size
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// Error Message
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Default Constructor
        /// </summary>
        public BinaryFileAccess()
        {
            // Chunk size for both Read overloads. Chunk offsets in Read(chunk_position) depend on
            // it, so keep it fixed while a file is open.
            BufferSize = 2000;
        }

        /// <summary>
        /// Starts the reading given a filename <br />
        /// returns true if successfull
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool StartRead(string filename)
        {
            bool status = false;

            // ErrorMessage is set only on failure and never cleared, so it is meaningful only
            // after a false return. When the file is missing, FileSize keeps its earlier value.
            if (File.Exists(filename))
            {
                try
                {
                    _filereader_stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    _binary_reader = new BinaryReader(_filereader_stream);
                    FileSize = _filereader_stream.Length;
                    status = true;
                }
                catch (Exception ex)
                {
                    FileSize = 0;
                    status = false;
                    ErrorMessage = ex.Message;
                }
            }
            else
            {
                ErrorMessage = "File Not Found";
            }

            return status;
        }

        /// <summary>
        /// Starts the Writing, passing the filename <br />
        /// If the file exist, returns false <br />
        /// returns true if ok
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool StartWrite(string filename)
        {
            return StartWrite(filename, false);
        }

        /// <summary>
        /// Starts the write
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <param name="overwrite">Whether to overwrite the file if it already exist</param>
        /// <returns>bool</returns>
        public bool StartWrite(string filename, bool overwrite)
        {
            bool status = false;
            // With CreateNew the open throws an IOException if the file exists, which the general
            // catch turns into false; Create truncates an existing file instead.
            FileMode file_mode = FileMode.CreateNew;

            if (overwrite)
                file_mode = FileMode.Create;

            try
            {
                _filewriter_stream = new FileStream(filename, file_mode, FileAccess.Write);
                _binary_writer = new BinaryWriter(_filewriter_stream);
                status = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                status = false;
                ErrorMessage = ex.Message;
            }
            catch (Exception ex)
            {
                status = false;
                ErrorMessage = ex.Message;
            }

            return status;
        }

        /// <summary>
        /// Read the next chunk of file
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Read(out byte[] data)
        {
            bool status = false;
            data = new byte[0];

            try
            {
                // The last chunk may be shorter than BufferSize, and at end of file this returns
                // true with an empty array, so callers detect the end by data.Length. A 4500-byte
                // file reads as 2000, 2000, 500, then 0.
                data = _binary_reader.ReadBytes(BufferSize);
                status = true;
            }
            catch (Exception ex)
            {
                status = false;
                ErrorMessage = ex.Message;
            }

            return status;
        }

        public bool Read(int chunk_position, out byte[] data)
        {
            bool status = false;
            data = new byte[0];

            try
            {
                // The long cast keeps large chunk numbers from overflowing int; chunk 3 at the
                // 2000-byte default starts at byte 6000. A negative position fails, and one past
                // the end returns true with an empty array.
                _binary_reader.BaseStream.Position = (long)chunk_position * BufferSize;//new position
                data = _binary_reader.ReadBytes(BufferSize);
                status = true;
            }
            catch (Exception ex)
            {
                status = false;
                ErrorMessage = ex.Message;
            }

            return status;
        }

        /// <summary>
        /// Writes the data to the file
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Write(byte[] data)
        {
            bool status = false;

            try
            {
                _binary_writer.Write(data);
                // Flushed at once, so a full disk fails this chunk instead of a silent close.
                _binary_writer.Flush();
                status = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                status = false;
                ErrorMessage = ex.Message;
            }
            catch (Exception ex)
            {
                status = false;
                ErrorMessage = ex.Message;
            }

            return status;
        }

        /// <summary>
        /// Stops Reading
        /// </summary>
        public void StopRead()
        {
            try
            {
                // Closing the reader also closes the stream, and a second Close is allowed. Any
                // exception, including one from calling this before a successful StartRead, is
                // ignored.
                _binary_reader.Close();
                _filereader_stream.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stops Writing
        /// </summary>
        public void StopWrite()
        {
            try
            {
                _binary_writer.Close();
                _filewriter_stream.Close();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }
    }


}
