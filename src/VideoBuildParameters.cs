using System;

namespace VideoClipBuilder.Common
{
    /// <summary>
    /// A class of parameters that the object will be passed to the other objects... Should help streamline code and reduce unnecessary code.
    /// </summary>
    [Serializable()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class VideoBuildParameters
    {
        /// <summary>
        /// Only members marked DataMember travel with DataContractSerializer. That serializer also
        /// runs no constructor or field initializer, so the three unmarked prefixes come back null
        /// by that route. The Serializable path keeps every field.
        /// </summary>
        private bool showInterface;

        private string outputPath;

        private string outputFilename;

        private bool enableLogging;

        /// <summary>
        /// These are defaults, used until overridden through the matching properties.
        /// </summary>
        private string APPDATA_STORAGE_APPNAME = "Video Clip Server Requests";
        private string STORAGE_KEY_BUILDPARAMS = "bookmark";
        private string BUILDSERVER_SERVICENAME = "WCFCLIPSERVER";
        /// <summary>
        /// The prefix and postfix together name temporary build files, for example "sg_vbuild_"
        /// plus a name plus ".tmp".
        /// </summary>
        private string BUILDFILENAME_PREFIX = "sg_vbuild_";
        private string BUILDFILENAME_POSTFIX = ".tmp";
        private string SEARCHFRAMESTEMPFOLDER_PREFIX = "sgframes_";

        /// <summary>
        /// Creates a new instance of the VideoBuildParameters class.
        /// </summary>
        public VideoBuildParameters()
        {
            // Output path and filename have no default and stay null until set.
            this.EnableLogging = false;
            this.ShowInterface = false;
        }

        #region Public Data Members

        /// <summary>
        /// Gets or sets the application name to retreive building parameters.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationNameKey
        {
            get
            {
                return this.APPDATA_STORAGE_APPNAME;
            }
            set
            {
                this.APPDATA_STORAGE_APPNAME = value;
            }
        }

        /// <summary>
        /// Gets or sets the xml storage key for the building parameters.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BuildParamsRetreivalKey
        {
            get
            {
                return this.STORAGE_KEY_BUILDPARAMS;
            }
            set
            {
                this.STORAGE_KEY_BUILDPARAMS = value;
            }
        }

        /// <summary>
        /// Gets or sets the build server service name for the building parameters.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BuildServerServiceName
        {
            get
            {
                return this.BUILDSERVER_SERVICENAME;
            }
            set
            {
                this.BUILDSERVER_SERVICENAME = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to show the main form.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ShowInterface
        {
            get
            {
                return this.showInterface;
            }
            set
            {
                this.showInterface = value;
            }
        }

        /// <summary>
        /// Gets or sets the build folder output path.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OutputPath
        {
            get
            {
                return this.outputPath;
            }
            set
            {
                this.outputPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the output filename for the resultant video file.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OutputFilename
        {
            get
            {
                return this.outputFilename;
            }
            set
            {
                this.outputFilename = value;
            }
        }

        /// <summary>
        /// Gets or sets the value to indicate whether to create a log for the object.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableLogging
        {
            get
            {
                return this.enableLogging;
            }
            set
            {
                this.enableLogging = value;
            }
        }

        /// <summary>
        /// Gets or sets the file name prefix to use for building files and folders.
        /// </summary>
        public string BuildFilenamePrefix
        {
            get
            {
                return this.BUILDFILENAME_PREFIX;
            }
            set
            {
                this.BUILDFILENAME_PREFIX = value;
            }
        }

        /// <summary>
        /// Gets or sets the file name postfix to use for building files and folders.
        /// </summary>
        public string BuildFilenamePostFix
        {
            get
            {
                return this.BUILDFILENAME_POSTFIX;
            }
            set
            {
                this.BUILDFILENAME_POSTFIX = value;
            }
        }

        /// <summary>
        /// Gets or sets the folder prefix for storing search frames waiting to be built.
        /// </summary>
        public string SearchFramesTempFolderPrefix
        {
            get
            {
                return this.SEARCHFRAMESTEMPFOLDER_PREFIX;
            }
            set
            {
                this.SEARCHFRAMESTEMPFOLDER_PREFIX = value;
            }
        }
        #endregion Public Data Members

    }
}
