// Stand-in for the DVR's video clip server, for the user management dialog and its tests:
// serves IClipStatus over net.tcp on loopback and keeps the DVR's users in memory. Only the five
// user operations that UserManagementForm calls do work; every other operation is refused.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using VideoClipBuilder.Common;
using VideoClipBuilder.Common.UserInformation;

namespace ClipServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ClipServerStandIn : IClipStatus
    {
        private readonly List<UserInfo> _users = new List<UserInfo>();

        public ClipServerStandIn()
        {
            _users.Add(NewUser("admin", UserLevel.Admin, true));
            _users.Add(NewUser("mpt", UserLevel.Admin, false));
        }

        private static UserInfo NewUser(string name, UserLevel level, bool default_user)
        {
            UserInfo user = new UserInfo();
            user.Name = name;
            user.Password = name;
            user.Level = level;
            user.DefaultUser = default_user;
            user.SetCameraPermission(-1, true);
            return user;
        }

        /// <summary>
        /// Serves a new stand-in at net.tcp://127.0.0.1:port/service_name.
        /// </summary>
        public static ServiceHost Open(int port, string service_name)
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
            ServiceHost host = new ServiceHost(new ClipServerStandIn());
            host.AddServiceEndpoint(typeof(IClipStatus), binding, "net.tcp://127.0.0.1:" + port + "/" + service_name);
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: ClipServer.exe PORT [SERVICENAME]");
                return;
            }
            string service_name = args.Length > 1 ? args[1] : new VideoBuildParameters().BuildServerServiceName;
            Open(int.Parse(args[0]), service_name);
            Console.WriteLine("clip server stand-in listening on net.tcp://127.0.0.1:" + args[0] + "/" + service_name);
            Thread.Sleep(Timeout.Infinite);
        }

        private int IndexOf(string name)
        {
            return _users.FindIndex(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public List<UserInfo> UserManagementGetUsers()
        {
            return new List<UserInfo>(_users);
        }

        public bool UserManagementAdd(UserInfo user_info)
        {
            if (IndexOf(user_info.Name) > -1) return false;
            _users.Add(user_info);
            return true;
        }

        public bool UserManagementDelete(string username)
        {
            int index = IndexOf(username);
            if (index < 0) return false;
            _users.RemoveAt(index);
            return true;
        }

        public bool UserManagementExists(string name, out int index, out UserInfo userinfo)
        {
            index = IndexOf(name);
            userinfo = index > -1 ? _users[index] : null;
            return index > -1;
        }

        public bool UserManagementUpdate(int index, UserInfo user_info)
        {
            if (index < 0 || index >= _users.Count) return false;
            _users[index] = user_info;
            return true;
        }

        // no job in this library calls these
        public void ProgressUpdate(ProgressDetails progress) => throw new NotSupportedException();
        public ProgressDetails GetStatus(string build_id) => throw new NotSupportedException();
        public bool SubmitBuild(byte[] build_params) => throw new NotSupportedException();
        public string[] GetStatusList() => throw new NotSupportedException();
        public string ExecuteFile(string filename) => throw new NotSupportedException();
        public int GetVNCPort() => throw new NotSupportedException();
        public bool SetDVRTime(DateTime date_time) => throw new NotSupportedException();
        public bool SetDVRTimeEx(int year, int month, int day, int hour, int minute, int second) => throw new NotSupportedException();
        public DateTime GetDVRTime() => throw new NotSupportedException();
        public int[] GetDVRTimeEx() => throw new NotSupportedException();
        public bool ShutDownServer() => throw new NotSupportedException();
        public FindFirstInformation ReadFileFirst(string filename, string optional_fileid) => throw new NotSupportedException();
        public FindNextInformation ReadFileNext(string find_id) => throw new NotSupportedException();
        public bool IsReadComplete(string fileid, Int64 file_size) => throw new NotSupportedException();
        public long GetReadLength(string fileid) => throw new NotSupportedException();
        public void CloseRead(string fileid) => throw new NotSupportedException();
        public FindNextInformation ReadFileNext(int chunk_position, string fileid) => throw new NotSupportedException();
        public void SetFileTransferBufferSize(string fileid, int buffer_size) => throw new NotSupportedException();
        public FindFirstInformation WriteFileFirst(string filename, byte[] data, bool overwrite, string optional_fileid, Int64 file_size) => throw new NotSupportedException();
        public FindNextInformation WriteFileNext(string find_id, byte[] data) => throw new NotSupportedException();
        public bool IsWriteComplete(string fileid, Int64 file_size) => throw new NotSupportedException();
        public long GetWriteLength(string fileid) => throw new NotSupportedException();
        public void CloseWrite(string fileid, bool delete) => throw new NotSupportedException();
        public bool UserManagemenIsAuthorizedForSettings(string username, string password) => throw new NotSupportedException();
        public bool UserManagemenIsAuthorizedForPTZ(string username, string password) => throw new NotSupportedException();
        public bool UserManagemenIsAuthorizedForSearch(string username, string password) => throw new NotSupportedException();
        public BookmarkDetails GetBookmark(string id) => throw new NotSupportedException();
        public void DeleteBookmark(string id) => throw new NotSupportedException();
        public bool RestartDVRMain() => throw new NotSupportedException();
        public bool SetCameraName(int camera_number, string name) => throw new NotSupportedException();
        public int GetServerVersion() => throw new NotSupportedException();
        public int GetServerVersionMinor() => throw new NotSupportedException();
        public bool SetCameraEnabledStatus(bool[] status) => throw new NotSupportedException();
        public bool[] GetCameraEnabledStatus() => throw new NotSupportedException();
        public int GetMaximumSupportedCameras() => throw new NotSupportedException();
        public string[] GetSupportedPTZCameraTypes() => throw new NotSupportedException();
        public bool GetPTZTypeInformation(int type_index, out PTZCameraTypeParameters type_param) => throw new NotSupportedException();
        public bool GetCameraPTZInformation(int camera, out PTZCameraTypeParameters ptz_params) => throw new NotSupportedException();
        public bool SetCameraPTZInformation(int camera, PTZCameraTypeParameters ptz_params) => throw new NotSupportedException();
        public bool[] GetCameraOutputStatus(string display) => throw new NotSupportedException();
        public bool SetCameraOutputStatus(bool[] visible, string display) => throw new NotSupportedException();
        public bool[] GetVideoLossAlertStatus() => throw new NotSupportedException();
        public bool SetVideoLossAlertStatus(bool[] enabled) => throw new NotSupportedException();
        public int[] GetCameraFrameRate() => throw new NotSupportedException();
        public bool SetCameraFrameRate(int[] frame_rate) => throw new NotSupportedException();
        public int[] GetCameraResolution() => throw new NotSupportedException();
        public bool SetCameraResolution(int[] resolution) => throw new NotSupportedException();
        public byte[] GetSystemInformation() => throw new NotSupportedException();
        public string[] GetFiles() => throw new NotSupportedException();
        public bool DeleteFile(string filename) => throw new NotSupportedException();
        public bool CopyDebugLogs() => throw new NotSupportedException();
        public bool DeleteDebugLogs() => throw new NotSupportedException();
        public bool RecordingExistsFromOffset(int hour_offset) => throw new NotSupportedException();
        public int[] CamerasWithVideoLoss() => throw new NotSupportedException();
        public int[] CamerasWithVideoLossEx(int hour_offset) => throw new NotSupportedException();
        public string[] GetCameraNames() => throw new NotSupportedException();
        public bool GetServerDebugStatus() => throw new NotSupportedException();
        public void ToggleServerDebugStatus() => throw new NotSupportedException();
    }
}
