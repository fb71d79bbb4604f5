/*
 * Serializable data-contract record of a job's progress, identified by ID. It holds both an item
 * percentage and an overall percentage, completed and success flags, a status message, a
 * byte-sized mode and the output video file name.
 */
using System;
using System.Runtime.Serialization;

namespace VideoClipBuilder.Common
{
    [Serializable()]
	[DataContract()]
    public class ProgressDetails
	{
		[DataMember()]
		public string ID { get; set; }
		[DataMember()]
		public int PercentageDone { get; set; }
		[DataMember()]
		public bool Completed { get; set; }
		[DataMember()]
		public bool Success { get; set; }
		[DataMember()]
		public string StatusMessage { get; set; }
        [DataMember()]
        public byte Mode { get; set; }
        [DataMember()]
        public int OverallPercentageDone { get; set; }
        [DataMember()]
        public string VideoFilename { get; set; }
	}
}
