// Stand-in for the camera device: a simulated camera device that the host stand-in opens for the
// platform's device GUID. Its vendors, cameras, codecs and device properties come from a plain text
// device file (format: see the README); no camera hardware is available here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using torneTec.PlatformObjects;

namespace torneTec.Simulation
{
    /// <summary>
    /// Simulated camera device. It holds typed device properties, the vendor and camera lists and
    /// the video codecs read from the device file, and serves them through
    /// <see cref="IVideoCapturingPlatformBase"/> and the property store that DeviceExtensionBase uses.
    /// </summary>
    public class SimulatedCameraDevice : IVideoCapturingPlatformBase
    {
        #region Constants

        /// <summary>
        /// Environment variable that names the device file when <see cref="DeviceFilePath"/> is not set.
        /// </summary>
        public const string DeviceFileVariable = "VIDEO_CAPTURING_DEVICE_FILE";

        /// <summary>
        /// GUID of the simulated camera device.
        /// </summary>
        public static readonly Guid DeviceGuid = new Guid("A2AFA621-F416-48E4-8FD8-63E31D98A1CA");

        /// <summary>
        /// Code of CameraPlatformBase_FlashUserID for a camera that the device does not know.
        /// </summary>
        public const int ErrorUnknownCamera = unchecked((int)0x80040501);

        /// <summary>
        /// Code of CameraPlatformBase_FlashUserID for a camera that cannot store a user ID.
        /// </summary>
        public const int ErrorUserIDNotSupported = unchecked((int)0x80040502);

        private const string SET_DEFAULT_BUTTON_SUFFIX = "_SetDefault_Button";

        #endregion

        #region Types

        /// <summary>
        /// One device property: its declared type, the file's starting value and the current value.
        /// </summary>
        private class DeviceProperty
        {
            public Type Type;
            public object StartValue;
            public object Value;
        }

        /// <summary>
        /// One video codec of the device file.
        /// </summary>
        private class Codec
        {
            public string Name;
            public string ID;
            public bool HasPropertyPages;
        }

        #endregion

        #region Fields

        private static string m_DeviceFilePath;

        private readonly string m_FilePath;
        private readonly List<string> m_Vendors = new List<string>();
        private readonly List<SimulatedCamera> m_Cameras = new List<SimulatedCamera>();
        private readonly List<Codec> m_Codecs = new List<Codec>();
        private readonly List<string> m_PropertyNames = new List<string>();
        private readonly Dictionary<string, DeviceProperty> m_Properties =
            new Dictionary<string, DeviceProperty>(StringComparer.Ordinal);
        private bool m_AddedToExperiment;

        #endregion

        #region Events

        /// <summary>
        /// Raised with the property name after each accepted write.
        /// </summary>
        public event Action<string> DevicePropertyChanged;

        /// <summary>
        /// Raised with all restored names after a write to a &lt;Group&gt;_SetDefault_Button property.
        /// </summary>
        public event Action<string[]> DevicePropertiesChanged;

        #endregion

        #region Construction

        /// <summary>
        /// Path of the device file that <see cref="Open"/> loads. Unless set, it is the value of the
        /// environment variable <see cref="DeviceFileVariable"/>; setting null returns to that default.
        /// </summary>
        public static string DeviceFilePath
        {
            get { return m_DeviceFilePath ?? Environment.GetEnvironmentVariable(DeviceFileVariable); }
            set { m_DeviceFilePath = value; }
        }

        /// <summary>
        /// Opens a new device loaded from <see cref="DeviceFilePath"/>.
        /// </summary>
        /// <param name="deviceGuid">Must be <see cref="DeviceGuid"/>.</param>
        public static SimulatedCameraDevice Open(Guid deviceGuid)
        {
            if (deviceGuid != DeviceGuid)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "No simulated camera device has the GUID {0}.", deviceGuid), "deviceGuid");
            }
            string path = DeviceFilePath;
            if (string.IsNullOrEmpty(path))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                    "No device file is given: set SimulatedCameraDevice.DeviceFilePath or the environment variable {0}.",
                    DeviceFileVariable));
            }
            return new SimulatedCameraDevice(path);
        }

        private SimulatedCameraDevice(string filePath)
        {
            m_FilePath = filePath;
            Load(File.ReadAllLines(filePath));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The cameras the device reports; tests may change the list and its cameras.
        /// </summary>
        public List<SimulatedCamera> Cameras
        {
            get { return m_Cameras; }
        }

        /// <summary>
        /// The vendor names the device reports; tests may change the list.
        /// </summary>
        public List<string> Vendors
        {
            get { return m_Vendors; }
        }

        /// <summary>
        /// True once CameraPlatformBase_PlatformAddedToExperiment was called.
        /// </summary>
        public bool AddedToExperiment
        {
            get { return m_AddedToExperiment; }
        }

        #endregion

        #region Device properties

        /// <summary>
        /// Reads a device property; false for a name that the device file doesn't hold.
        /// </summary>
        public bool GetPropertyValue(string name, out object value)
        {
            DeviceProperty property;
            if (name == null || !m_Properties.TryGetValue(name, out property))
            {
                value = null;
                return false;
            }
            value = property.Value;
            return true;
        }

        /// <summary>
        /// Writes a device property, converted to the type the device file declares (an enum or
        /// bool written to an int property is stored as int). False for an unknown name or a value
        /// that does not convert. A write to &lt;Group&gt;_SetDefault_Button restores every
        /// &lt;Group&gt;_ property to its starting value instead.
        /// </summary>
        public bool SetPropertyValue(string name, object value)
        {
            DeviceProperty property;
            if (name == null || !m_Properties.TryGetValue(name, out property))
            {
                return false;
            }
            object converted;
            if (!TryConvert(value, property.Type, out converted))
            {
                return false;
            }

            if (name.EndsWith(SET_DEFAULT_BUTTON_SUFFIX, StringComparison.Ordinal))
            {
                RestoreGroup(name.Substring(0, name.Length - SET_DEFAULT_BUTTON_SUFFIX.Length + 1));
                return true;
            }

            property.Value = converted;
            Action<string> handler = DevicePropertyChanged;
            if (handler != null)
            {
                handler(name);
            }
            return true;
        }

        /// <summary>
        /// Restores every property whose name starts with the group prefix (e.g. "CameraSettings_")
        /// to its starting value and reports the restored names together.
        /// </summary>
        private void RestoreGroup(string groupPrefix)
        {
            List<string> restored = new List<string>();
            foreach (string propertyName in m_PropertyNames)
            {
                if (propertyName.StartsWith(groupPrefix, StringComparison.Ordinal))
                {
                    m_Properties[propertyName].Value = m_Properties[propertyName].StartValue;
                    if (!propertyName.EndsWith(SET_DEFAULT_BUTTON_SUFFIX, StringComparison.Ordinal))
                    {
                        restored.Add(propertyName);
                    }
                }
            }
            Action<string[]> handler = DevicePropertiesChanged;
            if (handler != null)
            {
                handler(restored.ToArray());
            }
        }

        /// <summary>
        /// Converts a written value to the declared type, with the invariant culture.
        /// </summary>
        private static bool TryConvert(object value, Type type, out object converted)
        {
            converted = null;
            if (value == null)
            {
                if (type == typeof(string))
                {
                    converted = "";
                    return true;
                }
                return false;
            }
            try
            {
                converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (InvalidCastException)
            {
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
            return false;
        }

        #endregion

        #region IVideoCapturingPlatformBase

        /// <summary>
        /// Hands out the vendor names and one object[] per camera (see
        /// <see cref="SimulatedCamera.ToEnumerationEntry"/>); returns 0.
        /// </summary>
        public int CameraPlatformBase_GetAvailableCameras(out string[] vendors, out object[] cameras)
        {
            vendors = m_Vendors.ToArray();
            cameras = new object[m_Cameras.Count];
            for (int i = 0; i < m_Cameras.Count; i++)
            {
                cameras[i] = m_Cameras[i].ToEnumerationEntry();
            }
            return 0;
        }

        /// <summary>
        /// Hands out one object[] per codec: name, ID and an int flag, 1 when the codec has property
        /// pages; returns 0.
        /// </summary>
        public int CameraPlatformBase_GetAvailableVideoCodecs(out object[] codecs)
        {
            codecs = new object[m_Codecs.Count];
            for (int i = 0; i < m_Codecs.Count; i++)
            {
                codecs[i] = new object[] { m_Codecs[i].Name, m_Codecs[i].ID, m_Codecs[i].HasPropertyPages ? 1 : 0 };
            }
            return 0;
        }

        /// <summary>
        /// Stores a new user ID in the camera given by vendor, model and serial number, so that the
        /// next enumeration shows it. Returns 0, or <see cref="ErrorUnknownCamera"/> /
        /// <see cref="ErrorUserIDNotSupported"/>.
        /// </summary>
        public int CameraPlatformBase_FlashUserID(string vendorName, string modelName, string serialNumber, string newUserID)
        {
            foreach (SimulatedCamera camera in m_Cameras)
            {
                if (camera.VendorName == vendorName && camera.ModelName == modelName && camera.SerialNumber == serialNumber)
                {
                    if (!camera.SupportsUserID)
                    {
                        return ErrorUserIDNotSupported;
                    }
                    camera.UserID = newUserID ?? "";
                    return 0;
                }
            }
            return ErrorUnknownCamera;
        }

        /// <summary>
        /// Records that the platform was added to an experiment; returns 0.
        /// </summary>
        public int CameraPlatformBase_PlatformAddedToExperiment(object arg)
        {
            m_AddedToExperiment = true;
            return 0;
        }

        #endregion

        #region Error messages

        /// <summary>
        /// The device's message for a code that one of its calls returned.
        /// </summary>
        public string GetErrorMessage(int code)
        {
            switch (code)
            {
                case 0:
                    return "No error.";
                case ErrorUnknownCamera:
                    return "The camera device does not know the camera.";
                case ErrorUserIDNotSupported:
                    return "The camera does not support a user ID.";
                default:
                    return string.Format(CultureInfo.InvariantCulture, "Camera device error 0x{0:X8}.", code);
            }
        }

        #endregion

        #region Device file

        /// <summary>
        /// Reads the sections [vendors], [cameras], [codecs] and [properties] of the device file.
        /// </summary>
        private void Load(string[] lines)
        {
            string section = null;
            for (int i = 0; i < lines.Length; i++)
            {
                int lineNumber = i + 1;
                string line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    section = line.Substring(1, line.Length - 2).Trim().ToLowerInvariant();
                    if (section != "vendors" && section != "cameras" && section != "codecs" && section != "properties")
                    {
                        throw FileError(lineNumber, "unknown section [" + section + "]");
                    }
                    continue;
                }
                switch (section)
                {
                    case "vendors":
                        m_Vendors.Add(line);
                        break;
                    case "cameras":
                        LoadCamera(line, lineNumber);
                        break;
                    case "codecs":
                        LoadCodec(line, lineNumber);
                        break;
                    case "properties":
                        LoadProperty(line, lineNumber);
                        break;
                    default:
                        throw FileError(lineNumber, "line outside a section");
                }
            }
        }

        private void LoadCamera(string line, int lineNumber)
        {
            string[] fields = SplitFields(line, 8, lineNumber);
            m_Cameras.Add(new SimulatedCamera(fields[0], fields[1], fields[2], fields[3], fields[4], fields[5],
                                              ParseFlag(fields[6], lineNumber), ParseFlag(fields[7], lineNumber)));
        }

        private void LoadCodec(string line, int lineNumber)
        {
            string[] fields = SplitFields(line, 3, lineNumber);
            m_Codecs.Add(new Codec { Name = fields[0], ID = fields[1], HasPropertyPages = ParseFlag(fields[2], lineNumber) });
        }

        private void LoadProperty(string line, int lineNumber)
        {
            string[] fields = SplitFields(line, 3, lineNumber);
            string name = fields[0];
            Type type;
            switch (fields[1].ToLowerInvariant())
            {
                case "int": type = typeof(int); break;
                case "bool": type = typeof(bool); break;
                case "string": type = typeof(string); break;
                case "double": type = typeof(double); break;
                default: throw FileError(lineNumber, "unknown type '" + fields[1] + "' (int, bool, string or double)");
            }
            if (name.Length == 0 || m_Properties.ContainsKey(name))
            {
                throw FileError(lineNumber, "missing or repeated property name '" + name + "'");
            }
            object value;
            if (type == typeof(string))
            {
                value = fields[2];
            }
            else if (!TryConvert(fields[2], type, out value))
            {
                throw FileError(lineNumber, "'" + fields[2] + "' is no " + fields[1] + " value");
            }
            m_PropertyNames.Add(name);
            m_Properties.Add(name, new DeviceProperty { Type = type, StartValue = value, Value = value });
        }

        /// <summary>
        /// Splits a line at '|' into the given number of trimmed fields; the last field keeps any
        /// further '|'.
        /// </summary>
        private string[] SplitFields(string line, int count, int lineNumber)
        {
            string[] fields = line.Split(new[] { '|' }, count);
            if (fields.Length != count)
            {
                throw FileError(lineNumber, string.Format(CultureInfo.InvariantCulture, "{0} fields separated by '|' expected", count));
            }
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i] = fields[i].Trim();
            }
            return fields;
        }

        private bool ParseFlag(string text, int lineNumber)
        {
            if (text == "0")
            {
                return false;
            }
            if (text == "1")
            {
                return true;
            }
            throw FileError(lineNumber, "flag '" + text + "' must be 0 or 1");
        }

        private FormatException FileError(int lineNumber, string message)
        {
            return new FormatException(string.Format(CultureInfo.InvariantCulture, "{0}({1}): {2}", m_FilePath, lineNumber, message));
        }

        #endregion
    }
}
