// Stand-in for the host program: platform interfaces, the wizard purpose and the experiment
// service, as the plug-in uses them. The real host is not available here.
using System;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    /// <summary>
    /// The reason a wizard asks a platform for pages.
    /// </summary>
    public enum WizardPurpose
    {
        AddPlatformToExperiment
    }

    /// <summary>
    /// Standard wizard pages a platform supports.
    /// </summary>
    public enum SupportedPages
    {
        None
    }

    /// <summary>
    /// Declares the standard wizard pages of a platform.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WizardPagesAttribute : Attribute
    {
        public WizardPagesAttribute(SupportedPages pages)
        {
            Pages = pages;
        }

        public SupportedPages Pages { get; private set; }
    }

    /// <summary>
    /// Marks a platform that measures.
    /// </summary>
    public interface IPlatformMeasurement
    {
    }

    /// <summary>
    /// Connection events of a platform.
    /// </summary>
    public interface IConnectionEvents
    {
        event EventHandler<EventArgs> PlatformConnected;
        event EventHandler<EventArgs> PlatformDisconnected;
        event EventHandler<EventArgs> PlatformPlugged;
        event EventHandler<EventArgs> PlatformUnplugged;
    }

    /// <summary>
    /// Measurement events of a platform.
    /// </summary>
    public interface IMeasurementEvents
    {
        event EventHandler<EventArgs> PlatformMeasurementDataLost;
        event EventHandler<EventArgs> PlatformMeasurementStarted;
        event EventHandler<EventArgs> PlatformMeasurementStarting;
        event EventHandler<EventArgs> PlatformMeasurementStartingFailed;
        event EventHandler<EventArgs> PlatformMeasurementStopped;
    }

    /// <summary>
    /// Scope of a platform change in the experiment.
    /// </summary>
    public enum ExperimentPlatformAccessScope
    {
        ActiveExperiment
    }

    /// <summary>
    /// Names a platform that joined an experiment.
    /// </summary>
    public class ExperimentPlatformAccessEventArgs : EventArgs
    {
        public ExperimentPlatformAccessEventArgs(ExperimentPlatformAccessScope scope, string platformName)
        {
            Scope = scope;
            PlatformName = platformName;
        }

        public ExperimentPlatformAccessScope Scope { get; private set; }

        public string PlatformName { get; private set; }
    }

    /// <summary>
    /// Service that tells of platforms added to an experiment.
    /// </summary>
    public interface IExperimentPlatformAccess
    {
        event EventHandler<ExperimentPlatformAccessEventArgs> PlatformAdded;
    }

    /// <summary>
    /// The host's experiment service: its part raises PlatformAdded when a platform joins the
    /// active experiment.
    /// </summary>
    public class ExperimentPlatformAccess : IExperimentPlatformAccess
    {
        public event EventHandler<ExperimentPlatformAccessEventArgs> PlatformAdded;

        /// <summary>
        /// Raises PlatformAdded for the named platform.
        /// </summary>
        public void RaisePlatformAdded(ExperimentPlatformAccessScope scope, string platformName)
        {
            EventHandler<ExperimentPlatformAccessEventArgs> handler = PlatformAdded;
            if (handler != null)
            {
                handler(this, new ExperimentPlatformAccessEventArgs(scope, platformName));
            }
        }
    }
}

namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib
{
    /// <summary>
    /// Connection callbacks that the host calls on a platform.
    /// </summary>
    public interface IConnectionDeviceEvents
    {
        int OnPlatformConnected();
        int OnPlatformDisconnected();
        int OnPlatformPlugged();
        int OnPlatformUnplugged();
    }

    /// <summary>
    /// Measurement callbacks that the host calls on a platform.
    /// </summary>
    public interface IMeasurementDeviceEvents
    {
        int OnPlatformMeasurementDataLost();
        int OnPlatformMeasurementStarted();
        int OnPlatformMeasurementStarting();
        int OnPlatformMeasurementStartingFailed();
        int OnPlatformMeasurementStopped();
    }
}

namespace torneTec.Common.Types.Utilities
{
    using System.Collections.Generic;

    /// <summary>
    /// The host's service locator.
    /// </summary>
    public static class ServiceAccess
    {
        private static readonly Dictionary<Type, object> s_Services = new Dictionary<Type, object>();

        /// <summary>
        /// Registers the service for T, replacing an earlier one.
        /// </summary>
        public static void RegisterService<T>(T service) where T : class
        {
            lock (s_Services)
            {
                s_Services[typeof(T)] = service;
            }
        }

        /// <summary>
        /// Returns the service registered for T, or null.
        /// </summary>
        public static T GetService<T>() where T : class
        {
            lock (s_Services)
            {
                object service;
                return s_Services.TryGetValue(typeof(T), out service) ? (T)service : null;
            }
        }
    }
}

namespace torneTec.Common.Wizard
{
    /// <summary>
    /// A wizard page that can keep the wizard from moving on.
    /// </summary>
    public interface IWizardInhibitNextPage
    {
        bool IsSwitchToNextPageAllowed { get; }
    }

    /// <summary>
    /// A wizard page that is told when it is shown and left, and how the wizard ended.
    /// </summary>
    public interface IWizardPane
    {
        void PaneEntered();
        void PaneLeft();
        void WizardCanceled();
        void WizardFinished();
    }
}

namespace torneTec.Common.HelpAccess
{
    /// <summary>
    /// Something that names its help topic.
    /// </summary>
    public interface IHelpIDSupporter
    {
        int HelpID { get; }
    }
}
