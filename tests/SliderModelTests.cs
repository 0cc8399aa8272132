/*
 * Tests the model's rules through two tests. The theory sets Automatic and ValuesConfigurable,
 * then checks that SliderAndTextboxActive follows them. The fact records both model events and the
 * PropertyChanged names to check their payloads and order.
 */
using System.Collections.Generic;
using torneTec.PlatformObjects.WPFsliderTextCheckBoxControl.WPFcontrol;
using Xunit;

namespace torneTec.PlatformObjects.Tests
{
    /// <summary>
    /// Rules of the model behind the slider/text box/check box drop-down (issue 6): when the slider
    /// and text box are active, and that user changes travel out through the model's events and
    /// reach the bound control through PropertyChanged.
    /// </summary>
    public class SliderModelTests
    {
        /// <summary>
        /// Only the row with configurable true and automatic false expects the slider and text box
        /// to be active.
        /// </summary>
        [Theory]
        [InlineData(true, false, true)]
        [InlineData(true, true, false)]
        [InlineData(false, false, false)]
        [InlineData(false, true, false)]
        public void SliderAndTextBoxAreActiveOnlyWhileConfigurableAndNotAutomatic(bool configurable, bool automatic, bool active)
        {
            SliderTextCheckBoxControlModel model = new SliderTextCheckBoxControlModel();

            model.Automatic = automatic;
            model.ValuesConfigurable = configurable;
            Assert.Equal(active, model.SliderAndTextboxActive);

            // Toggling Automatic out and back checks that the flag is worked out again, not left
            // stale.
            model.Automatic = !automatic;
            model.Automatic = automatic;
            // The assertion below requires a direct write to the flag to leave the derived value
            // unchanged.
            model.SliderAndTextboxActive = !active;
            Assert.Equal(active, model.SliderAndTextboxActive);
        }

        [Fact]
        public void UserChangesCarryTheNewValuesAndNotifyTheControl()
        {
            SliderTextCheckBoxControlModel model = new SliderTextCheckBoxControlModel();
            List<object> received = new List<object>();
            List<string> raised = new List<string>();
            // Both events feed one list, so the payload order across the two events is checked
            // too.
            model.CurrentValueChanged += (sender, value) => { Assert.Same(model, sender); received.Add(value); };
            model.AutomaticFlagChanged += (sender, flag) => { Assert.Same(model, sender); received.Add(flag); };
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            model.CurrentValue = 42;
            model.Automatic = true;
            model.Automatic = false;

            Assert.Equal(new object[] { 42, true, false }, received);
            // Each Automatic change must raise SliderAndTextboxActive before Automatic, while
            // CurrentValue raises only its own name.
            Assert.Equal(new[] { "CurrentValue", "SliderAndTextboxActive", "Automatic", "SliderAndTextboxActive", "Automatic" }, raised);
        }
    }
}
