/*
 * Tests the platform object itself rather than a settings group. It checks that a device property
 * name is routed to PropertyChanged on the nested settings object that shows it, reaching that
 * object through a dotted property path resolved by reflection. It checks that automation calls
 * made from the test thread are carried out on a thread holding a SynchronizationContext, with
 * events raised there. It also checks the order of the connect, measurement and disconnect events,
 * and how the platform reacts when the experiment service announces an added platform. The
 * experiment test registers a service in the static ServiceAccess and clears it in a finally
 * block, so other tests never see it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using torneTec.Common.Types.Utilities;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>
    /// The platform's own jobs: routing device changes to the grid, automation from another
    /// thread, the connection and measurement lifecycle, and joining the experiment.
    /// </summary>
    public class PlatformTests
    {
        #region Device property changes reach the grid

        /// <summary>
        /// Each row gives a device property name, the dotted path to the settings object that must
        /// react, and the name it must raise. For example, CameraSettings_ImageWidth goes to the
        /// viewport, not to the camera settings; ImageQuality_Hue_Automatic raises Hue;
        /// CompressionSettings_VideoCodec_Name raises VideoCodecs.
        /// </summary>
        [Theory]
        [InlineData("CameraInfos_Datarate", "CameraCharacteristicsInternal", "Datarate")]
        [InlineData("CaptureModeSettings_CaptureMode", "CaptureModeSettingsInternal", "CaptureMode")]
        [InlineData("CameraSettings_ColorMode", "CameraSettingsInternal", "ColorMode")]
        [InlineData("CameraSettings_ImageWidth", "CameraSettingsInternal.ViewportInternal", "ImageWidth")]
        [InlineData("CompressionSettings_CompressionQuality", "CompressionSettingsInternal.ImageCompressionSettingsInternal", "CompressionQuality")]
        [InlineData("CompressionSettings_VideoCodec_Name", "CompressionSettingsInternal.VideoCodecSettingsInternal", "VideoCodecs")]
        [InlineData("ImageQuality_Hue_Automatic", "ImageQualitySettingsInternal", "Hue")]
        [InlineData("CameraControl_Zoom_CurrentValue", "CameraControlSettingsInternal", "Zoom")]
        [InlineData("CameraAPISettings_MeasurementArray_Size_String", "CameraAdvancedSettingsInternal", "MeasurementArraySize")]
        public void DeviceChangeIsRoutedToTheSettingsObjectThatShowsIt(string deviceName, string path, string expectedName)
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            INotifyPropertyChanged settings = (INotifyPropertyChanged)Resolve(platform, path);
            List<string> raised = new List<string>();
            settings.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            // Both entry points are fed the same name, and exactly two events are expected, one
            // from each, so neither path may raise extra names on this object.
            platform.OnSingleDevicePropertyChanged(deviceName);
            string[] names = { deviceName };
            // The multi-name entry point takes the array by ref, hence the local.
            platform.OnMultipleDevicePropertiesChanged(ref names);

            Assert.Equal(new[] { expectedName, expectedName }, raised);
        }

        [Fact]
        public void UnknownDeviceNameRefreshesNothing()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();
            List<string> raised = new List<string>();
            // The same nine objects the routing theory resolves, so an unknown name may refresh
            // none of them.
            foreach (string path in new[] { "CameraCharacteristicsInternal", "CaptureModeSettingsInternal", "CameraSettingsInternal",
                "CameraSettingsInternal.ViewportInternal", "CompressionSettingsInternal.ImageCompressionSettingsInternal",
                "CompressionSettingsInternal.VideoCodecSettingsInternal", "ImageQualitySettingsInternal",
                "CameraControlSettingsInternal", "CameraAdvancedSettingsInternal" })
            {
                ((INotifyPropertyChanged)Resolve(platform, path)).PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            }

            // An unknown device name maps to an empty interface name, and the single-change entry
            // point returns 0 for it.
            Assert.Equal("", platform.DevicePropertyNameToInterfacePropertyName("CameraSettings_NoSuchProperty"));
            Assert.Equal(0, platform.OnSingleDevicePropertyChanged("CameraSettings_NoSuchProperty"));
            Assert.Empty(raised);
        }

        private static object Resolve(object target, string path)
        {
            // Each dot-separated segment must be a public property of the current object's runtime
            // type; an unknown segment throws, because GetProperty returns null.
            foreach (string name in path.Split('.'))
            {
                target = target.GetType().GetProperty(name).GetValue(target, null);
            }
            return target;
        }

        #endregion

        #region Automation from another thread

        [Fact]
        public void AutomationMembersRunOnThePlatformThreadAndReturnTheBaseValues()
        {
            // The using block makes Dispose stop the queue loop and join the thread even when an
            // assertion fails.
            using (PlatformThread owner = new PlatformThread())
            {
                // The platform is created and named on the owner thread, where the PlatformThread
                // context is current; Run blocks until that is done.
                VideoCapturingPlatform platform = owner.Run(() =>
                {
                    // Created with false so it starts disconnected, as checked below before
                    // Connect.
                    VideoCapturingPlatform created = TestPlatform.Create(false);
                    created.Name = "Camera platform";
                    created.DisplayName = "Camera platform (display)";
                    created.UniqueName = "CameraPlatform_1";
                    created.IsAssignable = true;
                    created.VariableDescriptions = "variables";
                    created.ActiveVariableDescription = "active variables";
                    return created;
                });
                // From here on, every member is called from the test thread through the automation
                // interface.
                IPmVideoCapturingPlatform automation = platform;
                List<Thread> eventThreads = new List<Thread>();
                // Only Connected and MeasurementStarted are recorded; each handler stores the
                // thread it ran on.
                platform.PlatformConnected += (sender, e) => eventThreads.Add(Thread.CurrentThread);
                platform.PlatformMeasurementStarted += (sender, e) => eventThreads.Add(Thread.CurrentThread);

                Assert.Equal("Camera platform", automation.Name);
                Assert.Equal("Camera platform (display)", automation.DisplayName);
                Assert.Equal("CameraPlatform_1", automation.UniqueName);
                Assert.True(automation.IsAssignable);
                // Type and Capabilities are never set by the test, so these are the values the
                // platform supplies itself.
                Assert.Equal(PlatformType.DstVideoCapturing, automation.Type);
                Assert.Equal(default(Capabilities), automation.Capabilities);
                Assert.Equal("variables", automation.VariableDescriptions);
                Assert.Equal("active variables", automation.ActiveVariableDescription);
                Assert.Equal(ConnectionState.Disconnected, automation.ConnectionState);

                // The full lifecycle runs from the test thread: connect, online calibration start
                // and stop, measurement start and stop, disconnect, with each Can check taken just
                // before its call.
                automation.Connect();
                Assert.Equal(ConnectionState.Connected, automation.ConnectionState);
                Assert.True(automation.CanStartMeasurement());
                Assert.True(automation.CanStartOnlineCalibration());
                automation.StartOnlineCalibration();
                Assert.True(automation.CanStopOnlineCalibration());
                automation.StopOnlineCalibration();
                automation.StartMeasurement();
                Assert.Equal(MeasurementState.Running, automation.MeasurementState);
                Assert.True(automation.CanStopMeasurement());
                automation.StopMeasurement();
                Assert.Equal(MeasurementState.Stopped, automation.MeasurementState);
                automation.Disconnect();
                Assert.Equal(ConnectionState.Disconnected, automation.ConnectionState);

                // Both recorded events must have been raised on the owner thread, once each, in
                // the order they fired.
                Assert.Equal(new[] { owner.Thread, owner.Thread }, eventThreads);
            }
        }

        /// <summary>
        /// A thread with a synchronization context that runs what is sent to it, as the host's
        /// user-interface thread does.
        /// </summary>
        private sealed class PlatformThread : SynchronizationContext, IDisposable
        {
            /// <summary>
            /// The work queue the owner thread drains; BlockingCollection lets the thread block
            /// while the queue is empty.
            /// </summary>
            private readonly BlockingCollection<Action> m_Queue = new BlockingCollection<Action>();

            public PlatformThread()
            {
                // The loop makes this object the thread's current context, then runs queued
                // actions one at a time in order until CompleteAdding is called and the queue is
                // empty.
                Thread = new Thread(() =>
                {
                    SetSynchronizationContext(this);
                    foreach (Action action in m_Queue.GetConsumingEnumerable())
                    {
                        action();
                    }
                });
                Thread.Start();
            }

            public Thread Thread { get; private set; }

            /// <summary>
            /// Send blocks until the function has run on the owner thread, so result is assigned
            /// before it is returned.
            /// </summary>
            public T Run<T>(Func<T> function)
            {
                T result = default(T);
                Send(state => result = function(), null);
                return result;
            }

            /// <summary>
            /// The caller waits until the owner thread has run the callback and set the event.
            /// Calling this from the owner thread itself would wait forever, because its loop is
            /// busy with the caller.
            /// </summary>
            public override void Send(SendOrPostCallback callback, object state)
            {
                using (ManualResetEventSlim done = new ManualResetEventSlim())
                {
                    m_Queue.Add(() => { callback(state); done.Set(); });
                    done.Wait();
                }
            }

            public void Dispose()
            {
                // CompleteAdding lets GetConsumingEnumerable finish once the queued actions have
                // run, and Join waits for the loop to end.
                m_Queue.CompleteAdding();
                Thread.Join();
            }
        }

        #endregion

        #region Lifecycle

        [Fact]
        public void LifecycleFiresTheEventsInOrderAndConnectRefreshesTheCameras()
        {
            // Disconnected at the start so that Connect is what raises PlatformConnected.
            VideoCapturingPlatform platform = TestPlatform.Create(false);
            List<string> events = new List<string>();
            // The camera count is taken inside the Connected handler, so the list must already be
            // refreshed when the event fires.
            platform.PlatformConnected += (sender, e) => events.Add("Connected:" + platform.CameraSelectionInternal.AvailableCameras.Count);
            platform.PlatformMeasurementStarting += (sender, e) => events.Add("Starting");
            platform.PlatformMeasurementStarted += (sender, e) => events.Add("Started");
            platform.PlatformMeasurementStopped += (sender, e) => events.Add("Stopped");
            platform.PlatformDisconnected += (sender, e) => events.Add("Disconnected");
            // The number of cameras the simulated device offers, which the selection must show
            // after Connect.
            int cameras = TestPlatform.DeviceOf(platform).Cameras.Count;

            platform.Connect();
            platform.StartMeasurement();
            platform.StopMeasurement();
            platform.Disconnect();

            // The exact sequence is required: Starting comes before Started, and no event fires
            // twice.
            Assert.Equal(new[] { "Connected:" + cameras, "Starting", "Started", "Stopped", "Disconnected" }, events);
        }

        #endregion

        #region Joining the experiment

        [Theory]
        [InlineData("VideoCapturing 1", true)]
        [InlineData("Another platform", false)]
        public void PlatformAddedTellsTheDeviceOnlyForThisPlatform(string addedName, bool told)
        {
            ExperimentPlatformAccess experiment = new ExperimentPlatformAccess();
            // Registered in the static ServiceAccess before the platform is created; it is cleared
            // again in the finally block.
            ServiceAccess.RegisterService<IExperimentPlatformAccess>(experiment);
            VideoCapturingPlatform platform = TestPlatform.Create();
            try
            {
                // Only an added platform with exactly this name should reach the device, as the
                // second row shows.
                platform.PoExperimentName = "VideoCapturing 1";

                // Raising PlatformAdded for the active experiment is the only trigger; the theory
                // varies just the name.
                experiment.RaisePlatformAdded(ExperimentPlatformAccessScope.ActiveExperiment, addedName);

                Assert.Equal(told, TestPlatform.DeviceOf(platform).AddedToExperiment);
            }
            finally
            {
                // The platform is disposed before the service registration is cleared.
                platform.Dispose();
                // Registering null clears the service for tests that run later.
                ServiceAccess.RegisterService<IExperimentPlatformAccess>(null);
            }
        }

        #endregion
    }
}
