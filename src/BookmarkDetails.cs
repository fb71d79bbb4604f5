/*
 * Holds one bookmarked camera clip and can be stored with both data-contract and binary
 * serialization: its connection details, zero-based camera index, start and end times, notes, a
 * snapshot kept as BMP bytes, layout parameters kept as a byte array, and a Hashtable of extra
 * options. Read-only Display properties turn these fields into text, and GetCaptionText and
 * GetDefaulVideoFileName build on them. The option get/set pairs create the Hashtable on first
 * use, because an instance built by deserialization does not run the constructor. Only RequestMode
 * and RequestProgress raise PropertyChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace VideoClipBuilder.Common
{
	[Serializable()]
	[DataContract()]
	public class BookmarkDetails : INotifyPropertyChanged
	{
		#region Properties

		[DataMember()]
		public string ID { get; set; }
		/// <summary>
		/// Each get decodes a new BitmapImage from ImageData, and each set encodes the value again
		/// as BMP. A null value, or one that is not a BitmapSource, leaves ImageData null. The
		/// image is stored only through ImageData, since this property is not a DataMember.
		/// </summary>
		public ImageSource Snapshot
		{
            get { return Load(ImageData); }
            set { ImageData = Save(value as BitmapSource); }
		}
        [DataMember()]
        public SafeGuard.Server.Divis.DivisHighLevelAPI.ConnectionParameters ConnectionInformation { get; set; }
		[DataMember()]
		public string CameraName { get; set; }
		/// <summary>
		/// Falls back to the one-based number, so an unnamed camera with CameraNumber 2 shows as
		/// "Camera 3".
		/// </summary>
		public string DisplayCameraname
		{
			get
			{
                if (!String.IsNullOrEmpty(CameraName))
                    return CameraName;
                else
                    return "Camera " + DisplayCameraNumber;
			}
		}
        /// <summary>
        /// Takes the first non-empty value in this order: site name, serial number, IP address,
        /// then the video clip server's IP. It returns an empty string if ConnectionInformation is
        /// null or all of these are empty.
        /// </summary>
        public string DisplaySiteName
        {
            get
            {
                string displaysiteinfo = String.Empty;

                if (ConnectionInformation != null)
                {
                    if (!String.IsNullOrEmpty(ConnectionInformation.SiteName))
                        displaysiteinfo = ConnectionInformation.SiteName;
                    else if (!String.IsNullOrEmpty(ConnectionInformation.SerialNumber))
                    {
                        displaysiteinfo = ConnectionInformation.SerialNumber;
                    }
                    else if (!String.IsNullOrEmpty(ConnectionInformation.IPAddress))
                    {
                        displaysiteinfo = ConnectionInformation.IPAddress;
                        // The loopback address is replaced by the overlay IP from OtherData, but
                        // only if one has been stored.
                        if (ConnectionInformation.IPAddress == "127.0.0.1")
                        {
                            if (GetOverlayIPAddress() != string.Empty)
                                displaysiteinfo = GetOverlayIPAddress();
                        }
                    }
                    else if (ConnectionInformation.VideoClipServer != null)
                    {
                        if (!String.IsNullOrEmpty(ConnectionInformation.VideoClipServer.IPAddress))
                            displaysiteinfo = ConnectionInformation.VideoClipServer.IPAddress;
                    }
                }

                return displaysiteinfo;
            }
        }
        [DataMember()]
        public int CameraNumber { get; set; }
        /// <summary>
        /// CameraNumber is zero-based, and every displayed number and file name uses this one-based
        /// value.
        /// </summary>
        public int DisplayCameraNumber
        {
            get
            {
                return CameraNumber + 1;
            }
        }
        [DataMember()]
        public DateTime StartDate { get; set; }
        [DataMember()]
        public string Notes { get; set; }
        public string DisplayStartDate
        {
            get
            {
                // The date part shows the abbreviated weekday, month and day with the year, and
                // TIME_FORMAT adds 24-hour time with milliseconds.
                return StartDate.ToString("ddd, MMM dd, yyyy") + ", " + StartDate.ToString(TIME_FORMAT);
            }
        }
        public string DisplayStartDateOnly
        {
            get
            {
                return StartDate.ToString("ddd, MMM dd, yyyy");
            }
        }
        public string DisplayStartTimeOnly
        {
            get
            {
                return StartDate.ToString(TIME_FORMAT);
            }
        }
        [DataMember()]
		public DateTime EndDate { get; set; }
        public string DisplayEndDate
        {
            get
            {
                return EndDate.ToString("ddd, MMM dd, yyyy") + " , " + EndDate.ToString(TIME_FORMAT);
            }
        }
        public string DisplayEndDateOnly
        {
            get
            {
                return EndDate.ToString("ddd, MMM dd, yyyy");
            }
        }
        public string DisplayEndTimeOnly
        {
            get
            {
                return EndDate.ToString(TIME_FORMAT);
            }
        }
        #region Generated in Client Code

        /// <summary>
        /// Reads and writes the custom-layout flag in OtherData without raising PropertyChanged.
        /// Setting it to false also resets skip frames to 0.
        /// </summary>
        public bool DisplayCustomLayout
        { get { return HasCustomLayout(); } set { SetUseCustomLayout(value); } }

        private string _RequestMode = string.Empty;
        public string RequestMode
		{
			get
			{
				return _RequestMode;
			}
			set
			{
                // Raises PropertyChanged only when the value really changes, so setting the same
                // mode again notifies nobody.
                if (value != _RequestMode)
                {
                    _RequestMode = value;
                    this.NotifyPropertyChanged("RequestMode");
                }
			}
		}

        private int _RequestProgress = 0;
        public int RequestProgress
        {
            get
            {
                return _RequestProgress;
            }
            set
            {
                if (value != _RequestProgress)
                {
                    _RequestProgress = value;
                    this.NotifyPropertyChanged("RequestProgress");
                }
            }
        }
        #endregion

        [DataMember()]
		public string Message { get; set; }


        /// <summary>
        /// BMP-encoded snapshot. Save leaves the stream position at the end, so Load seeks back to
        /// the start before it decodes.
        /// </summary>
        [DataMember()]
        public MemoryStream ImageData { get; set; }

        /// <summary>
        /// An empty array makes GetImageLayoutParameters return null.
        /// </summary>
        [DataMember()]
        public byte[] ImageLayoutData { get; set; }//serialized ImageLayoutParameters

        [DataMember()]
        public VideoBuildParameters BuildParameters { get; set; }

        /// <summary>
        /// Marking the backing field NonSerialized keeps subscribers out of binary serialization of
        /// the bookmark.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        
        /// <summary>
        /// Keys are the OTHER_DATA_ constants, with boxed bool, int or string values. Each getter
        /// casts directly, so a stored value of another type throws InvalidCastException.
        /// </summary>
        [DataMember()]
        public Hashtable OtherData { get; set; }

		#endregion
		#region Constructor
        private const string TIME_FORMAT = "HH:mm:ss.fff";
        private const string OTHER_DATA_DOWNLOAD_CONCURRENT = "downloadconcurrent";
        private const string OTHER_DATA_SKIPFRAMES = "skipframes";
        private const string OTHER_DATA_USECUSTOMLAYOUT = "usercustomlayout";
        
        private const string OTHER_DATA_OVERLAY_IPADDRESS = "overipaddr";
        
        /// <summary>
        /// Setting Snapshot to null leaves ImageData null. SetImageLayoutParameters runs after
        /// ImageLayoutData has been set, so a new bookmark always holds serialized default layout
        /// parameters and GetCaptionText can read them.
        /// </summary>
        public BookmarkDetails()
        {
            ID = _CreateNewID();
            RequestProgress = 0;
            Snapshot = null;
            CameraName = string.Empty;
            CameraNumber = 0;
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            ImageLayoutData = new byte[0];
            this.BuildParameters = new VideoBuildParameters();
            ImageLayoutParameters p = new ImageLayoutParameters();
            SetImageLayoutParameters(p);
            _InitOtherData();
        }

        private void _InitOtherData()
        {
            if (OtherData == null)
                OtherData = new Hashtable();
        }

        public void SetDownloadConcurrent(bool concurrent)
        {
            _InitOtherData();
            OtherData[OTHER_DATA_DOWNLOAD_CONCURRENT] = concurrent;
        }

        /// <summary>
        /// Returns false when the option has never been set.
        /// </summary>
        public bool GetDownloadConcurrent()
        {
            bool result = false;
            _InitOtherData();
            if (OtherData.ContainsKey(OTHER_DATA_DOWNLOAD_CONCURRENT))
                result = (bool)OtherData[OTHER_DATA_DOWNLOAD_CONCURRENT];

            return result;
        }

        /// <summary>
        /// Returns 0 when the option has never been set.
        /// </summary>
        public int GetSkipFrames()
        {
            int skip = 0;
            _InitOtherData();
            if (OtherData.ContainsKey(OTHER_DATA_SKIPFRAMES))
                skip = (int)OtherData[OTHER_DATA_SKIPFRAMES];

            return skip;
        }

        public void SetSkipFrames(int skip)
        {
            _InitOtherData();
            OtherData[OTHER_DATA_SKIPFRAMES] = skip;
        }

        public void SetOverlayIPAddress(string ipaddress)
        {
            _InitOtherData();
            OtherData[OTHER_DATA_OVERLAY_IPADDRESS] = ipaddress;
        }
        /// <summary>
        /// Returns an empty string when no overlay address is stored, and DisplaySiteName checks
        /// for exactly that value.
        /// </summary>
        public string GetOverlayIPAddress()
        {
            string ipaddress = string.Empty;
            _InitOtherData();
            if (OtherData.ContainsKey(OTHER_DATA_OVERLAY_IPADDRESS))
                ipaddress = (string)OtherData[OTHER_DATA_OVERLAY_IPADDRESS];

            return ipaddress;
        }
        /// <summary>
        /// Keeps the first eight hexadecimal characters of the GUID's hyphenated form, which is its
        /// first group.
        /// </summary>
        private string _CreateNewID()
        {
            return Guid.NewGuid().ToString().Substring(0, 8);
        }

        public bool HasCustomLayout()
        {
            bool custom = false;
            _InitOtherData();
            if (OtherData.ContainsKey(OTHER_DATA_USECUSTOMLAYOUT))
                custom = (bool)OtherData[OTHER_DATA_USECUSTOMLAYOUT];

            return custom;
        }

        /// <summary>
        /// Turning the custom layout off also stores 0 skip frames, so GetSkipFrames returns 0
        /// until it is set again.
        /// </summary>
        public void SetUseCustomLayout(bool custom)
        {
            _InitOtherData();
            OtherData[OTHER_DATA_USECUSTOMLAYOUT] = custom;
            if (!custom)
            {
                OtherData[OTHER_DATA_SKIPFRAMES] = 0;
            }
        }

        public void CreateNewID()
        {
            this.ID = _CreateNewID();
        }



        /// <summary>
        /// Returns null when ImageLayoutData is empty. Otherwise it reads the bytes back with the
        /// same Serialize helper that SetImageLayoutParameters uses, and casts the result.
        /// </summary>
        public ImageLayoutParameters GetImageLayoutParameters()
        {
            ImageLayoutParameters ilp = null;
            if (this.ImageLayoutData.Length > 0)
            {
                SafeGuard.Utilities.XML.Binary.Serialize oDeserialize = new SafeGuard.Utilities.XML.Binary.Serialize();
                ilp = (ImageLayoutParameters)oDeserialize.FromArray(this.ImageLayoutData);
            }
            return ilp;
        }

        public void SetImageLayoutParameters(ImageLayoutParameters ilp)
        {
            SafeGuard.Utilities.XML.Binary.Serialize oSerialize = new SafeGuard.Utilities.XML.Binary.Serialize();
            this.ImageLayoutData = oSerialize.ToArray(ilp);
        }

        /// <summary>
        /// Encodes as a single-frame BMP and returns null for a null source. The returned stream is
        /// left positioned at its end.
        /// </summary>
        private MemoryStream Save(BitmapSource bitmapSource)
        {
            MemoryStream ms = null;
            if (bitmapSource != null)
            {
                ms = new MemoryStream();
                BmpBitmapEncoder encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
                encoder.Save(ms);
                ms.Flush();
            }
            return ms;
        }

        /// <summary>
        /// CacheOption OnLoad makes EndInit read all pixels at once, so the image does not depend
        /// on the stream afterwards. Seeking to the start is needed because the stream may still be
        /// at the end after Save.
        /// </summary>
        private BitmapSource Load(MemoryStream ms)
        {
            BitmapImage bitmapSource = null;

            if (ms != null)
            {		
	            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
	            bitmapSource = new BitmapImage();
	            bitmapSource.CacheOption = BitmapCacheOption.OnLoad;
	            ms.Seek(0, SeekOrigin.Begin);
	            bitmapSource.BeginInit();
	            bitmapSource.StreamSource = ms;
	            bitmapSource.EndInit();
            }
            return bitmapSource;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Builds a name such as "[CAM1] Loading Dock &lt;start date&gt; [id].mp4". A camera name
        /// like "Loading Dock North" is cut to its first 12 characters, "Loading Dock". Invalid
        /// characters, such as the colons in the time, are removed last.
        /// </summary>
        public string GetDefaulVideoFileName()
        {
            string cameraname = this.DisplayCameraname;
            string result = "[CAM" + this.DisplayCameraNumber + "] " + (String.IsNullOrEmpty(cameraname) ? String.Empty : (cameraname.Length > 12) ? cameraname.Substring(0, 12) : cameraname) + " " + this.DisplayStartDate + " [" + this.ID + "].mp4";

            return SafeGuard.Utilities.File.FileTools.RemoveInvalidFileNameChars(result);
        }
        /// <summary>
        /// Returns Caption array based on settings
        /// </summary>
        /// <returns></returns>
        public string[] GetCaptionText()
        {
            // Needs ImageLayoutData to hold serialized parameters, because an empty array gives
            // null here.
            ImageLayoutParameters imagelayoutparameters = this.GetImageLayoutParameters();

            List<string> lines = new List<string>();

            string siteinfo = string.Empty;
            if (imagelayoutparameters.ShowSiteName)
                siteinfo = this.DisplaySiteName;

            string displaycameranumber = "Cam#" + this.DisplayCameraNumber;
            string displayCameraname = this.DisplayCameraname;

            string line1 = string.Empty;
            line1 = (imagelayoutparameters.ShowCameraName ? displayCameraname : string.Empty)
                + ((imagelayoutparameters.ShowCameraName && imagelayoutparameters.ShowSiteName) ? ", " : string.Empty)
                + (imagelayoutparameters.ShowSiteName ? siteinfo : string.Empty);
            if (imagelayoutparameters.ShowCameraNumber)
            {
                line1 =
                    displaycameranumber +
                    (!String.IsNullOrEmpty(line1) ? ", " : string.Empty) + line1;
            }

            lines.Add(line1);

            lines.Add(this.DisplayStartDate);


            if (!String.IsNullOrEmpty(this.Notes) && imagelayoutparameters.ShowNotes)
            {
                lines.Add(this.Notes);
            }

            string[] result = new string[lines.Count];
            lines.CopyTo(result);
            // Index 1 is always the date line, because line1 and the date are always added first.
            if (!imagelayoutparameters.ShowDateTime)
                result[1] = string.Empty;

            //removed empty lines
            List<string> caption = new List<string>();
            // Moves the non-empty lines to the front in order, then pads with empty strings back
            // to the original count.
            for (int i = 0; i < result.Length; i++)
            {
                if (!String.IsNullOrEmpty(result[i]))
                    caption.Add(result[i]);
            }
            for (int i = caption.Count; i < result.Length; i++)
            {
                caption.Add(String.Empty);
            }
            // Removes one trailing empty entry. For example, ["", date, notes] compacts to [date,
            // notes, ""] and becomes [date, notes]. The result therefore has two entries, or three
            // when the first line, the date and the notes are all non-empty.
            if (caption.Count > 2)
            {
                if (String.IsNullOrEmpty(caption[1]))
                    caption.RemoveAt(1);
                else if (String.IsNullOrEmpty(caption[2]))
                    caption.RemoveAt(2);
            }
            result = new string[caption.Count];
            caption.CopyTo(result);
            return result;
        }
        #endregion
    }
}
