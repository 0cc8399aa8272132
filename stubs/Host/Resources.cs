// Stand-in for the host program: its shared resource classes. The real host is not available
// here; the texts are plain English and the node images blank placeholders.
using System.Drawing;

namespace torneTec.PlatformObjects.Common.Resources
{
    /// <summary>
    /// Texts shared by the host's platforms.
    /// </summary>
    public static class CommonResources
    {
        public static string IDS_EXCEPT_PROP_READ_ERROR
        {
            get { return "The property could not be read from the device."; }
        }

        public static string IDS_EXCEPT_PROP_WRITE_ERROR
        {
            get { return "The property could not be written to the device."; }
        }

        public static string IDS_EXCEPTION_PROPERTY_NOT_AVAILABLE
        {
            get { return "The property is not available."; }
        }

        public static string IDS_DEFAULT_VALUE
        {
            get { return "Default"; }
        }
    }
}

namespace torneTec.PlatformObjects.Controls.Resources
{
    /// <summary>
    /// Node images of the host's controls, as blank placeholders.
    /// </summary>
    public static class ControlResources
    {
        public static Bitmap NodeIcon_Vendor_dSAPCE
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap NodeIcon_Vendor_Unknown
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap NodeIcon_Interface_OfflineConfiguration
        {
            get { return new Bitmap(16, 16); }
        }

        public static Bitmap NodeIcon_Controller
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
