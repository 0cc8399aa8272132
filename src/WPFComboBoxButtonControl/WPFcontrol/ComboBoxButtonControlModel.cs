/*
 * View model for a codec combo box with a configure button. It wraps PmVideoCodecs in a
 * CollectionView for binding and tracks the current codec. On a change it raises
 * CurrentCodecChanged and then PropertyChanged. The configure command is enabled by
 * PropPageDialogAvailable, and running it only raises ConfigButtonClicked, so subscribers must
 * open the dialog themselves.
 */
using torneTec.PlatformObjects.WPFComboBoxButtonControl.WPFUtils;
using torneTec.PlatformObjects.VideoCapturing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;

namespace torneTec.PlatformObjects.WPFComboBoxButtonControl.WPFcontrol
{
    public class ComboBoxButtonControlModel : INotifyPropertyChanged
    {
        private readonly CollectionView videoCodecs;
        private PmVideoCodec currentCodec;

        public delegate void CurrentCodecHandler(object sender, string codecName, object codec);
        public event CurrentCodecHandler CurrentCodecChanged;
        public event EventHandler ConfigButtonClicked;
        /// <summary>
        /// Starting with an empty delegate lets the setters raise PropertyChanged without a null
        /// check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        
        private RelayCommand configCodecCommand;
        private bool propPageAvailable;

        public ComboBoxButtonControlModel(PmVideoCodecs vidCodecs)
        {
            this.videoCodecs = new CollectionView(vidCodecs);
            // Going through the setter also sets PropPageDialogAvailable. CurrentCodecChanged has
            // no subscribers yet, so OnCurrentCodecChanged does nothing here.
            this.CurrentCodec = vidCodecs.SelectedVideoCodecInternal;
        }

        protected void OnCurrentCodecChanged(object sender, string codecName, Object codec)
        {
            if (null != CurrentCodecChanged)
            {
                CurrentCodecChanged(sender, codecName, codec);
            }
        }

        public ICommand ConfigCodecCommand
        {
            get
            {
                // The command is built once on first access and the same instance is returned
                // afterwards.
                if (this.configCodecCommand == null)
                {
                    this.configCodecCommand = new RelayCommand(
                        ExecuteConfigCodecCommand,
                        CanExecuteConfigCodecCommand
                        );
                }
                return this.configCodecCommand;
            }
        }

        private bool CanExecuteConfigCodecCommand(Object p)
        {
            // The command's enabled state comes straight from the flag set by the CurrentCodec
            // setter.
            return PropPageDialogAvailable;
        }

        private void ExecuteConfigCodecCommand(Object p)
        {
            if (null != ConfigButtonClicked)
            {
                ConfigButtonClicked(this, new EventArgs());
            }
        }

        public CollectionView VideoCodecs
        {
            get { return this.videoCodecs; }
        }

        public PmVideoCodec CurrentCodec
        {
            get
            {
                return this.currentCodec;
            }
            set
            {
                // A cleared selection (null) has no name and no property pages.
                if (this.currentCodec == value) return;
                this.currentCodec = value;
                // PropPageDialogAvailable is updated first, so listeners see the new codec's flag.
                PropPageDialogAvailable = currentCodec != null && currentCodec.IsConfigDialogAvailable;
                // Subscribers receive the codec name, or null when the selection is cleared, along
                // with the codec object itself. They hear of the change before
                // PropertyChanged("CurrentCodec") fires.
                OnCurrentCodecChanged(this, currentCodec != null ? currentCodec.CodecName : null, currentCodec);
                PropertyChanged(this, new PropertyChangedEventArgs("CurrentCodec"));
            }
        }

        public bool PropPageDialogAvailable
        {
            get 
            {
                return propPageAvailable;
            }
            set 
            {
                // PropertyChanged is raised even when the value is unchanged, so each codec change
                // notifies this property once.
                propPageAvailable = value;
                PropertyChanged(this, new PropertyChangedEventArgs("PropPageDialogAvailable"));
            }
        }
    }
}
