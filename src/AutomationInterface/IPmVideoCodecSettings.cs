using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
    /// <summary>
    /// Interface <see cref="IPmVideoCodecSettings"/> represents an object that represents
    /// the video codecs installed on the system.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPmVideoCodecSettings
    {
        /// <summary>
        /// Gets a collection of installed video codecs.
        /// </summary>
        IPmVideoCodecs VideoCodecs { get; }
    }
}
