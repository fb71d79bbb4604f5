// Stand-in: replaces SafeGuard.WCF.Utilities.WCFClientHelper<T> from the maker's library,
// with only the members that UserManagementForm calls.
using System;
using System.ServiceModel;
using System.Xml;

namespace SafeGuard.WCF.Utilities
{
    /// <summary>
    /// A WCF client of the service T at net.tcp://IPAddress:Port/ServiceName.
    /// </summary>
    public class WCFClientHelper<T> where T : class
    {
        private ChannelFactory<T> _factory;

        public WCFClientHelper()
        {
            MaximumMessageSize = 65536;
        }

        public string IPAddress { get; set; }
        public int Port { get; set; }
        public string ServiceName { get; set; }
        public int MaximumMessageSize { get; set; }

        /// <summary>
        /// The channel opened by the last successful IsConnected().
        /// </summary>
        public T TheService { get; private set; }

        /// <summary>
        /// Opens a new channel; false when the server can't be reached. A new one each time, since under
        /// Mono a channel whose server has gone stays Opened.
        /// </summary>
        public bool IsConnected()
        {
            _Close();
            try
            {
                NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
                binding.MaxReceivedMessageSize = MaximumMessageSize;
                binding.MaxBufferSize = MaximumMessageSize;
                binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
                _factory = new ChannelFactory<T>(binding,
                    new EndpointAddress("net.tcp://" + IPAddress + ":" + Port + "/" + ServiceName));
                T service = _factory.CreateChannel();
                ((ICommunicationObject)service).Open();
                TheService = service;
                return true;
            }
            catch (Exception)
            {
                _Close();
                return false;
            }
        }

        private void _Close()
        {
            ICommunicationObject channel = TheService as ICommunicationObject;
            TheService = null;
            if (channel != null) channel.Abort();
            if (_factory != null) _factory.Abort();
            _factory = null;
        }
    }
}
