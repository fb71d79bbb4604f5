// Stand-in: replaces SafeGuard.Utilities.XML.Binary.Serialize from the maker's library, with
// only the members that BookmarkDetails calls.
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SafeGuard.Utilities.XML.Binary
{
    public class Serialize
    {
        public byte[] ToArray(object value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, value);
                return ms.ToArray();
            }
        }

        public object FromArray(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(ms);
            }
        }
    }
}
