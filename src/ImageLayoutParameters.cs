namespace VideoClipBuilder.Common
{
    using System;
    using System.Drawing;

    using SafeGuard.Utilities.UI.Graphics.ImageCaptioning;

    /// <summary>
    /// Contains the layout information for the image corresponding to the clip.
    /// </summary>
    [Serializable]
    public class ImageLayoutParameters
    {
        private bool _overlay;
        private int _image_quality;
        private bool _show_date_time;
        private bool _show_notes;
        private bool _show_camera_name;
        private bool _show_camera_number;
        private bool _show_site_name;
        /// <summary>
        /// Stays non-null after construction because the constructor assigns a new instance, unless
        /// a caller sets it to null.
        /// </summary>
        private ImageCaptionParameters _caption;
        /// <summary>
        /// Size is a struct, so the getter hands back a copy. Change the resolution by assigning a
        /// new Size, not by editing the returned value.
        /// </summary>
        private Size _frame_resolution;

        public bool Overlay
        {
            get { return _overlay; }
            set { _overlay = value; }
        }

        /// <summary>
        /// Defines the quality of the image being captured.
        /// </summary>
        public int ImageQuality
        {
            get { return _image_quality; }
            set { _image_quality = value; }
        }

        /// <summary>
        /// Boolean value indicating if date/time is to be shown.
        /// </summary>
        public bool ShowDateTime
        {
            get { return _show_date_time; }
            set { _show_date_time = value; }
        }

        /// <summary>
        /// Boolean value indicating if notes are to be shown.
        /// </summary>
        public bool ShowNotes
        {
            get { return _show_notes; }
            set { _show_notes = value; }
        }

        /// <summary>
        /// Boolean value indicating if camera name is to be shown.
        /// </summary>
        public bool ShowCameraName
        {
            get { return _show_camera_name; }
            set { _show_camera_name = value; }
        }

        /// <summary>
        /// Boolean value indicating if camera number is to be shown.
        /// </summary>
        public bool ShowCameraNumber
        {
            get { return _show_camera_number; }
            set { _show_camera_number = value; }
        }

        /// <summary>
        /// Boolean value indicating if site name is to be shown.
        /// </summary>
        public bool ShowSiteName
        {
            get { return _show_site_name; }
            set { _show_site_name = value; }
        }

        /// <summary>
        /// Caption controls parameters.
        /// </summary>
        public ImageCaptionParameters Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// Resolution of the image.
        /// </summary>
        public Size FrameResolution
        {
            get { return _frame_resolution; }
            set { _frame_resolution = value; }
        }

        /// <summary>
        /// Constructor. Initializes defaults.
        /// </summary>
        public ImageLayoutParameters()
        {
            // A fresh instance overlays the captions and shows every field (date/time, notes,
            // camera name, camera number, site name). Callers only switch off what they don't
            // want.
            Overlay = true;
            Caption = new ImageCaptionParameters();
            // Full quality is the default; this class does not check the range.
            ImageQuality = 100;
            ShowDateTime = true;
            ShowNotes = true;
            ShowCameraName = true;
            ShowSiteName = true;
            ShowCameraNumber = true;
            // Same as default(Size), so this line only makes the 0 by 0 starting value explicit.
            FrameResolution = new Size(0, 0);
        }
    }
}
