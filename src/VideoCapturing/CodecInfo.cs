using System;

namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// Structur that holds the basic codec information
    /// </summary>
    public struct CodecInfo
    {
        /// <summary>
        /// Name of the codec
        /// </summary>
        public string CodecName;

        /// <summary>
        /// ID of the codec
        /// </summary>
        public string CodecID;

        /// <summary>
        /// Indicates if the codec has configuratin property pages
        /// </summary>
        public bool SupportsPropPages;

        public override int GetHashCode()
        {
            // ValueType.GetHashCode may not agree with this Equals.
            return (base.GetHashCode());
        }

        /// <summary>
        /// Unlike CameraInfo, all fields take part, including SupportsPropPages.
        /// </summary>
        public override bool Equals(object obj)
        {
            TypeCode tc = Convert.GetTypeCode(obj);
            if (TypeCode.Object == tc)
            {
                if (typeof(CodecInfo) == obj.GetType())
                {
                    CodecInfo other = (CodecInfo)obj;

                    if ((this.CodecName == other.CodecName) && (this.CodecID == other.CodecID) &&
                        (this.SupportsPropPages == other.SupportsPropPages))
                    {
                        return (true);
                    }
                }
            }
            return (false);
        }
    }
}
