namespace VideoClipBuilder.Common
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Contains the first iinformation of an operation that involves chunking of data
    /// </summary>
    /// <remarks>
    /// The FindFirstInformation class inherits the FindNextInformation class because
    /// the find first operations are expected to return the first chunk of data with
    /// some additional information which is required for the find next operation.
    /// Most likely the call that generates the FindFirstInformation object will have
    /// a counterpart method that requires the find information as a parameter so that by reading
    /// the FindFirstInformation.FindID property, the caller may be able to use the find id to 
    /// call the subsequent Find Next operations a.k.a find next operation. 
    /// In a client or caller perspective, during the Find First call, supply any optional data
    /// using the C.data Property, -- so it will be passed to you as well.
    /// </remarks>
    [DataContract]
    public class FindFirstInformation : FindNextInformation
    {
        /// <summary>
        /// The DataContract serializer uses member names on the wire, so renaming a DataMember
        /// property breaks existing clients.
        /// </summary>
        private Int64 _filesize;
        private int _chunks;
        private string _findid;

        /// <summary>
        /// Specifies the total size of the objected to be fetched (in bytes).
        /// </summary>
        [DataMember]
        public Int64 FileSize
        {
            get { return _filesize; }
            set { _filesize = value; }
        }

        /// <summary>
        /// Specifies the number of chunks that is required to fetch the serverobject (file). 
        /// </summary>
        [DataMember]
        public int Chunks
        {
            get { return _chunks; }
            set { _chunks = value; }
        }

        /// <summary>
        /// Specifies a unique identifier of the operation. The client or caller would need this
        /// identifier in order to perform Find Next operations.
        /// </summary>
        [DataMember]
        public string FindID
        {
            get { return _findid; }
            set { _findid = value; }
        }
    }
}
