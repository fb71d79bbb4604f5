using System;
using TagLib;

namespace VideoClipBuilder.Common
{
    /// <summary>
    /// Read and write video tag information into video files
    /// The tag permits data exchange with external files, programs or web systems
    /// </summary>
    public class VideoMetaData
    {
        /// <summary>
        /// Reads the video identifiyng it even if the file name changes
        /// to identify equal video files with a single, unique identifier
        /// </summary>
        /// <param name="path">path to the file location</param>
        /// <param name="fileid">a variable to gather the file id</param>
        /// <returns>true if a file id was found that equals the one stored in the file</returns>
        public bool GetFileID(String path, out string fileid)
        {
            fileid = String.Empty;
            bool result = false;
            // Only paths ending in .mp4 are tried, compared without regard to case; any other file
            // returns false with an empty id.
            if (path.ToLower().EndsWith(".mp4"))
            {
                try
                {
                    using (File f = File.Create(path))
                    {
                        fileid = f.Tag.Comment;     // the comment tag holds the file id
                        result = !String.IsNullOrEmpty(fileid);
                    }
                }
                catch (CorruptFileException)
                {
                }
                catch (Exception)
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the video identifiyng it even if the file name changes
        /// to identify equal video files with a single, unique identifier
        /// </summary>
        /// <param name="path">path to the file location</param>
        /// <param name="fileid">sets the new file id</param>
        /// <returns>true if a file id could has been written into the video file</returns>
        public bool SetFileID(String path, string fileid)
        {
            bool result = false;
            // An empty id is rejected, so this method cannot be used to clear the comment tag.
            if (path.ToLower().EndsWith(".mp4") && !String.IsNullOrEmpty(fileid))
            {
                try
                {
                    using (File f = File.Create(path))
                    {
                        // Whatever comment the file already holds is replaced by the id.
                        f.Tag.Comment = fileid;     // the comment tag holds the file id
                        f.Save();
                    }
                    result = true;
                }
                catch (CorruptFileException)
                {
                }
                catch (Exception)
                {
                }
            }
            return result;

        }

    }
}
