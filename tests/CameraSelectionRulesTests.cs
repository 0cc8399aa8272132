/*
 * Tests the camera selection rules of the video capturing platform on the sample device that
 * TestPlatform.Create builds, with a fresh platform in every test. Each test sets up state through
 * the public camera selection objects, or by writing device properties directly. It then reads the
 * result back from the objects and from the stored device values through TestPlatform.DeviceValue.
 * AutomationFlag scopes switch between interactive and automated calls. Under automation the code
 * under test throws ArgumentException where an interactive call would return null or change
 * nothing.
 */
using System;
using System.Linq;
using torneTec.Common.Automation;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects.VideoCapturing;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>
    /// Camera selection rules: the selected camera, automatic assignment, the vendor and camera
    /// lookups, CameraInfo equality and the offline configuration, on the sample device file.
    /// </summary>
    public class CameraSelectionRulesTests
    {
        #region Helpers

        /// <summary>
        /// Single throws when the sample holds no camera or several cameras with that serial
        /// number, so a mistyped serial fails the test at once. The cast to PmCameras is what
        /// allows enumerating the cameras as PmCamera.
        /// </summary>
        private static PmCamera Camera(VideoCapturingPlatform platform, string serialNumber)
        {
            return ((PmCameras)platform.CameraSelectionInternal.AvailableCameras).Cast<PmCamera>()
                .Single(c => c.SerialNumber == serialNumber);
        }

        #endregion

        #region Selected camera

        /// <summary>
        /// Connected, a stored serial that matches no camera leaves the selection empty. Offline,
        /// the same serial falls back to a camera, 40112233, instead of leaving it empty.
        /// </summary>
        [Theory]
        [InlineData(true, "DS-0815", "DS-0815")]   // the stored camera
        [InlineData(true, "gone", null)]           // connected: nothing matches, nothing selected
        [InlineData(false, "gone", "40112233")]    // offline: nothing matches, the first camera
        public void SelectedCamera_IsTheStoredCameraElseTheFirstOneWhileOffline(bool connected, string storedSerial, string expectedSerial)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            Camera(platform, "DS-0815").Select();
            // Writing Camera_SerialNumber after Select overrides the serial that Select stored, so
            // the selected camera is worked out from this device value alone.
            TestPlatform.DeviceOf(platform).SetPropertyValue("Camera_SerialNumber", storedSerial);
            if (!connected)
            {
                // Disconnecting is what switches the lookup to the offline fallback.
                platform.Disconnect();
            }

            IPmSelectedCamera selected = platform.CameraSelection.SelectedCamera;

            Assert.Equal(expectedSerial, selected.Camera == null ? null : selected.Camera.SerialNumber);
            // No row chooses an offline configuration, so it must stay null whatever camera is
            // found.
            Assert.Null(selected.OfflineConfiguration);
        }

        [Fact]
        public void SelectedCamera_UnderOfflineConfigurationIsTheStoredVendorsConfiguration()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmCameraVendor vendor = platform.CameraSelection.Vendors.Item("DirectShow");
            Camera(platform, "40112233").Select();
            Assert.NotNull(platform.CameraSelection.SelectedCamera.Camera);

            // Choosing an offline configuration replaces the real camera chosen above.
            // SelectedCamera then returns that vendor's configuration object itself and no camera.
            vendor.OfflineConfiguration.Select("Cam7");

            IPmSelectedCamera selected = platform.CameraSelection.SelectedCamera;
            Assert.Same(vendor.OfflineConfiguration, selected.OfflineConfiguration);
            Assert.Null(selected.Camera);
        }

        #endregion

        #region Automatic assignment

        [Fact]
        public void AutomaticAssignment_TrueIsStoredAndLeavesNoCameraSelectedWhileConnected()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            Camera(platform, "40112233").Select();
            Assert.NotNull(platform.CameraSelection.SelectedCamera.Camera);

            // Setting true stores 1 in the device and drops the explicitly selected camera while
            // the platform is connected.
            platform.CameraSelection.AutomaticAssignment = true;

            Assert.Equal(1, TestPlatform.DeviceValue(platform, "Camera_AutomaticAssignment"));
            Assert.True(platform.CameraSelection.AutomaticAssignment);
            Assert.Null(platform.CameraSelection.SelectedCamera.Camera);
        }

        /// <summary>
        /// The device value of Camera_AutomaticAssignment is 1 after both rows: assigning false is
        /// ignored interactively and throws under automation.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AutomaticAssignment_FalseChangesNothingAndIsRefusedUnderAutomation(bool automated)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();

            using (new AutomationFlag(automated))
            {
                if (automated)
                {
                    Assert.Throws<ArgumentException>(() => platform.CameraSelection.AutomaticAssignment = false);
                }
                else
                {
                    platform.CameraSelection.AutomaticAssignment = false;
                }
            }

            Assert.Equal(1, TestPlatform.DeviceValue(platform, "Camera_AutomaticAssignment"));
        }

        #endregion

        #region Lookups

        /// <summary>
        /// A Type object is passed as an index that is neither a name nor a number. Misses return
        /// null interactively but throw under automation, while hits behave the same either way.
        /// </summary>
        [Theory]
        [InlineData(" directSHOW ", false, "DirectShow")]  // by name: trimmed, any case
        [InlineData(1, false, "DirectShow")]               // by index
        [InlineData("Nobody", false, null)]
        [InlineData("Nobody", true, "throws")]
        [InlineData(typeof(object), false, null)]         // an index that is no number
        [InlineData(typeof(object), true, "throws")]
        public void VendorItem_FindsByNameOrIndexAndRefusesUnknownOnesUnderAutomation(object index, bool automated, string expected)
        {
            IPmCameraVendors vendors = TestPlatform.Create().CameraSelection.Vendors;

            using (new AutomationFlag(automated))
            {
                if (expected == "throws")
                {
                    Assert.Throws<ArgumentException>(() => vendors.Item(index));
                }
                else
                {
                    IPmCameraVendor vendor = vendors.Item(index);
                    Assert.Equal(expected, vendor == null ? null : vendor.Name);
                }
            }
        }

        /// <summary>
        /// ItemInternal and Contains ignore the automation flag. Misses, including index 2, give
        /// null or false instead of an exception, and names are trimmed and matched in any case.
        /// </summary>
        [Fact]
        public void VendorItemInternalAndContains_AnswerWithoutThrowingUnderAutomation()
        {
            PmCameraVendors vendors = (PmCameraVendors)TestPlatform.Create().CameraSelectionInternal.Vendors;

            using (new AutomationFlag(true))
            {
                Assert.Null(vendors.ItemInternal("Nobody"));
                Assert.Null(vendors.ItemInternal(2));
                Assert.Equal("torneTec", vendors.ItemInternal(" TORNETEC ").Name);
                Assert.True(vendors.Contains(" directshow "));
                Assert.False(vendors.Contains("Nobody"));
            }
        }

        [Fact]
        public void CameraLookups_ByIndexSerialAndUserId()
        {
            // PmCameras has no automated branch: a non-number index is refused either way.
            IPmCameras cameras = TestPlatform.Create().CameraSelection.AvailableCameras;

            Assert.Equal("40112234", cameras.Item(1).SerialNumber);
            Assert.Equal("DS-0815", cameras.Item("2").SerialNumber);
            Assert.Throws<ArgumentException>(() => cameras.Item(typeof(object)));
            Assert.Equal("40112234", cameras.GetItemByIndex(1).SerialNumber);
            Assert.Null(cameras.GetItemByIndex(3));
            // The lookup needs both the serial number and the device ID to match; the right serial
            // with another device ID gives null.
            Assert.Equal("TT-GIGE-0002", cameras.GetItemBySerialNumberAndDeviceID("40112234", "TT-GIGE-0002").DeviceID);
            Assert.Null(cameras.GetItemBySerialNumberAndDeviceID("40112234", "TT-GIGE-0001"));
            Assert.True(cameras.Contains("Left"));
            Assert.False(cameras.Contains("Right"));
        }

        #endregion

        #region CameraInfo equality

        /// <summary>
        /// Each row changes one field of a copy, negating booleans and replacing strings with
        /// "changed". Equality holds only when the changed field is outside DeviceID, SerialNumber,
        /// VendorName and BusTypeName.
        /// </summary>
        [Theory]
        [InlineData("DeviceID", false)]
        [InlineData("SerialNumber", false)]
        [InlineData("VendorName", false)]
        [InlineData("BusTypeName", false)]
        [InlineData("ModelName", true)]
        [InlineData("InterfaceUserID", true)]
        [InlineData("InterfaceSupportsUserID", true)]
        [InlineData("IsReserved", true)]
        public void CameraInfoEquality_ComparesDeviceIdSerialVendorAndBusOnly(string field, bool equal)
        {
            PmCamera camera = Camera(TestPlatform.Create(), "40112233");
            CameraInfo info = camera.GetCamInfo();
            // Boxing into an object gives FieldInfo.SetValue a separate copy to change, so info
            // keeps the old values for the comparison.
            object changed = info;
            System.Reflection.FieldInfo f = typeof(CameraInfo).GetField(field);
            f.SetValue(changed, f.FieldType == typeof(bool) ? (object)!(bool)f.GetValue(changed) : "changed");

            Assert.Equal(equal, info.Equals(changed));
            // PmCamera.Equals also accepts a CameraInfo and compares the same four fields.
            Assert.Equal(equal, camera.Equals(changed));
            Assert.False(info.Equals(null));
            Assert.False(info.Equals("40112233"));
        }

        #endregion

        #region Offline configuration

        /// <summary>
        /// The id is padded with spaces that are trimmed before the length check. Lengths 1 and 123
        /// are accepted, while 0 (only spaces) and 124 are refused under automation.
        /// </summary>
        [Theory]
        [InlineData(1, false, true)]
        [InlineData(123, true, true)]
        [InlineData(124, true, false)]
        [InlineData(0, true, false)]
        public void OfflineSelect_StoresTheTrimmedUserIdOf1To123Characters(int length, bool automated, bool accepted)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmCameraOfflineConfiguration configuration = platform.CameraSelection.Vendors.Item("DirectShow").OfflineConfiguration;
            string id = new string('x', length);

            using (new AutomationFlag(automated))
            {
                if (accepted)
                {
                    configuration.Select("  " + id + " ");
                }
                else
                {
                    Assert.Throws<ArgumentException>(() => configuration.Select("  " + id + " "));
                }
            }

            // A refused id leaves every device value as it was: empty strings, offline flag 0 and
            // automatic assignment 1. An accepted id stores the vendor name, sets the offline flag
            // to 1 and clears automatic assignment to 0.
            Assert.Equal(accepted ? id : "", configuration.UserIdentifier);
            Assert.Equal(accepted ? id : "", TestPlatform.DeviceValue(platform, "Camera_UserID"));
            Assert.Equal(accepted ? "DirectShow" : "", TestPlatform.DeviceValue(platform, "Camera_VendorName"));
            Assert.Equal(accepted ? 1 : 0, TestPlatform.DeviceValue(platform, "Camera_OfflineConfiguration"));
            Assert.Equal(accepted ? 0 : 1, TestPlatform.DeviceValue(platform, "Camera_AutomaticAssignment"));
        }

        #endregion
    }
}
