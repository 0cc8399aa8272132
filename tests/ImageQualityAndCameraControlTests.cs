/*
 * Drives each image quality and camera control setting of a simulated platform through its
 * automation interface and checks that the simulated device, the setting's display text and its
 * grid row follow. Each theory row picks a setting by reflection on the settings interface. It
 * then hands a value setter, an automatic setter and ToString to CheckSetting, which toggles the
 * device's availability flags directly and reads device values back through TestPlatform. The
 * SetDefault facts change one device value behind the settings' back, record PropertyChanged
 * names, call SetAllDefault and demand the old device values and a refresh of every browsable row
 * of the setting type. Each test builds its own platform, so device changes never carry over
 * between rows.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects.VideoCapturing;
using torneTec.Simulation;
using torneTec.Visualization.PropertyGrid;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>
    /// The image quality (nine settings) and camera control (six settings) groups: values and the
    /// automatic flag reach the device, the display text rules, the support flag the grid row
    /// depends on, and SetDefault.
    /// </summary>
    public class ImageQualityAndCameraControlTests
    {
        /// <summary>
        /// The text a setting's ToString must return while its automatic flag is on.
        /// </summary>
        private const string AutomaticText = "Automatic";
        /// <summary>
        /// The text expected once the device reports neither manual nor automatic support for the
        /// setting.
        /// </summary>
        private const string NotSupportedText = "Not supported by any Camera";

        /// <summary>
        /// Each row gives the interface property, the device property prefix, and the unit the
        /// display text appends to the number; for example, Hue at 5 must show "5 °".
        /// </summary>
        [Theory]
        [InlineData("BacklightCompensation", "ImageQuality_BacklightCompensation", "")]
        [InlineData("Brightness", "ImageQuality_Brightness", "")]
        [InlineData("Contrast", "ImageQuality_Contrast", "")]
        [InlineData("Gain", "ImageQuality_Gain", "")]
        [InlineData("Gamma", "ImageQuality_Gamma", "")]
        [InlineData("Hue", "ImageQuality_Hue", " °")]
        [InlineData("Saturation", "ImageQuality_Saturation", "")]
        [InlineData("Sharpness", "ImageQuality_Sharpness", "")]
        [InlineData("WhiteBalance", "ImageQuality_WhiteBalance", " K")]
        public void ImageQualitySettingReachesTheDeviceAndShowsItsState(string name, string deviceName, string unit)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            object settings = platform.ImageQualitySettings;
            // The setting object is only a view; its value and automatic flag live on the device
            // under the deviceName prefix, which is what CheckSetting reads.
            IPmImageQualitySetting setting = (IPmImageQualitySetting)Get(settings, typeof(IPmImageQualitySettings), name);

            // The grid row is the property named with the "Internal" suffix, for example
            // BrightnessInternal, whose binding attribute RowShown reads. The lambdas capture the
            // typed setting so CheckSetting works for both interfaces.
            CheckSetting(platform, settings, name + "Internal", deviceName, unit,
                v => setting.CurrentValue = v, a => setting.Automatic = a, setting.ToString);
        }

        [Theory]
        [InlineData("Focus", "CameraControl_Focus", " mm")]
        [InlineData("Iris", "CameraControl_Iris", "")]
        [InlineData("Zoom", "CameraControl_Zoom", " mm")]
        [InlineData("Pan", "CameraControl_Pan", " °")]
        [InlineData("Tilt", "CameraControl_Tilt", " °")]
        [InlineData("Roll", "CameraControl_Roll", " °")]
        public void CameraControlSettingReachesTheDeviceAndShowsItsState(string name, string deviceName, string unit)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            object settings = platform.CameraControlSettings;
            // Same procedure as the image quality theory, with the camera control interface and
            // its mm and degree units.
            IPmCameraControlSetting setting = (IPmCameraControlSetting)Get(settings, typeof(IPmCameraControlSettings), name);

            CheckSetting(platform, settings, name + "Internal", deviceName, unit,
                v => setting.CurrentValue = v, a => setting.Automatic = a, setting.ToString);
        }

        [Fact]
        public void ImageQualitySetDefaultRestoresTheDeviceAndRefreshesEveryRow()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmImageQualitySettings settings = platform.ImageQualitySettings;
            // Gain stands in for the whole group: its device value is changed and must come back,
            // while the row check covers every PmImageQualitySetting property.
            CheckSetDefault(platform, settings, typeof(PmImageQualitySetting), "ImageQuality_Gain", settings.SetAllDefault);
        }

        [Fact]
        public void CameraControlSetDefaultRestoresTheDeviceAndRefreshesEveryRow()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmCameraControlSettings settings = platform.CameraControlSettings;
            // Focus is the device value changed and restored here; the rows checked are all
            // PmCameraControlSetting properties.
            CheckSetDefault(platform, settings, typeof(PmCameraControlSetting), "CameraControl_Focus", settings.SetAllDefault);
        }

        #region Helpers

        private static object Get(object target, System.Type type, string propertyName)
        {
            // GetProperty returns null for an unknown name, so a misspelt theory row fails with a
            // NullReferenceException here rather than an assertion.
            return type.GetProperty(propertyName).GetValue(target, null);
        }

        /// <summary>
        /// The grid row's support flag is the one its DependencyInvokeBinding names.
        /// </summary>
        private static bool RowShown(object settings, string rowName)
        {
            // Looked up on the runtime type, because the Internal rows are public properties of
            // the concrete settings class, not of its interface.
            PropertyInfo row = settings.GetType().GetProperty(rowName);
            // Single throws unless the row carries exactly one DependencyInvokeBinding, so a row
            // without one fails the test.
            DependencyInvokeBindingAttribute binding = row.GetCustomAttributes(typeof(DependencyInvokeBindingAttribute), false)
                .Cast<DependencyInvokeBindingAttribute>().Single();
            // The row counts as shown when the flag property the binding names equals the
            // binding's value; object.Equals compares the boxed values, so true equals true.
            return Equals(Get(settings, settings.GetType(), binding.PropertyName), binding.Value);
        }

        private static void CheckSetting(VideoCapturingPlatform platform, object settings, string rowName, string deviceName,
            string unit, System.Action<int> setValue, System.Action<bool> setAutomatic, System.Func<string> text)
        {
            SimulatedCameraDevice device = TestPlatform.DeviceOf(platform);
            // Manual support is switched on first, otherwise the written value would not be what
            // the text shows.
            device.SetPropertyValue(deviceName + "_isAvailable", true);

            // Automatic is turned off before writing so the text shows the number instead of
            // AutomaticText.
            setAutomatic(false);
            // One more than the current device value guarantees the write changes something; a
            // device at 10 gets 11, and the text must be "11" plus the unit.
            int value = (int)TestPlatform.DeviceValue(platform, deviceName + "_CurrentValue") + 1;
            setValue(value);
            Assert.Equal(false, TestPlatform.DeviceValue(platform, deviceName + "_Automatic"));
            Assert.Equal(value, TestPlatform.DeviceValue(platform, deviceName + "_CurrentValue"));
            Assert.Equal(value + unit, text());
            Assert.True(RowShown(settings, rowName));

            // Only the flag changes here; the device value from the step before stays, yet the
            // text must switch to AutomaticText.
            setAutomatic(true);
            Assert.Equal(true, TestPlatform.DeviceValue(platform, deviceName + "_Automatic"));
            Assert.Equal(AutomaticText, text());

            // With manual support gone but automatic support present, the text must still show the
            // last value and unit, not the not-supported text.
            setAutomatic(false);
            device.SetPropertyValue(deviceName + "_isAvailable", false);
            device.SetPropertyValue(deviceName + "_isAutoAvailable", true);
            Assert.Equal(value + unit, text());
            // Only when both support flags are off does the text become NotSupportedText and the
            // row's binding hide it.
            device.SetPropertyValue(deviceName + "_isAutoAvailable", false);
            Assert.Equal(NotSupportedText, text());
            Assert.False(RowShown(settings, rowName));
        }

        private static void CheckSetDefault(VideoCapturingPlatform platform, object settings, System.Type settingType,
            string changedDeviceName, System.Action setDefault)
        {
            SimulatedCameraDevice device = TestPlatform.DeviceOf(platform);
            // Start values are kept as boxed objects so the later Assert.Equal compares them with
            // the device's own types.
            object startValue = TestPlatform.DeviceValue(platform, changedDeviceName + "_CurrentValue");
            object startAutomatic = TestPlatform.DeviceValue(platform, changedDeviceName + "_Automatic");
            // Both values are changed on the device directly, not through the setting, so only
            // SetDefault can bring them back.
            device.SetPropertyValue(changedDeviceName + "_CurrentValue", (int)startValue + 1);
            device.SetPropertyValue(changedDeviceName + "_Automatic", !(bool)startAutomatic);
            List<string> raised = new List<string>();
            ((INotifyPropertyChanged)settings).PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            setDefault();

            Assert.Equal(startValue, TestPlatform.DeviceValue(platform, changedDeviceName + "_CurrentValue"));
            Assert.Equal(startAutomatic, TestPlatform.DeviceValue(platform, changedDeviceName + "_Automatic"));
            // TypeDescriptor honours Browsable attributes, so hidden properties of the setting
            // type are not required to refresh.
            string[] rows = TypeDescriptor.GetProperties(settings).Cast<PropertyDescriptor>()
                .Where(p => p.PropertyType == settingType && p.IsBrowsable).Select(p => p.Name).ToArray();
            // Without this guard an empty row list would make the Except check pass with nothing
            // tested.
            Assert.NotEmpty(rows);
            // Every row must appear in the raised list at least once; extra or repeated names are
            // allowed.
            Assert.Empty(rows.Except(raised));
        }

        #endregion
    }
}
