using System;
using System.Collections.Generic;
using System.IO;
using SafeGuard.Utilities.CustomCollections;

namespace VideoClipBuilder.Common
{
    /// <summary>
    /// A class to read or write files in chunks from or to any location
    /// The data is transferred in byte buffers (FileData) of a default size
    /// that may change with the setting of a custom buffer size via SetFileTransferBufferSize.
    /// </summary>
    public class BinaryFileTransfer
    {
        private int _defaultBufferSize;
        public int DefaultBufferSize
        {
            get { return _defaultBufferSize; }
            set { _defaultBufferSize = value; }
        }

        // the timeout for assigned resources for data transfers (memory/files/file handles) while reading or writing data
        private TimeSpan _timeoutSpan;
        public TimeSpan Timeout
        {
            get { return _timeoutSpan; }
            set { _timeoutSpan = value; _timeout.ExpirationTime = value; }
        }
        // a collection of files available for read or write operation
        private Dictionary<string, BinaryFileAccess> _readers = new Dictionary<string, BinaryFileAccess>();
        private Dictionary<string, BinaryFileAccess> _writers = new Dictionary<string, BinaryFileAccess>();

        // timed entries, used for timeout detection
        private TimedHashTable _timeout = new TimedHashTable();

        /// <summary>
        /// a discionary (or array) showing how many bytes the reader has read
        /// use the reader id (file id) to find out the number of bytes
        /// </summary>
        private Dictionary<string, Int64> _reader_bytesread = new Dictionary<string, long>();
        /// <summary>
        /// a discionary (or array) showing how many bytes the writer has written
        /// use the writer id (file id) to find out the number of bytes written
        /// </summary>
        private Dictionary<string, Int64> _writer_bytes_written = new Dictionary<string, long>();
        /// <summary>
        /// A dictionary containing file size by file id (file id to file size)
        /// </summary>
        private Dictionary<string, Int64> _file_size = new Dictionary<string, long>();

        /// <summary>
        /// A dictionary containing file name by file id (file id to file name)
        /// </summary>
        private Dictionary<string, string> _filename = new Dictionary<string, string>();

        /// <summary>
        /// In order to increase the performance when reading or writing files
        /// it is possible to increase the buffer size
        /// </summary>
        private Dictionary<string, int> _buffersize = new Dictionary<string, int>();

        // synchronisation objects
        private object _sync_read = new object();
        private object _sync_write = new object();
        private object _sync_timeout = new object();
        private object _sync_readbytes = new object();
        private object _sync_writebytes = new object();
        private object _sync_file_size = new object();

        public BinaryFileTransfer()
        {
            // A default of 2000 bytes per chunk applies to any id that has no size of its own set
            // through SetFileTransferBufferSize.
            this.DefaultBufferSize = 2000;
            this.Timeout = new TimeSpan(0, 15, 0);
            // An expired id is torn down as both a reader and a writer, because the table does not
            // record which kind of session it belongs to.
            this._timeout.TimeExpired += new TimedHashTable.TimeExpiredDelegate(_timeout_TimeExpired);
        }

        private void _SetFileBufferSize(string fileid, int buffer_size)
        {
            // Zero and negative sizes are ignored, so such an id keeps using DefaultBufferSize.
            if (buffer_size > 0)
            {
                lock (this._sync_read)
                {
                    this._buffersize[fileid] = buffer_size;
                }
            }

        }
        private int _GetFileBufferSize(string fileid)
        {
            int result = this.DefaultBufferSize;

            lock (this._sync_read)
            {
                // An id with no stored size falls back to the default as it is when called, so
                // changing DefaultBufferSize affects later sessions but never a chunk count that
                // was already computed.
                if (this._buffersize.ContainsKey(fileid)) result = this._buffersize[fileid];
            }

            return result;
        }

        private void _SetFileSize(string fileid, Int64 size)
        {
            lock (this._sync_file_size)
            {
                this._file_size[fileid] = size;
            }
        }

        private void _SetFileName(string fileid, string filename)
        {
            lock (this._sync_file_size)
            {
                this._filename[fileid] = filename;
            }
        }


        private Int64 _GetFileSize(string fileid)
        {
            // An unknown id reports a size of 0 instead of failing.
            Int64 result = 0;
            lock (this._sync_file_size)
            {
                if (this._file_size.ContainsKey(fileid)) result = this._file_size[fileid];
            }
            return result;
        }

        private void _IncrementReadBytes(string fileid, int length)
        {
            if (!string.IsNullOrEmpty(fileid))
            {
                lock (this._sync_readbytes)
                {
                    // The counter is created on the first chunk, so the first increment starts
                    // from 0.
                    if (!this._reader_bytesread.ContainsKey(fileid)) this._reader_bytesread[fileid] = 0;
                    this._reader_bytesread[fileid] += length;
                }
            }
        }
        /// <summary>
        /// Returns the number of bytes-read so far for a given transfer iD
        /// </summary>
        /// <param name="fileid">the transfer id</param>
        /// <returns>number of bytes read so far</returns>
        public Int64 GetReadLength(string fileid)
        {
            // An unknown, closed or expired id reads as 0 bytes, the same as a session that has
            // not read anything yet.
            Int64 result = 0;
            if (!string.IsNullOrEmpty(fileid))
            {
                lock (this._sync_readbytes)
                {
                    if (this._reader_bytesread.ContainsKey(fileid))
                    {
                        result = this._reader_bytesread[fileid];
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the number of bytes written so far for a given transfer iD
        /// </summary>
        /// <param name="fileid">the transfer id</param>
        /// <returns>number of bytes written so far</returns>
        public Int64 GetWriteLength(string fileid)
        {
            Int64 result = 0;
            if (!string.IsNullOrEmpty(fileid))
            {
                System.Diagnostics.Debug.WriteLine("GetWriteLength, fileid:" + fileid);
                lock (this._sync_writebytes)
                {
                    if (this._writer_bytes_written.ContainsKey(fileid))
                    {
                        result = this._writer_bytes_written[fileid];
                        System.Diagnostics.Debug.WriteLine("GetWriteLength, length saved : " + result.ToString());
                    }
                    else System.Diagnostics.Debug.WriteLine("fileid not found");
                }
            }
            return result;
        }


        private void _IncrementWriteBytes(string fileid, int length)
        {
            if (!string.IsNullOrEmpty(fileid))
            {
                lock (this._sync_writebytes)
                {
                    if (!this._writer_bytes_written.ContainsKey(fileid)) this._writer_bytes_written[fileid] = 0;
                    this._writer_bytes_written[fileid] += length;
                }
            }
        }

        /// <summary>
        /// Check whether or not the file transfer upload is complete
        /// </summary>
        /// <param name="fileid">the file transfer id</param>
        /// <param name="file_size">the original file size in bytes</param>
        /// <returns>true if the file transfer is complete, else false</returns>
        public bool IsWriteComplete(string fileid, Int64 file_size)
        {
            System.Diagnostics.Debug.WriteLine("Entered IsWriteComplete");
            bool result = false;
            // The comparison is exact, so a writer that was dropped on a write error, on timeout
            // or by CloseWrite reports 0 and is complete only when file_size is 0.
            result = this.GetWriteLength(fileid) == file_size;
            return result;
        }

        /// <summary>
        /// Check whether or not the file transfer download is complete
        /// </summary>
        /// <param name="fileid">the file transfer id</param>
        /// <param name="file_size">the original file size in bytes</param>
        /// <returns>true if the file transfer is complete, else false</returns>
        public bool IsReadComplete(string fileid, Int64 file_size)
        {
            bool result = false;
            // An id that was already removed counts 0 bytes, so this turns true only for a
            // file_size of 0 once the reader has gone.
            result = this.GetReadLength(fileid) == file_size;
            return result;
        }

        private void _timeout_TimeExpired(object sender, TimedHashTable.TimeExpiredEventArgs e)
        {
            // A timeout deletes the partly written target file, unlike a plain CloseWrite, which
            // keeps it.
            this._RemoveRead((string)e.Key);
            this._RemoveWrite((string)e.Key,true);
        }

        /// <summary>
        /// Change the size of the buffer used to transfer the data
        /// </summary>
        /// <param name="fileid">the file transfer id</param>
        /// <param name="buffer_size">the buffer size in bytes</param>
        public void SetFileTransferBufferSize(string fileid, int buffer_size)
        {
            this._SetFileBufferSize(fileid, buffer_size);
        }

        /// <summary>
        /// Called as the first file transfer function for reading data from any location
        /// </summary>
        /// <param name="filename">the file name and path</param>
        /// <returns>a class containing information, file id, buffer size, file size in bytes...</returns>
        public FindFirstInformation ReadFirst(string filename)
        {
            return ReadFirst(filename, string.Empty);
        }

        /// <summary>
        /// Called as the first file transfer function for reading data from any location
        /// </summary>
        /// <param name="filename">the file name and path</param>
        /// <param name="fileid">the file transfer id to be used for this transfer, if empty an automatic id is created</param>
        /// <returns>a class containing information, file id, buffer size, file size in bytes...</returns>
        public FindFirstInformation ReadFirst(string filename, string fileid)
        {
            FindFirstInformation result = new FindFirstInformation();
            result.Success = false;
            result.ErrorMessage = "File Not Found";

            // create a file id for the file end: if not exisitng, use FindFirst's generated one
            if (string.IsNullOrEmpty(fileid)) result.FindID = _GetFileID();
            else
            {
                // A caller-given id already held by an open reader is refused by leaving FindID
                // empty, which takes the "Already Exists" branch below.
                if (!_ReaderIDExists(fileid)) result.FindID = fileid;
                else result.FindID = string.Empty;
            }

            if (!string.IsNullOrEmpty(result.FindID))
            {
                // create new instance to the file io access, returning file id and seek current position
                // returning a id to the call enablind itr to read more later
                BinaryFileAccess read_info = new BinaryFileAccess();
                result.Success = read_info.StartRead(filename);
                if (result.Success)
                {
                    // get the file size of the file to read and store it in the result of this function
                    result.FileSize = read_info.FileSize;
                    // The file size is stored under the id before the first read, so it has to be
                    // dropped again when the session ends.
                    _SetFileSize(result.FindID, result.FileSize);

                    // set the buffer to be used in the Read function
                    read_info.BufferSize = _GetFileBufferSize(result.FindID);

                    // calculate the number of chunks this file will be transferred
                    // the file data read in the data chunks will be saved in the file back to disk
                    result.Chunks = (int)Math.Ceiling((double)result.FileSize / read_info.BufferSize);

                    byte[] data;

                    // the first read operation
                    bool success = read_info.Read(out data);
                    if (success)
                    {
                        result.FileData = data; // the first data readed from the read operation
                        lock (this._sync_read)
                        {
                            // create data structure to handle reading a file for the next operations 
                            this._readers[result.FindID] = read_info;
                        }
                        result.ErrorMessage = string.Empty; // no error message
                        // for the statistics of file transmissions update the number of bytes received
                        this._IncrementReadBytes(result.FindID, result.FileData.Length);
                    }
                    else
                    {
                        result.Success = false;
                        result.ErrorMessage = read_info.ErrorMessage;
                        read_info.StopRead();
                    }

                }
                else
                {
                    result.ErrorMessage = read_info.ErrorMessage;
                }
                // The activity timer also starts for a failed open, so whatever remains under that
                // id, such as the stored file size, is cleared once the timeout expires.
                this._RegisterActivity(result.FindID); // create timeout timer

            }
            else
            {
                result.ErrorMessage = "Invalid File ID. Already Exists";
                result.Success = false;
            }

            return result;
        }

        private void _RegisterActivity(string fileid)
        {
            lock (this._sync_timeout)
            {
                if (!string.IsNullOrEmpty(fileid))
                {
                    // initiaize or update the timeout counter for this file handle
                    this._timeout[fileid] = 0;
                }
            }
        }

        private string _GetFileID()
        {
            // Only the first 8 characters of a new GUID are used, which makes the id short but not
            // guaranteed to be unique.
            return Guid.NewGuid().ToString().Substring(0, 8);
        }

        /// <summary>
        /// Returns the next piece of the data file as part of the transfer process
        /// this chunk will be called until there is no more data in the source file
        /// This call will fail if no file was found until now
        /// </summary>
        /// <returns>a structure containing information about the current status of request and the next data packet</returns>
        public FindNextInformation ReadNext(Int32 chunk_position, string fileid)
        {
            FindNextInformation result = new FindNextInformation();
            result.Success = false;
            result.ErrorMessage = "Request Unknown";

            if (!string.IsNullOrEmpty(fileid))
            {
                BinaryFileAccess read_info = null;
                byte[] data;
                lock (this._sync_read)
                {
                    if (this._readers.ContainsKey(fileid))
                    {
                        read_info = this._readers[fileid];
                    }
                }
                if (read_info != null)
                {
                    // now read the next chunk of file data
                    if (chunk_position == -1) result.Success = read_info.Read(out data);
                    else result.Success = read_info.Read(chunk_position, out data);

                    if (result.Success)
                    {
                        result.FileData = data;
                        result.Success = true;
                        result.ErrorMessage = string.Empty;
                        // for the statistics of file transmissions update the number of bytes received
                        this._IncrementReadBytes(fileid, result.FileData.Length);
                    }
                    else
                    {
                        // no more data available for read operation, release the file read handles and object
                        result.ErrorMessage = read_info.ErrorMessage;
                        // Reaching the end of the file and a read error both come back as failure,
                        // and either one removes the reader, so any further ReadNext answers
                        // "Request Unknown".
                        _RemoveRead(fileid);
                    }
                }
            }
            else
            {
                result.ErrorMessage = "File ID Missing";
            }
            // This also runs for an unknown or empty id; _RegisterActivity ignores the empty one.
            _RegisterActivity(fileid); // create timeout timer
            return result;
        }

        /// <summary>
        /// Returns the next piece of the data file as part of the transfer process
        /// this chunk will be called until there is no more data in the source file
        /// </summary>
        /// <returns>a structure containing information about the current status of request and the next data packet</returns>
        public FindNextInformation ReadNext(string fileid)
        {
            return this.ReadNext(-1, fileid);

        }

        private void _RemoveRead(string fileid)
        {
            if (!string.IsNullOrEmpty(fileid))
            {
                BinaryFileAccess current;
                lock (this._sync_read)
                {
                    if (this._readers.ContainsKey(fileid))
                    {
                        current = this._readers[fileid];
                        // The handle is stopped while the lock is still held, so another thread
                        // cannot fetch this reader between StopRead and its removal.
                        current.StopRead();
                        this._readers.Remove(fileid);
                    }
                    if (this._buffersize.ContainsKey(fileid)) this._buffersize.Remove(fileid);
                }
                lock (this._sync_readbytes)
                {
                    if (this._reader_bytesread.ContainsKey(fileid)) this._reader_bytesread.Remove(fileid);
                }
                lock (this._sync_file_size)
                {
                    if (this._file_size.ContainsKey(fileid)) this._file_size.Remove(fileid);
                }
            }
        }

        private void _RemoveWrite(string fileid, bool delete)
        {
            if (!string.IsNullOrEmpty(fileid))
            {
                BinaryFileAccess current;
                lock (this._sync_write)
                {
                    if (this._writers.ContainsKey(fileid))
                    {
                        current = this._writers[fileid];
                        current.StopWrite();
                        this._writers.Remove(fileid);
                    }
                }
                // File size and file name entries are shared with readers that use the same id, so
                // closing a writer also clears a reader's stored size.
                lock (this._sync_writebytes)
                {
                    if (this._writer_bytes_written.ContainsKey(fileid)) this._writer_bytes_written.Remove(fileid);
                }
                lock (this._sync_file_size)
                {
                    if (this._file_size.ContainsKey(fileid)) this._file_size.Remove(fileid);
                    if(this._filename.ContainsKey(fileid))
                    {
                        if(delete)
                        {
                            // The file is only deleted when delete is set, as on a timeout or a
                            // failed chunk; otherwise the partial file stays on disk.
                            if (!string.IsNullOrEmpty(this._filename[fileid]))
                            {
                                if(File.Exists(this._filename[fileid]))
                                {
                                    try
                                    {
                                        File.Delete(this._filename[fileid]);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }

                            }

                        }
                        this._filename.Remove(fileid);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the first data block to  a given file name on disk
        /// </summary>
        /// <param name="filename">the data file to be written to</param>
        /// <param name="data">the data block to be sent</param>
        /// <param name="overwrite">this parameter specifies whether or not the file should be overwritten</param>
        /// <returns>a structure with information about the status of the request, buffer size, file id...</returns>
        public FindFirstInformation WriteFirst(string filename, byte[] data, bool overwrite)
        {
            return this.WriteFirst(filename, data, overwrite, string.Empty);
        }

        /// <summary>
        /// Writes the first data block to a given file name on disk
        /// </summary>
        /// <param name="filename">the data file to be written to</param>
        /// <param name="data">the data block to be sent</param>
        /// <param name="overwrite">this parameter specifies whether or not the file should be overwritten</param>
        /// <param name="fileid">the id of this file transfer session to be used in every write call, if empty an id is created</param>
        /// <returns>a structure with information about the status of the request, buffer size, file id...</returns>
        public FindFirstInformation WriteFirst(string filename, byte[] data, bool overwrite, string fileid)
        {
            return this.WriteFirst(filename, data, overwrite, fileid, 0);
        }

        /// <summary>
        /// Writes the first data block to a given file name on disk
        /// </summary>
        /// <param name="filename">the data file to be written to</param>
        /// <param name="data">the data block to be sent</param>
        /// <param name="overwrite">this parameter specifies whether or not the file should be overwritten</param>
        /// <param name="fileid">the id of this file transfer session to be used in every write call, if empty an id is created</param>
        /// <param name="file_size">the total size of the file to be transferred</param>
        /// <returns>a structure with information about the status of the request, buffer size, file id...</returns>
        public FindFirstInformation WriteFirst(string filename, byte[] data, bool overwrite, string fileid, Int64 file_size)
        {
            FindFirstInformation result = new FindFirstInformation();
            result.Success = false;
            // An empty FileData stops callers that treat this result like a ReadFirst result from
            // getting null.
            result.FileData = new byte[0];
            // store the original file size in the result of this function
            result.FileSize = file_size;
            // create a file id for the file end: if not exisitng, use FindFirst's generated one
            if (string.IsNullOrEmpty(fileid)) result.FindID = _GetFileID();
            else
            {
                if (!this._WriterIDExists(fileid)) result.FindID = fileid;
                else result.FindID = string.Empty;
            }

            if (!string.IsNullOrEmpty(result.FindID))
            {
                // create new instance to the file io access, returning file id and seek current position
                // returning a id to the call enablind itr to write more later
                BinaryFileAccess write_info = new BinaryFileAccess();
                result.Success = write_info.StartWrite(filename, overwrite);
                if (!result.Success)
                {
                    result.ErrorMessage = write_info.ErrorMessage;
                    write_info.StopWrite();
                }
                else
                {
                    lock (this._sync_write)
                    {
                        // create data structure to handle writing a file for the next operations 
                        this._writers[result.FindID] = write_info;
                    }
                    // The name is stored first, so a failed first chunk, like a later timeout,
                    // deletes the file by this name.
                    this._SetFileName(result.FindID, filename);
                    // write the first file data operation
                    FindNextInformation next_info = this.WriteNext(result.FindID, data);
                    result.Success = next_info.Success;
                    if (!result.Success) result.ErrorMessage = next_info.ErrorMessage;
                    else
                    {
                        // The size is stored only after the first chunk succeeds.
                        this._SetFileSize(result.FindID, file_size);
                    }
                }
                this._RegisterActivity(result.FindID); // create timeout timer

            }
            else
            {
                result.ErrorMessage = "Invalid File ID. Already Exists";
                result.Success = false;
            }

            return result;
        }

        private bool _ReaderIDExists(string fileid)
        {
            bool result = false;
            lock (this._sync_read)
            {
                result = this._readers.ContainsKey(fileid);
            }
            return result;
        }
        private bool _WriterIDExists(string fileid)
        {
            bool result = false;
            lock (this._sync_write)
            {
                result = this._writers.ContainsKey(fileid);
            }
            return result;
        }

        /// <summary>
        /// Writes the data block to a given file name on disk
        /// 
        /// </summary>
        /// <param name="fileid">the id of the current write session as the file will be written in chunks</param>
        /// <param name="data">the data to be written in this step (chunk)</param>
        /// <returns>a structure with information about the status of the write request</returns>
        public FindNextInformation WriteNext(string fileid, byte[] data)
        {
            FindNextInformation result = new FindNextInformation();
            result.Success = false;
            result.ErrorMessage = "Request Unknown";

            if (!string.IsNullOrEmpty(fileid))
            {
                BinaryFileAccess write_info = null;
                lock (this._sync_write)
                {
                    if (this._writers.ContainsKey(fileid))
                    {
                        write_info = this._writers[fileid];
                    }
                }
                if (write_info != null)
                {
                    // Each chunk is appended in the order the calls arrive, and no chunk index is
                    // checked, so callers must send the chunks strictly in sequence.
                    result.Success = write_info.Write(data);
                    if (!result.Success)
                    {
                        result.ErrorMessage = write_info.ErrorMessage;
                        // something is wrong, the file transfer will not work with this handle, remove it and stop the transfer
                        _RemoveWrite(fileid, true);
                    }
                    else
                    {
                        // for the statistics of file transmissions update the number of bytes received
                        result.ErrorMessage = string.Empty;
                        // The count is of bytes actually handed over to the writer, and it is what
                        // IsWriteComplete compares against the expected size.
                        this._IncrementWriteBytes(fileid, data.Length);
                    }
                }
                else
                {
                    result.ErrorMessage = "File Transfer id not found, " + fileid;
                }
                _RegisterActivity(fileid); // create timeout timer
            }
            else result.ErrorMessage = "File ID Missing";
            return result;
        }

        /// <summary>
        /// Closes the file transfer id opened as inbound connection
        /// This call may be made whether or not the operational is finished or not to force a timeout
        /// </summary>
        /// <param name="fileid">the file transfer id of the file open for reading</param>
        public void CloseRead(string fileid)
        {
            if (!string.IsNullOrEmpty(fileid))
            {
                this._RemoveRead(fileid);
                // Registering activity after the removal restarts the timer for this id, and the
                // expiry handler later runs the removal again, which does nothing on an id that is
                // already gone.
                this._RegisterActivity(fileid);
            }

        }

        /// <summary>
        /// Closes the file transfer id opened as outbound connection
        /// This call may be made whether or not the operational is finished or not to force a timeout
        /// </summary>
        /// <param name="fileid">the file transfer id of the file open for writing</param>
        public void CloseWrite(string fileid)
        {
            // An explicit close keeps the written file; only a timeout or a write failure deletes
            // it.
            this.CloseWrite(fileid, false);
        }

        /// <summary>
        /// Closes the file transfer id opened as outbound connection
        /// This call may be made whether or not the operational is finished or not to force a timeout
        /// </summary>
        /// <param name="fileid">the file transfer id of the file open for writing</param>
        /// <param name="delete">specifies whether or not the file should be deleted</param>
        public void CloseWrite(string fileid, bool delete)
        {
            if (!string.IsNullOrEmpty(fileid))
            {
                this._RemoveWrite(fileid,delete);
                this._RegisterActivity(fileid);
            }
        }


    }

}
