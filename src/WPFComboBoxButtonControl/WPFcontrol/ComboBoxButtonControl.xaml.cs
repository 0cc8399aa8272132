/*
 * WPF user control whose model-taking constructor sets that model as DataContext after
 * InitializeComponent, so XAML bindings resolve against it; the parameterless constructor leaves
 * DataContext unset.
 */
using System.Windows;
using System.Windows.Controls;

namespace torneTec.PlatformObjects.WPFComboBoxButtonControl.WPFcontrol
{
    /// <summary>
    /// Interaction logic for ComboBoxButtonControl.xaml
    /// </summary>
    public partial class ComboBoxButtonControl : UserControl
    {
        private ComboBoxButtonControlModel m_controlModel;

        public ComboBoxButtonControl()
        {
            InitializeComponent();
        }

        public ComboBoxButtonControl(ComboBoxButtonControlModel controlModel)
        {
            this.m_controlModel = controlModel;
            InitializeComponent();
            this.DataContext = this.m_controlModel;
        }
    }
}
