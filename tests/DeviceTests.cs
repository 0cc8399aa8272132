/*
 * Tests the camera and codec objects of VideoCapturingPlatform against the sample simulated
 * device. The tests read vendors, per-vendor camera lists and the overall camera list after
 * connecting. Several change the simulated device and reconnect so the platform reads it again.
 * They also set a camera's user identifier, which writes through to the device camera and, for the
 * selected camera, to the stored selection, including how trimming, length limits, missing support
 * and device errors act. The codec list is checked both connected and disconnected.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformObjects.VideoCapturing;
using torneTec.Simulation;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>
    /// Camera discovery, flashing a user ID and the codec list, on the sample device file.
    /// </summary>
    public class DeviceTests
    {
        #region Helpers

        private static PmCameraSelection Selection(VideoCapturingPlatform platform)
        {
            return platform.CameraSelectionInternal;
        }

        private static PmCameraVendors Vendors(VideoCapturingPlatform platform)
        {
            // The vendor collection is exposed as an interface and cast to the concrete type for
            // ItemInternal and enumeration.
            return (PmCameraVendors)platform.CameraSelectionInternal.Vendors;
        }

        private static PmCamera CameraBySerial(IPmCameras cameras, string serialNumber)
        {
            // Gives null when no camera has the serial number, which the removal tests rely on.
            return ((PmCameras)cameras).Cast<PmCamera>().SingleOrDefault(c => c.SerialNumber == serialNumber);
        }

        private static void Reconnect(VideoCapturingPlatform platform)
        {
            // Disconnecting first makes Connect read the device's vendors and cameras again.
            platform.Disconnect();
            platform.Connect();
        }

        #endregion

        #region Camera discovery

        [Fact]
        public void Connect_ListsVendorsTheirCamerasAndAllCameras()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            PmCameraSelection selection = Selection(platform);

            // Vendors keep the device's order, and the overall list holds all cameras of all
            // vendors, the reserved 40112234 included.
            Assert.Equal(new[] { "torneTec", "DirectShow" }, Vendors(platform).Cast<PmCameraVendor>().Select(v => v.Name));
            Assert.Equal(new[] { "40112233", "40112234" },
                ((PmCameras)Vendors(platform).ItemInternal("torneTec").AvailableCameras).Cast<PmCamera>().Select(c => c.SerialNumber));
            Assert.Equal(new[] { "40112233", "40112234", "DS-0815" },
                ((PmCameras)selection.AvailableCameras).Cast<PmCamera>().Select(c => c.SerialNumber));

            PmCamera reserved = CameraBySerial(selection.AvailableCameras, "40112234");
            PmCamera noUserId = CameraBySerial(selection.AvailableCameras, "DS-0815");
            Assert.True(reserved.IsReserved);
            Assert.False(noUserId.UserIdentifierSupported);
            // A camera with a user ID displays it before the model name in parentheses.
            Assert.Equal("Left (TT Vision 1280)", CameraBySerial(selection.AvailableCameras, "40112233").ToString());
            Assert.Equal("DirectShow", noUserId.VendorInternal.Name);
        }

        [Fact]
        public void Connect_DropsCameraThatLeftTheDevice()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            TestPlatform.DeviceOf(platform).Cameras.RemoveAll(c => c.SerialNumber == "40112233");

            Reconnect(platform);

            PmCameraSelection selection = Selection(platform);
            // A camera missing from the device after reconnecting is gone from both the overall
            // and the vendor list, leaving two cameras.
            Assert.Null(CameraBySerial(selection.AvailableCameras, "40112233"));
            Assert.Null(CameraBySerial(Vendors(platform).ItemInternal("torneTec").AvailableCameras, "40112233"));
            Assert.Equal(2, selection.AvailableCameras.Count);
        }

        [Fact]
        public void Connect_ReplacesCameraWhoseReservedFlagChanged()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            PmCameraSelection selection = Selection(platform);
            PmCamera before = CameraBySerial(selection.AvailableCameras, "40112234");
            TestPlatform.DeviceOf(platform).Cameras.Single(c => c.SerialNumber == "40112234").IsReserved = false;

            Reconnect(platform);

            PmCamera inVendor = CameraBySerial(Vendors(platform).ItemInternal("torneTec").AvailableCameras, "40112234");
            PmCamera inList = CameraBySerial(selection.AvailableCameras, "40112234");
            // A changed reserved flag yields a new camera object, and the vendor list and the
            // overall list share that one instance.
            Assert.NotSame(before, inVendor);
            Assert.False(inVendor.IsReserved);
            Assert.Same(inVendor, inList);
        }

        [Fact]
        public void Connect_KeepsVendorThatLeftTheDevice()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            SimulatedCameraDevice device = TestPlatform.DeviceOf(platform);
            device.Vendors.Remove("DirectShow");
            device.Cameras.RemoveAll(c => c.VendorName == "DirectShow");

            Reconnect(platform);

            PmCameraSelection selection = Selection(platform);
            PmCameraVendor vendor = Vendors(platform).ItemInternal("DirectShow");
            // A vendor no longer on the device stays listed, with no cameras, while its cameras
            // leave the overall list.
            Assert.NotNull(vendor);
            Assert.Equal(0, vendor.AvailableCameras.Count);
            Assert.Null(CameraBySerial(selection.AvailableCameras, "DS-0815"));
        }

        #endregion

        #region Flashing a user ID

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UserIdentifier_FlashesIdAndUpdatesStoredSelectionOfSelectedCamera(bool selected)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            PmCamera camera = CameraBySerial(Selection(platform).AvailableCameras, "40112233");
            if (selected)
            {
                camera.Select();
            }

            // The padded value is trimmed before it is flashed.
            camera.UserIdentifier = "  Right ";

            Assert.Equal("Right", camera.UserIdentifier);
            Assert.Equal("Right", TestPlatform.DeviceOf(platform).Cameras.Single(c => c.SerialNumber == "40112233").UserID);
            // The stored selection changes only when this camera is the selected one; otherwise
            // the default automatic selection keeps empty values and the support flag 0.
            Assert.Equal(selected ? "Right" : "", TestPlatform.DeviceValue(platform, "Camera_UserID"));
            Assert.Equal(selected ? "40112233" : "", TestPlatform.DeviceValue(platform, "Camera_SerialNumber"));
            Assert.Equal(selected ? 1 : 0, TestPlatform.DeviceValue(platform, "Camera_SupportsUserID"));
        }

        [Fact]
        public void UserIdentifier_ByAutomationRefreshesTheGridEntryOfTheSelection()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            PmCamera camera = CameraBySerial(Selection(platform).AvailableCameras, "40112233");
            camera.Select();
            System.Collections.Generic.List<string> updated = new System.Collections.Generic.List<string>();
            platform.Updated += (sender, e) => updated.Add(e.PropertyName);

            // Under the automation flag, changing the ID raises Updated with the name of the
            // platform property holding the selection.
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                camera.UserIdentifier = "Right";
            }

            Assert.Equal(new[] { "CameraSelectionInternal" }, updated);
            // The name must be a real property of the platform, so a listener can refresh that
            // grid entry.
            Assert.NotNull(platform.GetType().GetProperty(updated[0]));
        }

        /// <summary>
        /// Sixty-four characters pass even with a space on each side, 66 in all, so trimming comes
        /// before the length check; 65 is refused.
        /// </summary>
        [Theory]
        [InlineData(64, true)]
        [InlineData(65, false)]
        public void UserIdentifier_AcceptsAtMost64CharactersAfterTrimming(int length, bool accepted)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            PmCamera camera = CameraBySerial(Selection(platform).AvailableCameras, "40112233");
            string id = new string('x', length);

            if (accepted)
            {
                camera.UserIdentifier = " " + id + " ";
            }
            else
            {
                // A refused ID throws ArgumentException and leaves both the device camera and the
                // camera object at "Left".
                Assert.Throws<ArgumentException>(() => camera.UserIdentifier = " " + id + " ");
            }

            // Cameras[0] is the camera with serial 40112233, whose ID starts as "Left".
            Assert.Equal(accepted ? id : "Left", TestPlatform.DeviceOf(platform).Cameras[0].UserID);
            Assert.Equal(accepted ? id : "Left", camera.UserIdentifier);
        }

        [Fact]
        public void UserIdentifier_OfCameraWithoutSupportIsRefused()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            PmCamera camera = CameraBySerial(Selection(platform).AvailableCameras, "DS-0815");

            // A camera without user ID support refuses with the common "property not available"
            // message and the device camera is left unchanged.
            COMException ex = Assert.Throws<COMException>(() => camera.UserIdentifier = "Front");

            Assert.Equal(CommonResources.IDS_EXCEPTION_PROPERTY_NOT_AVAILABLE, ex.Message);
            Assert.Equal("", TestPlatform.DeviceOf(platform).Cameras.Single(c => c.SerialNumber == "DS-0815").UserID);
        }

        [Fact]
        public void UserIdentifier_DeviceFailureThrowsCOMExceptionAndKeepsOldId()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            SimulatedCameraDevice device = TestPlatform.DeviceOf(platform);
            PmCamera camera = CameraBySerial(Selection(platform).AvailableCameras, "40112233");
            camera.Select();
            // The camera stays selected on the platform while it leaves the device, so flashing
            // reaches the device and fails there.
            device.Cameras.RemoveAll(c => c.SerialNumber == "40112233");

            COMException ex = Assert.Throws<COMException>(() => camera.UserIdentifier = "Right");

            // The device's error code and its message are passed through in the COMException, and
            // the old ID stays in the camera and in the stored selection.
            Assert.Equal(SimulatedCameraDevice.ErrorUnknownCamera, ex.ErrorCode);
            Assert.Equal(device.GetErrorMessage(ex.ErrorCode), ex.Message);
            Assert.Equal("Left", camera.UserIdentifier);
            Assert.Equal("Left", TestPlatform.DeviceValue(platform, "Camera_UserID"));
        }

        #endregion

        #region Codec list

        /// <summary>
        /// With no codec stored, the first device codec is selected and written back; a stored name
        /// keeps its codec.
        /// </summary>
        [Theory]
        [InlineData(null, "Motion JPEG")]
        [InlineData("H.264 Baseline", "H.264 Baseline")]
        public void VideoCodecs_ListDeviceCodecsThenNoCompressionAndSelectFirstWhenNoneIs(string preselected, string expected)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            if (preselected != null)
            {
                TestPlatform.DeviceOf(platform).SetPropertyValue("CompressionSettings_VideoCodec_Name", preselected);
            }

            PmVideoCodecs codecs = (PmVideoCodecs)platform.CompressionSettingsInternal.VideoCodecSettingsInternal.VideoCodecs;

            // Device codecs come first, then "No Compression" with ID RAW; only Motion JPEG offers
            // a configuration dialog.
            Assert.Equal(new[] { "Motion JPEG", "H.264 Baseline", "No Compression" }, codecs.Cast<PmVideoCodec>().Select(c => c.CodecName));
            Assert.Equal(new[] { "MJPG", "H264", "RAW" }, codecs.Cast<PmVideoCodec>().Select(c => c.CodecID));
            Assert.Equal(new[] { true, false, false }, codecs.Cast<PmVideoCodec>().Select(c => c.IsConfigDialogAvailable));
            Assert.Equal(expected, codecs.SelectedVideoCodecInternal.CodecName);
            Assert.Equal(expected, TestPlatform.DeviceValue(platform, "CompressionSettings_VideoCodec_Name"));
        }

        [Fact]
        public void VideoCodecs_StayEmptyWhileDisconnected()
        {
            VideoCapturingPlatform platform = TestPlatform.Create(connect: false);

            // Without a connection no codecs are read and no codec name is stored.
            Assert.Equal(0, platform.CompressionSettingsInternal.VideoCodecSettingsInternal.VideoCodecs.Count);
            Assert.Equal("", TestPlatform.DeviceValue(platform, "CompressionSettings_VideoCodec_Name"));
        }

        #endregion
    }
}
