// Stand-in: replaces the connection data of SafeGuard.Server.Divis.DivisHighLevelAPI from the
// maker's library; only ConnectionParameters is called.
using System;
using System.Runtime.Serialization;

namespace SafeGuard.Server.Divis
{
    public class DivisHighLevelAPI
    {
        /// <summary>
        /// Where a DVR's video clip server listens.
        /// </summary>
        [Serializable]
        [DataContract]
        public class VideoClipServerParameters
        {
            [DataMember]
            public string IPAddress { get; set; }
            [DataMember]
            public int Port { get; set; }
            [DataMember]
            public string ServiceName { get; set; }
        }

        /// <summary>
        /// Names a DVR site and where its servers are.
        /// </summary>
        [Serializable]
        [DataContract]
        public class ConnectionParameters
        {
            public ConnectionParameters()
            {
                VideoClipServer = new VideoClipServerParameters();
            }

            [DataMember]
            public string SiteName { get; set; }
            [DataMember]
            public string SerialNumber { get; set; }
            [DataMember]
            public string IPAddress { get; set; }
            [DataMember]
            public VideoClipServerParameters VideoClipServer { get; set; }
        }
    }
}
