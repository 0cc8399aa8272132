using System;

namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// VendorInfo contains informations about available vendors which support video capturing device extensions
    /// </summary>
    public struct VendorInfo
    {
        /// <summary>
        /// Name of the vendor
        /// </summary>
        public string Name;

        /// <summary>
        /// Number identifying the vendor
        /// </summary>
        public int Index;
    }
}
