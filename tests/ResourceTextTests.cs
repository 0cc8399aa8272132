using System;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>
    /// The property grid's texts come from Properties/Resources, not from the keys.
    /// </summary>
    public class ResourceTextTests
    {
        private static readonly Attribute[] s_Browsable = new Attribute[] { BrowsableAttribute.Yes };

        [Fact]
        public void PropertyGridShowsResourceTexts()
        {
            VideoCapturingPlatform platform = TestPlatform.Create();

            // The top level as a standard PropertyGrid reads it: browsable properties only.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(platform, s_Browsable);
            string[] categories = properties.Cast<PropertyDescriptor>().Select(p => p.Category).Distinct().ToArray();
            Assert.Contains("Camera Selection", categories);
            Assert.Contains("Camera Settings", categories);
            Assert.Contains("Camera Control Settings", categories);
            Assert.DoesNotContain(categories, c => c.StartsWith("IDS_", StringComparison.Ordinal));
            Assert.Equal("Camera Selection", properties["CameraSelectionInternal"].DisplayName);

            // An expanded settings object, as the grid reads its child entries.
            PropertyDescriptor settings = properties["CameraSettingsInternal"];
            PropertyDescriptor framerate = settings.Converter.GetProperties(null, settings.GetValue(platform), s_Browsable)["Framerate"];
            Assert.Equal("Frame Rate", framerate.DisplayName);
            Assert.Equal("Frame rate that should be used for the capture", framerate.Description);
        }
    }
}
