/*
 * Data-contract reply that carries file bytes together with a success flag and an error message.
 */
using System;
using System.Runtime.Serialization;

namespace VideoClipBuilder.Common
{
	[DataContract()]
    public class FindNextInformation
	{
      [DataMember()]
      public Byte[] FileData { get; set; }
      [DataMember()]
      public Boolean Success { get; set; }
      [DataMember()]
      public String ErrorMessage { get; set; }
	}
}
