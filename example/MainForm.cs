using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace torneTec.PlatformObjects.Example
{
    /// <summary>
    /// The host's main window: a property grid on the platform.
    /// </summary>
    internal class MainForm : Form
    {
        private readonly PropertyGrid m_Grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public MainForm(VideoCapturingPlatform platform)
        {
            Text = "Video capturing platform";
            ClientSize = new System.Drawing.Size(640, 720);
            Controls.Add(m_Grid);
            // Mono's PropertyGrid leaves out, in its categorized view, an entry whose name is the
            // name of its category, as "Camera Selection" is; the alphabetical view shows it.
            // The toolbar is hidden above: switching Mono's grid to categorized at run time ends the program.
            m_Grid.PropertySort = PropertySort.Alphabetical;
            m_Grid.SelectedObject = platform;

            // The grid is refreshed when the platform asks for it, or when a settings object
            // that the grid shows reports a change.
            platform.Updated += RefreshGrid;
            Subscribe(platform, 2);
        }

        /// <summary>
        /// Listens to the component and to the expandable settings below it.
        /// </summary>
        private void Subscribe(object component, int depth)
        {
            INotifyPropertyChanged notifier = component as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged += RefreshGrid;
            }
            if (depth == 0)
            {
                return;
            }
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(component))
            {
                if (property.Converter is ExpandableObjectConverter)
                {
                    Subscribe(property.GetValue(component), depth - 1);
                }
            }
        }

        private void RefreshGrid(object sender, PropertyChangedEventArgs e)
        {
            m_Grid.Refresh();
        }
    }
}
