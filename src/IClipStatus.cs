/*
 * Declares the WCF service contract a client uses to drive a DVR-style server: clip build
 * submission and progress, clock setting, chunked file reads and writes, user accounts, bookmarks
 * and per-camera settings. Each method marked OperationContract becomes a remote operation, and
 * the interface also extends IServiceContractBase. Chunked transfers run as a sequence: a First
 * call returns a FindFirstInformation carrying FileSize, Chunks and FindID, and Next calls pass
 * that id back to continue the transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using SafeGuard.WCF;
using VideoClipBuilder.Common.UserInformation;

namespace VideoClipBuilder.Common
{
    /// <summary>
    /// ServiceContract exposes the interface to WCF, but only members also marked OperationContract
    /// appear on the wire, so a new method added without that attribute cannot be called remotely.
    /// </summary>
    [ServiceContract]
    public interface IClipStatus:IServiceContractBase
    {
        [OperationContract]
        void ProgressUpdate(ProgressDetails progress);
        [OperationContract]
        ProgressDetails GetStatus(string build_id);
        [OperationContract]
        bool SubmitBuild(byte[] build_params);
        [OperationContract]
        string[] GetStatusList();
        [OperationContract]
        string ExecuteFile(string filename);
        [OperationContract]
        int GetVNCPort();
        [OperationContract]
        bool SetDVRTime(DateTime date_time);
        /// <summary>
        /// Performs the same clock change as SetDVRTime, but takes the date and time as separate
        /// plain integers instead of one DateTime value.
        /// </summary>
        [OperationContract]
        bool SetDVRTimeEx(int year, int month, int day, int hour, int minute, int second);
        [OperationContract]
        DateTime GetDVRTime();
        [OperationContract]
        int[] GetDVRTimeEx();

        [OperationContract]
        bool ShutDownServer();

        /// <summary>
        /// Starts a chunked read; the FindID in the returned object is the argument that the string
        /// overload of ReadFileNext expects.
        /// </summary>
        [OperationContract]
        FindFirstInformation ReadFileFirst(string filename, string optional_fileid);
        [OperationContract]
        FindNextInformation ReadFileNext(string find_id);
        [OperationContract]
        bool IsReadComplete(string fileid, Int64 file_size);
        [OperationContract]
        long GetReadLength(string fileid);
        [OperationContract]
        void CloseRead(string fileid);
        /// <summary>
        /// WCF requires every operation name in a contract to be unique, so this overload of
        /// ReadFileNext is published as ReadFileNextByChunk, and clients generated from the service
        /// metadata see that name instead of the C# overload.
        /// </summary>
        [OperationContract(Name = "ReadFileNextByChunk")]
        FindNextInformation ReadFileNext(int chunk_position, string fileid);
        [OperationContract]
        void SetFileTransferBufferSize(string fileid, int buffer_size);
        /// <summary>
        /// Starts a chunked write with a first block of data and the total file_size, and the
        /// returned FindID is what WriteFileNext takes for each later block.
        /// </summary>
        [OperationContract]
        FindFirstInformation WriteFileFirst(string filename, byte[] data, bool overwrite, string optional_fileid, Int64 file_size);
        [OperationContract]
        FindNextInformation WriteFileNext(string find_id, byte[] data);
        [OperationContract]
        bool IsWriteComplete(string fileid, Int64 file_size);
        [OperationContract]
        long GetWriteLength(string fileid);
        [OperationContract]
        void CloseWrite(string fileid, bool delete);
        [OperationContract]
        bool UserManagemenIsAuthorizedForSettings(string username, string password);
        [OperationContract]
        bool UserManagemenIsAuthorizedForPTZ(string username, string password);
        [OperationContract]
        bool UserManagemenIsAuthorizedForSearch(string username, string password);
        [OperationContract]
        List<UserInfo> UserManagementGetUsers();
        [OperationContract]
        bool UserManagementAdd(UserInfo user_info);
        [OperationContract]
        bool UserManagementDelete(string username);
        /// <summary>
        /// Out parameters travel back in the reply message, so the caller receives the index and
        /// UserInfo alongside the bool, and that index is the kind of value UserManagementUpdate
        /// takes.
        /// </summary>
        [OperationContract]
        bool UserManagementExists(string name, out int index, out UserInfo userinfo);
        [OperationContract]
        bool UserManagementUpdate(int index, UserInfo user_info);
        [OperationContract]
        BookmarkDetails GetBookmark(string id);
        [OperationContract]
        void DeleteBookmark(string id);
        [OperationContract]
        bool RestartDVRMain();
        [OperationContract]
        bool SetCameraName(int camera_number, string name);

        [OperationContract]
        int GetServerVersion();

        /// <summary>
        /// This is interfaced as a new method to order to not break backward compatibility.
        /// DVRPlayback6700 is the oldest version that depends on DVR Main Version.
        /// </summary>
        [OperationContract]
        int GetServerVersionMinor();

        [OperationContract]
        bool SetCameraEnabledStatus(bool[] status);
        [OperationContract]
        bool[] GetCameraEnabledStatus();
        [OperationContract]
        int GetMaximumSupportedCameras();
        [OperationContract]
        string[] GetSupportedPTZCameraTypes();
        [OperationContract]
        bool GetPTZTypeInformation(int type_index, out PTZCameraTypeParameters type_param);
        [OperationContract]
        bool GetCameraPTZInformation(int camera, out PTZCameraTypeParameters ptz_params);
        [OperationContract]
        bool SetCameraPTZInformation(int camera, PTZCameraTypeParameters ptz_params);
        [OperationContract]
        bool[] GetCameraOutputStatus(string display);
        [OperationContract]
        bool SetCameraOutputStatus(bool[] visible, string display);
        [OperationContract]
        bool[] GetVideoLossAlertStatus();
        [OperationContract]
        bool SetVideoLossAlertStatus(bool[] enabled);
        [OperationContract]
        int[] GetCameraFrameRate();
        [OperationContract]
        bool SetCameraFrameRate(int[] frame_rate);
        [OperationContract]
        int[] GetCameraResolution();
        [OperationContract]
        bool SetCameraResolution(int[] resolution);
		[OperationContract]
        byte[] GetSystemInformation();
        [OperationContract]
        string[] GetFiles();
        [OperationContract]
        bool DeleteFile(string filename);
        [OperationContract]
        bool CopyDebugLogs();
        [OperationContract]
        bool DeleteDebugLogs();
        /// <summary>
        /// Takes an offset in hours, the same kind of argument that the CamerasWithVideoLossEx
        /// summary describes.
        /// </summary>
        [OperationContract]
        bool RecordingExistsFromOffset(int hour_offset);

        /// <summary>
        /// This function has been replaced by CamerasWithVideoLossEx.
        /// </summary>
        [OperationContract]
        int[] CamerasWithVideoLoss();
        
        /// <summary>
        /// This is used to check camera loss. Pass "0" to check for current camera loss. 
        /// Pass the offset in hours from current time that you want to check.
        /// </summary>
        [OperationContract]
        int[] CamerasWithVideoLossEx(int hour_offset);

        [OperationContract]
        string[] GetCameraNames();
        [OperationContract]
        bool GetServerDebugStatus();
        /// <summary>
        /// Takes no argument and returns nothing, so a caller that needs the resulting state has to
        /// query GetServerDebugStatus afterward.
        /// </summary>
        [OperationContract]
        void ToggleServerDebugStatus();
    }
}
