/*
 * Holds an inclusive integer range as two dependency properties, MinimumRange and MaximumRange,
 * both defaulting to 0. Because the class is a FrameworkElement, the limits can be set through
 * bindings, and RangeValidator reads them through its Range property.
 */
using System.Windows;
using System.Windows.Controls;

namespace torneTec.PlatformObjects.WPFsliderTextCheckBoxControl.WPFcontrol
{
	public class RangeContainer : FrameworkElement
	{
            /// <summary>
            /// The registered name MaximumRange must stay equal to the CLR property name for XAML
            /// bindings to resolve.
            /// </summary>
            public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
			  "MaximumRange",
			  typeof(int),
			  typeof(RangeContainer),
			  new UIPropertyMetadata(0));

            public int MaximumRange
            {
                  get { return (int)GetValue(MaximumProperty); }
                  set { SetValue(MaximumProperty, value); }
            }

            // Using a DependencyProperty as the backing store for Minimum.  This enables animation, styling, binding, etc...
            public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
                  "MinimumRange",
                  typeof(int),
                  typeof(RangeContainer),
                  new UIPropertyMetadata(0));

            public int MinimumRange
            {
                  get { return (int)GetValue(MinimumProperty); }
                  set { SetValue(MinimumProperty, value); }
            }
	}
}
