/*
 * Exercises each settings group a VideoCapturingPlatform offers against its simulated device. Most
 * tests either write through the IPm interfaces and read the raw device value with
 * TestPlatform.DeviceValue, or set the device value with SetDevice and read the interface back.
 * Others check the derived editability flags, which combine capture mode, compression, support
 * flags and whether a measurement is running. They also check how numbers are parsed from and
 * formatted into device strings, how codecs are looked up, and how CameraRangeCheckHelper either
 * coerces out-of-range values or throws under an AutomationFlag. Raised records PropertyChanged
 * names so that refresh lists can be compared. Every test creates its own platform.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using torneTec.Common.Automation;
using torneTec.PlatformObjects.AutomationInterface;
using torneTec.PlatformObjects.VideoCapturing;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>
    /// The settings groups that the grid and the automation interface offer, each reached through
    /// the platform on the sample device file, and the rules they rest on.
    /// </summary>
    public class SettingsTests
    {
        #region Helpers

        private static void SetDevice(VideoCapturingPlatform platform, string name, object value)
        {
            // SetPropertyValue must return true; a false result fails the test with the device
            // name as its message.
            Assert.True(TestPlatform.DeviceOf(platform).SetPropertyValue(name, value), name);
        }

        private static List<string> Raised(INotifyPropertyChanged source)
        {
            List<string> raised = new List<string>();
            // The handler keeps filling the returned list after this method returns; it is never
            // removed, which is harmless because each test has its own platform.
            source.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            return raised;
        }

        #endregion

        #region Refresh lists

        /// <summary>
        /// Each row is a dotted path from the platform to a group that has an
        /// UpdateAllXGridProperties method.
        /// </summary>
        [Theory]
        [InlineData("CameraCharacteristicsInternal")]
        [InlineData("CameraSettingsInternal")]
        [InlineData("CameraSettingsInternal.ViewportInternal")]
        [InlineData("CompressionSettingsInternal")]
        [InlineData("CompressionSettingsInternal.ImageCompressionSettingsInternal")]
        [InlineData("CameraAdvancedSettingsInternal")]
        public void UpdateAllRefreshesOnlyPropertiesThatExistAndReadFromTheDevice(string path)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            object group = platform;
            foreach (string name in path.Split('.'))
            {
                group = group.GetType().GetProperty(name).GetValue(group, null);
            }
            List<string> raised = Raised((INotifyPropertyChanged)group);

            // Called by reflection because the groups share no shown type that declares the
            // method.
            group.GetType().GetMethod("UpdateAllXGridProperties").Invoke(group, null);

            Assert.NotEmpty(raised);
            // Each raised name must be a public property of the group, and its getter, which reads
            // from the device, must not throw.
            foreach (string name in raised)
            {
                System.Reflection.PropertyInfo property = group.GetType().GetProperty(name);
                Assert.True(property != null, name);
                property.GetValue(group, null);
            }
        }

        #endregion

        #region Camera characteristics

        [Fact]
        public void Characteristics_ReadRangesAndDatarateFromTheDevice()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmCameraCharacteristics c = platform.CameraCharacteristics;

            // The range strings are formatted with two decimals for fps, three for ms and none for
            // pixels, and the numeric bounds match them.
            Assert.Equal("1.00 - 60.00 fps", c.FramerateRangeString);
            Assert.Equal(new[] { 1.0, 60.0 }, new[] { c.MinimalFramerate, c.MaximalFramerate });
            Assert.Equal("0.020 - 1000.000 ms", c.ExposureTimeRangeString);
            Assert.Equal(new[] { 0.02, 1000.0 }, new[] { c.MinExposureTime, c.MaxExposureTime });
            Assert.Equal("16 - 1280 px", c.ImageWidthRangeString);
            Assert.Equal(new[] { 16, 1280 }, new[] { c.MinimalImageWidth, c.MaximalImageWidth });
            Assert.Equal("16 - 1024 px", c.ImageHeightRangeString);
            Assert.Equal(new[] { 16, 1024 }, new[] { c.MinimalImageHeight, c.MaximalImageHeight });

            // The data rate is passed through as the device string, unparsed.
            SetDevice(platform, "CameraInfos_Datarate", "12.50 MB/s");
            Assert.Equal("12.50 MB/s", c.Datarate);
        }

        #endregion

        #region Capture mode

        [Theory]
        [InlineData(PmCaptureModeSettings.CaptureModus.INTEGRATED)]
        [InlineData(PmCaptureModeSettings.CaptureModus.SEPARATE)]
        public void CaptureMode_IsWrittenAsIntReadBackAndRefreshesAdvancedAndCompression(PmCaptureModeSettings.CaptureModus mode)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            List<string> advanced = Raised(platform.CameraAdvancedSettingsInternal);
            List<string> compression = Raised(platform.CompressionSettingsInternal);

            // The enum is stored on the device as its int value and read back into the enum.
            platform.CaptureModeSettings.CaptureMode = mode;

            Assert.Equal((int)mode, TestPlatform.DeviceValue(platform, "CaptureModeSettings_CaptureMode"));
            Assert.Equal(mode, platform.CaptureModeSettings.CaptureMode);
            // The lists are compared exactly and in order, so a capture mode change must refresh
            // just these three advanced properties and these two compression groups.
            Assert.Equal(new[] { "UseCustomSize", "MeasurementArraySize", "SimultaneousRecordings" }, advanced);
            Assert.Equal(new[] { "VideoCodecSettings", "ImageCompressionSettings" }, compression);
        }

        #endregion

        #region Camera settings

        [Fact]
        public void CameraSettings_ReadFramerateAndExposureTruncatedFromDeviceStrings()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            // The device strings carry more decimals than the properties keep.
            SetDevice(platform, "CameraSettings_Framerate_String", "29.97003 fps");
            SetDevice(platform, "CameraSettings_ExposureTime_String", "12.3459 ms");

            // Reading truncates rather than rounds: 29.97003 becomes 29.97 with two decimals, and
            // 12.3459 becomes 12.345 with three, not 12.346.
            Assert.Equal(29.97, platform.CameraSettings.Framerate);
            Assert.Equal(12.345, platform.CameraSettings.ExposureTime);
        }

        /// <summary>
        /// The number of decimals written depends on the value's size: 29.97 gives "29.97", 0.05
        /// gives "0.050", 0.005 gives "0.0050". Values are clamped to 0 through 1000, so -3 is
        /// written as "0.0000" and 1500 as "1000.00".
        /// </summary>
        [Theory]
        [InlineData(29.97, "29.97")]
        [InlineData(0.05, "0.050")]
        [InlineData(0.005, "0.0050")]
        [InlineData(-3.0, "0.0000")]
        [InlineData(1500.0, "1000.00")]
        public void Framerate_IsClampedAndWrittenWithDecimalsBySize(double value, string expected)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();

            platform.CameraSettings.Framerate = value;

            Assert.Equal(expected, TestPlatform.DeviceValue(platform, "CameraSettings_Framerate_String"));
        }

        /// <summary>
        /// Writing always uses three decimals and rounds, so 12.3456 becomes "12.346". Values are
        /// clamped to 0 through 10000.
        /// </summary>
        [Theory]
        [InlineData(12.3456, "12.346")]
        [InlineData(-1.0, "0.000")]
        [InlineData(20000.0, "10000.000")]
        public void ExposureTime_IsClampedAndWrittenWithThreeDecimals(double value, string expected)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();

            platform.CameraSettings.ExposureTime = value;

            Assert.Equal(expected, TestPlatform.DeviceValue(platform, "CameraSettings_ExposureTime_String"));
        }

        /// <summary>
        /// The first number is taken, with a comma or a point as separator. "12,5 ms" gives 12.5;
        /// "approx. 1.2.3" stops at the second separator, giving 1.2; "-7x9" drops the sign, giving
        /// 7; "fps" has no digits and gives 0.
        /// </summary>
        [Theory]
        [InlineData("25.00 fps", 25.0)]
        [InlineData("12,5 ms", 12.5)]
        [InlineData("approx. 1.2.3", 1.2)]
        [InlineData("-7x9", 7.0)]
        [InlineData("fps", 0.0)]
        public void GetDoubleValueFromString_TakesTheFirstNumberWithEitherSeparator(string text, double expected)
        {
            Assert.Equal(expected, PmCameraSettings.GetDoubleValueFromString(text));
        }

        /// <summary>
        /// Columns are exposure supported, auto supported, requested auto and expected editability.
        /// In the rows, exposure is editable when it is supported and auto exposure is not both
        /// supported and on; the requested auto value reaches the device in every row, even when
        /// auto is unsupported.
        /// </summary>
        [Theory]
        [InlineData(true, true, false, true)]
        [InlineData(true, true, true, false)]
        [InlineData(true, false, true, true)]
        [InlineData(false, true, false, false)]
        public void AutoExposure_ReachesDeviceAndDecidesWhetherExposureIsEditable(bool exposureSupported, bool autoSupported, bool auto, bool editable)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            SetDevice(platform, "CameraSettings_Exposure_Supported", exposureSupported);
            SetDevice(platform, "CameraSettings_AutoExposure_Supported", autoSupported);

            platform.CameraSettings.AutoExposure = auto;

            Assert.Equal(auto, TestPlatform.DeviceValue(platform, "CameraSettings_AutoExposure"));
            Assert.Equal(auto, platform.CameraSettings.AutoExposure);
            Assert.Equal(editable, platform.CameraSettingsInternal.NotAutoExposureAndExposureSupported);
        }

        /// <summary>
        /// Grayscale forces grayscale subsampling, RGB24 turns grayscale subsampling into
        /// horizontal subsampling, and RGB24 leaves horizontal-vertical subsampling unchanged.
        /// </summary>
        [Theory]
        [InlineData(PmCameraSettings.ColorModus.GRAYSCALE, PmImageCompressionSettings.Subsampling.HOR_SUB, PmImageCompressionSettings.Subsampling.GRAYSCALE_SUB)]
        [InlineData(PmCameraSettings.ColorModus.RGB24, PmImageCompressionSettings.Subsampling.GRAYSCALE_SUB, PmImageCompressionSettings.Subsampling.HOR_SUB)]
        [InlineData(PmCameraSettings.ColorModus.RGB24, PmImageCompressionSettings.Subsampling.HOR_VER_SUB, PmImageCompressionSettings.Subsampling.HOR_VER_SUB)]
        public void ColorMode_AdjustsTheSubsampling(PmCameraSettings.ColorModus mode, PmImageCompressionSettings.Subsampling before, PmImageCompressionSettings.Subsampling after)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            // The subsampling enum is stored on the device as an int, like the colour mode.
            SetDevice(platform, "CompressionSettings_Subsampling", (int)before);

            platform.CameraSettings.ColorMode = mode;

            Assert.Equal((int)mode, TestPlatform.DeviceValue(platform, "CameraSettings_ColorMode"));
            Assert.Equal(mode, platform.CameraSettings.ColorMode);
            Assert.Equal((int)after, TestPlatform.DeviceValue(platform, "CompressionSettings_Subsampling"));
        }

        [Fact]
        public void SetDefault_DeviceRestoresTheGroupAndEveryGridPropertyRefreshes()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            // Both values are moved away from their defaults first, so the restore can be seen
            // afterwards.
            platform.CameraSettings.Framerate = 50.0;
            platform.CameraSettings.Viewport.ImageWidth = 640;
            List<string> settings = Raised(platform.CameraSettingsInternal);
            List<string> viewport = Raised(platform.CameraSettingsInternal.ViewportInternal);

            platform.CameraSettings.SetAllDefault();

            // The defaults the device restores are 25.00 fps and a width of 1280, and the group's
            // SetDefault grid flag reads false afterwards.
            Assert.Equal("25.00 fps", TestPlatform.DeviceValue(platform, "CameraSettings_Framerate_String"));
            Assert.Equal(1280, platform.CameraSettings.Viewport.ImageWidth);
            Assert.False(platform.CameraSettingsInternal.SetDefault);
            // xUnit's Subset takes the superset first, so each listed name must be among those
            // raised; other names may be raised as well.
            Assert.Subset(new HashSet<string>(settings), new HashSet<string> { "FramerateString", "Framerate",
                "ExposureTimeString", "ExposureTime", "AutoExposure", "ColorMode", "ViewportInternal" });
            Assert.Contains("ImageWidth", viewport);
        }

        #endregion

        #region Viewport

        [Fact]
        public void Viewport_SizePositionAndFlipReachTheDevice()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmCameraViewportSettings viewport = platform.CameraSettings.Viewport;

            viewport.ImageWidth = 640;
            viewport.ImageHeight = 480;
            viewport.ImagePosX = 32;
            viewport.ImagePosY = 16;
            viewport.FlipHorizontal = true;
            viewport.FlipVertical = true;

            // The values are compared as boxed objects, so the device must hold exactly int and
            // bool values, not other numeric types.
            Assert.Equal(new object[] { 640, 480, 32, 16, true, true }, new[] {
                TestPlatform.DeviceValue(platform, "CameraSettings_ImageWidth"), TestPlatform.DeviceValue(platform, "CameraSettings_ImageHeight"),
                TestPlatform.DeviceValue(platform, "CameraSettings_ImagePosX"), TestPlatform.DeviceValue(platform, "CameraSettings_ImagePosY"),
                TestPlatform.DeviceValue(platform, "CameraSettings_FlipHorizontal"), TestPlatform.DeviceValue(platform, "CameraSettings_FlipVertical") });
            Assert.Equal(new object[] { 640, 480, 32, 16, true, true }, new object[] { viewport.ImageWidth, viewport.ImageHeight,
                viewport.ImagePosX, viewport.ImagePosY, viewport.FlipHorizontal, viewport.FlipVertical });
        }

        /// <summary>
        /// Columns are offset support, running measurement and expected editability; both X and Y
        /// must follow the same rule.
        /// </summary>
        [Theory]
        [InlineData(true, false, true)]
        [InlineData(true, true, false)]
        [InlineData(false, false, false)]
        public void Viewport_OffsetEditableOnlyWhenSupportedAndStopped(bool supported, bool running, bool expected)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            SetDevice(platform, "CameraSettings_X_Offset_Supported", supported);
            SetDevice(platform, "CameraSettings_Y_Offset_Supported", supported);
            if (running)
            {
                // The default test platform is connected, so StartMeasurement puts it into the
                // running state the flag depends on.
                platform.StartMeasurement();
            }

            Assert.Equal(expected, platform.CameraSettingsInternal.ViewportInternal.OffsetXSupportedAndStopped);
            Assert.Equal(expected, platform.CameraSettingsInternal.ViewportInternal.OffsetYSupportedAndStopped);
        }

        #endregion

        #region Image compression

        [Fact]
        public void ImageCompression_OnOffQualityAndSubsamplingReachTheDevice()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmImageCompressionSettings compression = platform.CompressionSettings.ImageCompressionSettings;

            compression.ImageCompression = true;
            compression.CompressionQuality = 90;
            compression.CompressionSubsampling = PmImageCompressionSettings.Subsampling.HOR_VER_SUB;

            Assert.Equal(true, TestPlatform.DeviceValue(platform, "CompressionSettings_Compression"));
            Assert.Equal(90, TestPlatform.DeviceValue(platform, "CompressionSettings_CompressionQuality"));
            // The enum is stored as its int value; HOR_VER_SUB is 2.
            Assert.Equal(2, TestPlatform.DeviceValue(platform, "CompressionSettings_Subsampling"));
            Assert.True(compression.ImageCompression);
            Assert.Equal(90, compression.CompressionQuality);
            Assert.Equal(PmImageCompressionSettings.Subsampling.HOR_VER_SUB, compression.CompressionSubsampling);

            compression.ImageCompression = false;
            Assert.Equal(false, TestPlatform.DeviceValue(platform, "CompressionSettings_Compression"));
        }

        /// <summary>
        /// Quality is clamped to 1 through 100: 0 is written as 1 and 150 as 100.
        /// </summary>
        [Theory]
        [InlineData(0, 1)]
        [InlineData(150, 100)]
        public void CompressionQuality_IsClampedTo1To100(int value, int expected)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();

            platform.CompressionSettings.ImageCompressionSettings.CompressionQuality = value;

            Assert.Equal(expected, TestPlatform.DeviceValue(platform, "CompressionSettings_CompressionQuality"));
        }

        /// <summary>
        /// Per the rows, quality is editable while stopped if compression is on or the capture mode
        /// is SEPARATE; a running measurement makes it read-only even in SEPARATE mode.
        /// </summary>
        [Theory]
        [InlineData(PmCaptureModeSettings.CaptureModus.INTEGRATED, true, false, true)]
        [InlineData(PmCaptureModeSettings.CaptureModus.INTEGRATED, false, false, false)]
        [InlineData(PmCaptureModeSettings.CaptureModus.SEPARATE, false, false, true)]
        [InlineData(PmCaptureModeSettings.CaptureModus.SEPARATE, true, true, false)]
        public void CompressionQualityEditableWhenStoppedAndCompressionOnOrSeparate(PmCaptureModeSettings.CaptureModus mode, bool compressionOn, bool running, bool expected)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            SetDevice(platform, "CaptureModeSettings_CaptureMode", (int)mode);
            SetDevice(platform, "CompressionSettings_Compression", compressionOn);
            if (running)
            {
                platform.StartMeasurement();
            }

            Assert.Equal(expected, platform.CompressionSettingsInternal.ImageCompressionSettingsInternal.MeasurementStoppedAndCompressionOn);
        }

        #endregion

        #region Video codecs

        [Fact]
        public void Codec_SelectWritesIdFlagAndNameAndIsSelectedFollowsTheName()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmVideoCodecs codecs = platform.CompressionSettings.VideoCodecSettings.VideoCodecs;
            IPmVideoCodec h264 = codecs.GetItemByName("H.264 Baseline");
            IPmVideoCodec mjpg = codecs.GetItemByName("Motion JPEG");

            // Select writes the codec's ID, its config-dialog flag and its name to the device.
            h264.Select();

            Assert.Equal("H264", TestPlatform.DeviceValue(platform, "CompressionSettings_VideoCodec_ID"));
            Assert.Equal(false, TestPlatform.DeviceValue(platform, "CompressionSettings_VideoCodec_SupportsConfigDialog"));
            Assert.Equal("H.264 Baseline", TestPlatform.DeviceValue(platform, "CompressionSettings_VideoCodec_Name"));
            Assert.True(h264.IsSelected);
            Assert.False(mjpg.IsSelected);
            Assert.Same(h264, codecs.SelectedVideoCodec);

            // IsSelected follows the device's codec name, so changing the name on the device moves
            // the selection without Select being called.
            SetDevice(platform, "CompressionSettings_VideoCodec_Name", "Motion JPEG");
            Assert.True(mjpg.IsSelected);
            Assert.False(h264.IsSelected);
        }

        /// <summary>
        /// The config button is pressed, setting the device value to 1, only for the codec that
        /// offers property pages; the other leaves it at 0.
        /// </summary>
        [Theory]
        [InlineData("Motion JPEG", 1)]
        [InlineData("H.264 Baseline", 0)]
        public void Codec_OpenConfigDialogPressesTheButtonOnlyWithPropertyPages(string name, int expected)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmVideoCodec codec = platform.CompressionSettings.VideoCodecSettings.VideoCodecs.GetItemByName(name);

            codec.OpenConfigDialog();

            Assert.Equal(expected, TestPlatform.DeviceValue(platform, "CompressionSettings_VideoCodec_Config_Button"));
        }

        [Fact]
        public void Codecs_LookUpByIdNameAndIndex()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmVideoCodecs codecs = platform.CompressionSettings.VideoCodecSettings.VideoCodecs;

            // ID lookup is case-sensitive, so "h264" finds nothing.
            Assert.Equal("H.264 Baseline", codecs.GetItemByCodecID("H264").CodecName);
            Assert.Null(codecs.GetItemByCodecID("h264"));
            // Name lookup matches display names only, so an ID used as a name returns null.
            Assert.Equal("RAW", codecs.GetItemByName("No Compression").CodecID);
            Assert.Null(codecs.GetItemByName("MJPG"));
            // Index lookup starts at 0 and returns null past the end instead of throwing.
            Assert.Equal("MJPG", codecs.GetItemByIndex(0).CodecID);
            Assert.Null(codecs.GetItemByIndex(3));
            // Item accepts the string "2" and returns the RAW codec, but rejects an arbitrary
            // object with ArgumentException.
            Assert.Equal("RAW", codecs.Item("2").CodecID);
            Assert.Throws<ArgumentException>(() => codecs.Item(new object()));
            // Contains is true only when the name and the ID belong to the same codec.
            Assert.True(codecs.Contains("Motion JPEG", "MJPG"));
            Assert.False(codecs.Contains("Motion JPEG", "H264"));
        }

        #endregion

        #region Advanced settings

        [Fact]
        public void Advanced_ValuesReachTheDeviceAndArraySizeIsParsedTruncated()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            IPmCameraAdvancedSettings advanced = platform.CameraAdvancedSettings;

            advanced.UseCustomSize = true;
            advanced.SimultaneousRecordings = 3;
            // Written as a string truncated to three decimals: 2048.12345 becomes "2048.123".
            advanced.MeasurementArraySize = 2048.12345;

            Assert.Equal(true, TestPlatform.DeviceValue(platform, "CameraAPISettings_UseCustomSize"));
            Assert.Equal(3, TestPlatform.DeviceValue(platform, "CameraAPISettings_SimultaneousRecordings"));
            Assert.Equal("2048.123", TestPlatform.DeviceValue(platform, "CameraAPISettings_MeasurementArray_Size_String"));
            Assert.True(advanced.UseCustomSize);
            Assert.Equal(3, advanced.SimultaneousRecordings);

            // Reading takes the first number, accepts a comma and truncates to three decimals, so
            // "size 12,3456 kB" gives 12.345.
            SetDevice(platform, "CameraAPISettings_MeasurementArray_Size_String", "size 12,3456 kB");
            Assert.Equal(12.345, advanced.MeasurementArraySize);
            advanced.MeasurementArraySize = 1.001;
            Assert.Equal(1.001, advanced.MeasurementArraySize);
            // A device string without digits makes the getter throw FormatException, unlike
            // GetDoubleValueFromString, which returns 0.
            SetDevice(platform, "CameraAPISettings_MeasurementArray_Size_String", "kB");
            Assert.Throws<FormatException>(() => advanced.MeasurementArraySize);
        }

        /// <summary>
        /// Columns are capture mode, compression, custom size, running, then the three expected
        /// flags. In the rows, the integrated flag needs INTEGRATED mode, compression on and a
        /// stopped measurement; the custom flag also needs custom size; the separated flag needs
        /// SEPARATE mode and a stopped measurement, with compression not counting.
        /// </summary>
        [Theory]
        [InlineData(PmCaptureModeSettings.CaptureModus.INTEGRATED, true, true, false, true, true, false)]
        [InlineData(PmCaptureModeSettings.CaptureModus.INTEGRATED, true, false, false, true, false, false)]
        [InlineData(PmCaptureModeSettings.CaptureModus.INTEGRATED, false, true, false, false, false, false)]
        [InlineData(PmCaptureModeSettings.CaptureModus.INTEGRATED, true, true, true, false, false, false)]
        [InlineData(PmCaptureModeSettings.CaptureModus.SEPARATE, true, true, false, false, false, true)]
        [InlineData(PmCaptureModeSettings.CaptureModus.SEPARATE, true, true, true, false, false, false)]
        public void Advanced_EditabilityFollowsCompressionCaptureModeAndMeasurement(PmCaptureModeSettings.CaptureModus mode,
            bool compressionOn, bool customSize, bool running, bool integrated, bool custom, bool separated)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            SetDevice(platform, "CaptureModeSettings_CaptureMode", (int)mode);
            SetDevice(platform, "CompressionSettings_Compression", compressionOn);
            SetDevice(platform, "CameraAPISettings_UseCustomSize", customSize);
            if (running)
            {
                platform.StartMeasurement();
            }
            PmCameraAdvancedSettings advanced = platform.CameraAdvancedSettingsInternal;

            Assert.Equal(new[] { integrated, custom, separated }, new[] {
                advanced.CompressionOnAndStoppedAndIntegrated, advanced.CompressionOnAndStoppedAndCustomSize, advanced.StoppedAndSeparated });
        }

        #endregion

        #region CameraRangeCheckHelper

        /// <summary>
        /// Without automation, values are coerced. The int check clamps to 1 through 123 (0 gives
        /// 1, 200 gives 123); pow2 rounds up to a power of two (0 gives 1, 5 gives 8); mod2 moves
        /// an odd value one step further in the direction it changed (5 from 4 gives 6, 7 from 8
        /// gives 6).
        /// </summary>
        [Theory]
        [InlineData("int", 0, 0, 1, true)]
        [InlineData("int", 200, 0, 123, true)]
        [InlineData("int", 50, 0, 50, false)]
        [InlineData("pow2", 0, 0, 1, true)]
        [InlineData("pow2", 5, 0, 8, true)]
        [InlineData("pow2", 64, 0, 64, false)]
        [InlineData("mod2", 5, 4, 6, true)]
        [InlineData("mod2", 7, 8, 6, true)]
        [InlineData("mod2", 6, 4, 6, false)]
        public void RangeCheck_CoercesOrThrowsWhenAutomated(string check, int value, int oldValue, int expected, bool outOfRange)
        {
            // Left disconnected; the platform is only passed to the helper as an argument.
            VideoCapturingPlatform platform = TestPlatform.Create(connect: false);
            Func<int> run = () => check == "int" ? CameraRangeCheckHelper.DoIntRangeCheck(value, 1, 123, platform)
                : check == "pow2" ? CameraRangeCheckHelper.DoPow2RangeCheck(value, platform)
                : CameraRangeCheckHelper.DoModulo2RangeCheck(value, oldValue, platform);

            // The first call runs with no AutomationFlag and must return the coerced value.
            Assert.Equal(expected, run());
            // The flag is set for this block and disposed at its end; within it an out-of-range
            // value throws ArgumentException, while an in-range value is returned unchanged.
            using (new AutomationFlag(true))
            {
                if (outOfRange)
                {
                    Assert.Throws<ArgumentException>(() => run());
                }
                else
                {
                    Assert.Equal(expected, run());
                }
            }
        }

        [Fact]
        public void RangeCheck_ValueThatIsNoNumberThrowsArgumentException()
        {
            VideoCapturingPlatform platform = TestPlatform.Create(connect: false);

            // A value that is not a number throws ArgumentException even without the automation
            // flag.
            Assert.Throws<ArgumentException>(() => CameraRangeCheckHelper.DoIntRangeCheck(new object(), 1, 123, platform));
        }

        #endregion
    }
}
