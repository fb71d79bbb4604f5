// Stand-in: replaces SafeGuard.Utilities.UI.Graphics.ImageCaptioning.ImageCaptionParameters from
// the maker's library; ImageLayoutParameters only creates and keeps it.
using System;

namespace SafeGuard.Utilities.UI.Graphics.ImageCaptioning
{
    [Serializable]
    public class ImageCaptionParameters
    {
    }
}
