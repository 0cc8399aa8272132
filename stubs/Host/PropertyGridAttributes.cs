// Stand-in for the host program: the attributes its property grid reads. The real host is not
// available here. The Localizable* attributes derive from the standard ones, so that a standard
// PropertyGrid shows the plug-in's own texts; the others keep their arguments.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace torneTec.Visualization
{
    /// <summary>
    /// Names the help topic of a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class HelpIDAttribute : Attribute
    {
        public HelpIDAttribute(int helpId)
        {
            HelpId = helpId;
        }

        public int HelpId { get; private set; }
    }
}

namespace torneTec.Visualization.PropertyGrid
{
    /// <summary>
    /// Reads a text from the resources named by their base name and assembly.
    /// </summary>
    internal static class ResourceText
    {
        private static readonly Dictionary<string, ResourceManager> s_Managers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// Returns the text of resourceId, or resourceId itself where there is none.
        /// </summary>
        public static string Get(string resourceId, string resourceBaseName, string assemblyName)
        {
            ResourceManager manager;
            lock (s_Managers)
            {
                string key = resourceBaseName + ", " + assemblyName;
                if (!s_Managers.TryGetValue(key, out manager))
                {
                    manager = new ResourceManager(resourceBaseName, Assembly.Load(assemblyName));
                    s_Managers[key] = manager;
                }
            }
            return manager.GetString(resourceId) ?? resourceId;
        }
    }

    /// <summary>
    /// Display name read from resources.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string m_ResourceBaseName;
        private readonly string m_AssemblyName;

        public LocalizableDisplayNameAttribute(string resourceId, string resourceBaseName, string assemblyName)
            : base(resourceId)
        {
            m_ResourceBaseName = resourceBaseName;
            m_AssemblyName = assemblyName;
        }

        public override string DisplayName
        {
            get { return ResourceText.Get(DisplayNameValue, m_ResourceBaseName, m_AssemblyName); }
        }
    }

    /// <summary>
    /// Description read from resources.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly string m_ResourceBaseName;
        private readonly string m_AssemblyName;

        public LocalizableDescriptionAttribute(string resourceId, string resourceBaseName, string assemblyName)
            : base(resourceId)
        {
            m_ResourceBaseName = resourceBaseName;
            m_AssemblyName = assemblyName;
        }

        public override string Description
        {
            get { return ResourceText.Get(DescriptionValue, m_ResourceBaseName, m_AssemblyName); }
        }
    }

    /// <summary>
    /// Category read from resources, with its place in the grid.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableCategoryAttribute : CategoryAttribute
    {
        private readonly string m_ResourceBaseName;
        private readonly string m_AssemblyName;

        public LocalizableCategoryAttribute(string resourceId, string resourceBaseName, string assemblyName, int sortOrder)
            : base(resourceId)
        {
            m_ResourceBaseName = resourceBaseName;
            m_AssemblyName = assemblyName;
            SortOrder = sortOrder;
        }

        public int SortOrder { get; private set; }

        protected override string GetLocalizedString(string value)
        {
            return ResourceText.Get(value, m_ResourceBaseName, m_AssemblyName);
        }
    }

    /// <summary>
    /// Place of a property in the grid.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SortOrderAttribute : Attribute
    {
        public SortOrderAttribute(int sortOrder)
        {
            SortOrder = sortOrder;
        }

        public int SortOrder { get; private set; }
    }

    /// <summary>
    /// Binds a property's use to the value of another property.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class DependencyInvokeBindingAttribute : Attribute
    {
        public DependencyInvokeBindingAttribute(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; private set; }

        public object Value { get; private set; }
    }

    /// <summary>
    /// Steps and limits of a spin button.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SpinButtonIncrementAttribute : Attribute
    {
        public SpinButtonIncrementAttribute(double smallIncrement, double largeIncrement, double minimum, double maximum)
        {
            SmallIncrement = smallIncrement;
            LargeIncrement = largeIncrement;
            Minimum = minimum;
            Maximum = maximum;
        }

        public double SmallIncrement { get; private set; }

        public double LargeIncrement { get; private set; }

        public double Minimum { get; private set; }

        public double Maximum { get; private set; }
    }

    /// <summary>
    /// Unit of a value.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UnitAttribute : Attribute
    {
        public UnitAttribute(string unit)
        {
            Unit = unit;
        }

        public string Unit { get; private set; }
    }

    /// <summary>
    /// Whether a grid entry starts expanded.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ExpandedAttribute : Attribute
    {
        public ExpandedAttribute(bool expanded)
        {
            Expanded = expanded;
        }

        public bool Expanded { get; private set; }
    }

    /// <summary>
    /// Kinds of action buttons.
    /// </summary>
    public enum ActionButtonType
    {
        Button,
        UpdateGrid
    }

    /// <summary>
    /// Shows a property as an action button.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ActionButtonAttribute : Attribute
    {
        public ActionButtonAttribute(string resourceId, string resourceBaseName, string assemblyName, ActionButtonType type)
        {
            ResourceId = resourceId;
            ResourceBaseName = resourceBaseName;
            AssemblyName = assemblyName;
            Type = type;
        }

        public string ResourceId { get; private set; }

        public string ResourceBaseName { get; private set; }

        public string AssemblyName { get; private set; }

        public ActionButtonType Type { get; private set; }
    }
}

namespace torneTec.Common.PropertyGrid
{
    /// <summary>
    /// Description of an enum value, read from resources.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizableEnumDescriptionAttribute : Attribute
    {
        public LocalizableEnumDescriptionAttribute(string resourceId, string resourceBaseName, string assemblyName)
        {
            ResourceId = resourceId;
            ResourceBaseName = resourceBaseName;
            AssemblyName = assemblyName;
        }

        public string ResourceId { get; private set; }

        public string ResourceBaseName { get; private set; }

        public string AssemblyName { get; private set; }
    }
}
