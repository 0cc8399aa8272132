using System.Windows;
using System.Windows.Controls;

namespace torneTec.PlatformObjects.WPFsliderTextCheckBoxControl.WPFcontrol
{
	/// <summary>
	/// Interaktionslogik für SliderTextCheckBoxControl.xaml
	/// </summary>
	public partial class SliderTextCheckBoxControl : System.Windows.Controls.UserControl
	{
		private SliderTextCheckBoxControlModel m_controlModel;

		public SliderTextCheckBoxControl()
		{
			InitializeComponent();
		}

		public SliderTextCheckBoxControl(SliderTextCheckBoxControlModel controlModel)
		{
			// The model has to be set before DataContext is assigned below.
			m_controlModel = controlModel;
			InitializeComponent();

			this.DataContext = m_controlModel;

			// calculated width and height of the SliderTextCheckBoxControl
			// plus borders (the borders are added 2 times cause the control counts
			// his own borders and not those of the grid)
			this.MinWidth = grid1.Width + 2;
			// The grid has fixed XAML sizes (250x26), so the minimum size works out to 252x28.
			this.MinHeight = grid1.Height + 2;
		}
    }
}
