using System;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
    /// <summary>
    /// Interface <see cref="IPmVideoCodec"/> represents methods to configure
    /// a video codec.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPmVideoCodec
    {
        /// <summary>
        /// Gets the name of the video codec.
        /// </summary>
        string CodecName { get; }

        /// <summary>
        /// Gets the Guid of the video codec as string.
        /// </summary>
        string CodecID { get; }

        /// <summary>
        /// Gets a value indicating whether the configuration dialog is available. 
        /// </summary>
        bool IsConfigDialogAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether the codec is currently selected. 
        /// </summary>
        bool IsSelected { get; }

        /// <summary>
        /// Selects this video codec.
        /// </summary>
        void Select();

        /// <summary>
        /// Opens the configuration dialog.
        /// </summary>
        void OpenConfigDialog();
    }
}
