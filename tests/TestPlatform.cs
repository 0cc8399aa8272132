using System;
using System.IO;
using torneTec.PlatformObjects;
using torneTec.Simulation;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>
    /// Builds the platform as the host does, on the sample device file.
    /// </summary>
    internal static class TestPlatform
    {
        /// <summary>
        /// A new platform on a fresh device loaded from the sample file; connected unless told
        /// otherwise.
        /// </summary>
        public static VideoCapturingPlatform Create(bool connect = true)
        {
            SimulatedCameraDevice.DeviceFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleCameraDevice.txt");
            VideoCapturingPlatform platform = new VideoCapturingPlatform();
            if (connect)
            {
                platform.Connect();
            }
            return platform;
        }

        /// <summary>
        /// The simulated device behind the platform.
        /// </summary>
        public static SimulatedCameraDevice DeviceOf(VideoCapturingPlatform platform)
        {
            return (SimulatedCameraDevice)platform.Device;
        }

        /// <summary>
        /// The value of a device property, which must exist.
        /// </summary>
        public static object DeviceValue(VideoCapturingPlatform platform, string name)
        {
            object value;
            Assert.True(DeviceOf(platform).GetPropertyValue(name, out value), name);
            return value;
        }
    }
}
