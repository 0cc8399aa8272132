using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.VideoCapturing
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComDefaultInterface(typeof(IPmVideoCodecs))]
    [TypeConverter(typeof(System.ComponentModel.TypeConverter))]
    public class PmVideoCodecs : ArrayList, IPmVideoCodecs
	{
        #region Fields
		private const string NO_COMPRESSION_CODEC_NAME = "No Compression";
		private const string NO_COMPRESSION_CODEC_ID = "RAW";
        #endregion
		
		#region Variables
        private DeviceExtensionBase m_basePlatform;
        #endregion
        
        #region Ctor
        public PmVideoCodecs(torneTec.PlatformObjects.DeviceExtensionBase basePlatform)
        {
            m_basePlatform = basePlatform;
        }
        #endregion
		
		#region Methods
        /// <summary>
        /// Updates the collection with the values from the hardware
        /// </summary>
        public void UpdateCollection()
        {
            // The list is filled only once; later calls return at once even if the device's codecs
            // have changed.
            if (this.Count > 0)
            {
                return;
            }
            // A device that is not an IVideoCapturingPlatformBase throws NullReferenceException,
            // but a disconnected device just leaves the list empty.
            IVideoCapturingPlatformBase videoCapPlatform = this.m_basePlatform.Device as IVideoCapturingPlatformBase;
            if (null != videoCapPlatform)
            {
                if (ConnectionState.Disconnected == this.m_basePlatform.ConnectionState)
                {
                    return;
                }
                object[] res;
                int resInt = 0;

                // A zero result means success; any other code goes to HandleStack.
                resInt = videoCapPlatform.CameraPlatformBase_GetAvailableVideoCodecs(out res);

                if (resInt == 0)
                {
                    this.Clear();

                    // The struct is reused across iterations; every field is reassigned each time,
                    // so no value leaks from the previous codec.
                    CodecInfo codec;
                    // Fill codec structure from res
                    foreach (object[] subObject in res)
                    {
                        // Each entry is expected to be an object array of name, ID and an int flag
                        // that is nonzero when property pages exist.
                        codec.CodecName = (string)subObject[0];
                        codec.CodecID = (string)subObject[1];
                        if (0 == ((int)subObject[2]))
                        {
                            codec.SupportsPropPages = false;
                        }
                        else
                        {
                            codec.SupportsPropPages = true;
                        }
                        this.Add(new PmVideoCodec(this.m_basePlatform, codec));
                    }
					
					// adding a codec for NO compression
					codec.CodecName = NO_COMPRESSION_CODEC_NAME;
					// The "No Compression"/"RAW" entry is always added last, after the device
					// codecs.
					codec.CodecID = NO_COMPRESSION_CODEC_ID;
					codec.SupportsPropPages = false;
					this.Add(new PmVideoCodec(this.m_basePlatform, codec));

                    // With nothing selected, the first entry is chosen. That is the first device
                    // codec, or "No Compression" when the device lists none.
                    if (this.SelectedVideoCodec == null)
                    {
                        PmVideoCodec vidCodec = this[0] as PmVideoCodec;
                        if (vidCodec != null)
                        {
                            vidCodec.Select();
                        }
                    }
                }
                else
                {
                    this.m_basePlatform.HandleStack(resInt);
                }
            }
            else
            {
                throw new System.NullReferenceException();
            }
        }
        #endregion
		
		#region Implements interface IPmVideoCodecs
        /// <summary>
        /// Gets an item using an index parameter.
        /// </summary>
        /// <returns>The video codec at the specified position of the collection.</returns>
        public IPmVideoCodec Item(object index)
        {
            try
            {
                // Any index convertible to int is accepted, for example the string "2". Only
                // InvalidCastException is mapped to ArgumentException; FormatException and
                // out-of-range errors pass through.
                int j = (int)Convert.ChangeType(index, typeof(int));
                return (PmVideoCodec) this[j];
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Gets a video codec using the ID of the video codec.
        /// </summary>
        /// <param name="codecID">The ID of the codec.</param>
        /// <returns>The correct codec object or null.</returns>
        public IPmVideoCodec GetItemByCodecID(string codecID)
        {
            PmVideoCodec vidCodec = null;
            // The loop runs through the whole list, so with duplicate IDs the last match is
            // returned.
            foreach (PmVideoCodec codec in this)
            {
                if (codecID == codec.CodecID)
                {
                    vidCodec = codec;
                }
            }
            return vidCodec;
        }

        /// <summary>
        /// Gets a video codec using an index parameter.
        /// </summary>
        /// <param name="iIndex">The index.</param>
        /// <returns>The correct codec object or null.</returns>
        public IPmVideoCodec GetItemByIndex(int iIndex)
        {
            PmVideoCodec vidCodec = null;
            // A negative index is not guarded and throws from the indexer.
            if (Count > iIndex)
            {
                vidCodec = (PmVideoCodec)this[iIndex];
            }
            return vidCodec;
        }

        /// <summary>
        /// Gets a video codec using the name of the codec.
        /// </summary>
        /// <param name="codecName">The name of the codec.</param>
        /// <returns>The correct codec object, or null if not such a codec exists.</returns>
        public IPmVideoCodec GetItemByName(string codecName)
        {
            PmVideoCodec vidCodec = null;
            // With duplicate names the last match wins.
            foreach (PmVideoCodec codec in this)
            {
                if (codecName == codec.CodecName)
                {
                    vidCodec = codec;
                }
            }
            return vidCodec;
        }

        /// <summary>
        /// Checks, whether the collection contains a video codec with the given codec name and ID.
        /// </summary>
        /// <param name="codecName">The name of the codec.</param>
        /// <param name="codecID">The id of the codec.</param>
        /// <returns>True, if the codec exists.</returns>
        public bool Contains(string codecName, string codecID)
        {
            foreach (PmVideoCodec codec in this)
            {
                if ((codecName == codec.CodecName) && (codecID == codec.CodecID))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the video codec that is currently selected.
        /// </summary>
        /// <value>The selected video codec.</value>
        [Browsable(false)]
        public IPmVideoCodec SelectedVideoCodec
        {
            get {
                return (SelectedVideoCodecInternal);
            }
        }

        /// <summary>
        /// Gets the video codec that is currently selected.
        /// </summary>
        /// <value>The selected video codec.</value>
        public PmVideoCodec SelectedVideoCodecInternal
        {
            get
            {
                PmVideoCodec vidCodec = null;
                // If several codecs report IsSelected, the last one is returned.
                foreach (PmVideoCodec codec in this)
                {
                    if (codec.IsSelected)
                    {
                        vidCodec = codec;
                    }
                }
                return vidCodec;
            }
        }
		#endregion
		
		#region override ToString
        /// <summary>
        /// ToString override
        /// </summary>
        public override string ToString()
        {
            if (SelectedVideoCodec != null)
            {
                return SelectedVideoCodecInternal.ToString();
            }
            return base.ToString();
        }
        #endregion
    }
}
