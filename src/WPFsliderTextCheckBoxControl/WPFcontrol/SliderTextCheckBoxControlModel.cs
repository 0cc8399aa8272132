namespace torneTec.PlatformObjects.WPFsliderTextCheckBoxControl.WPFcontrol
{
    using System.ComponentModel;

    /// <summary>
    /// Helper class for SliderTextCheckBoxControl
    /// </summary>
    public class SliderTextCheckBoxControlModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the values the bound control reads; every setter raises
        /// PropertyChanged with the property name as a string.
        /// </summary>
        private bool sliderAndTextboxActive;
        private int sliderMinimum;
        private int sliderMaximum;
        private int sliderPosition;
        private bool automatic;

        /// <summary>
        /// The delegate of CurrentValue events.
        /// </summary>
        /// <param name="sender">The sender of the message.</param>
        /// <param name="currentValue">Value to be transmitted within the event.</param>
        public delegate void CurrentValueHandler(object sender, int currentValue);

        /// <summary>
        /// The CurrentValue event is used to transmit a int value.
        /// </summary>
        public event CurrentValueHandler CurrentValueChanged;

        /// <summary>
        /// OnCurrentValueChanged call.
        /// </summary>
        /// <param name="sender">The sender of the message.</param>
        /// <param name="currentValue">Value to be transmitted with the event.</param>
        protected void OnCurrentValueChanged(object sender, int currentValue)
        {
            if (null != this.CurrentValueChanged)
            {
                this.CurrentValueChanged(sender, currentValue);
            }
        }

        /// <summary>
        /// The delegate of AutomaticFlag events.
        /// </summary>
        /// <param name="sender">The sender of the message.</param>
        /// <param name="automaticFlag">Value to be transmitted within the event.</param>
        public delegate void AutomaticFlagHandler(object sender, bool automaticFlag);

        /// <summary>
        /// The AutomaticFlag event is used to transmit a bool value if a GUI element is active or not.
        /// </summary>
        public event AutomaticFlagHandler AutomaticFlagChanged;

        /// <summary>
        /// OnAutomaticFlagChanged call.
        /// </summary>
        /// <param name="sender">The sender of the message.</param>
        /// <param name="automaticFlag">Value to be transmitted with the event.</param>
        protected void OnAutomaticFlagChanged(object sender, bool automaticFlag)
        {
            if (null != this.AutomaticFlagChanged)
            {
                this.AutomaticFlagChanged(sender, automaticFlag);
            }
        }

        /// <summary>
        /// Sets the ValuesConfigurable flag and all additonal affected flags.
        /// </summary>
        public bool ValuesConfigurable
        {
            get
            {
                return this.valuesConfigurable;
            }
            set
            {
                // SliderAndTextboxActive ignores the value it is given and derives its state from
                // ValuesConfigurable and Automatic, so this field must be set before that call.
                this.valuesConfigurable = value;
                this.SliderAndTextboxActive = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs("ValuesConfigurable"));
            }
        }

        private bool valuesConfigurable = true;

        /// <summary>
        /// Sets the SliderAndTextboxActive flag.
        /// </summary>
        public bool SliderAndTextboxActive
        {
            get
            {
                return this.sliderAndTextboxActive;
            }
            set
            {
                // The slider and text box are active only when values are configurable and
                // Automatic is off. For example, ValuesConfigurable true and Automatic true gives
                // false.
                if (this.ValuesConfigurable && !this.Automatic)
                {
                    this.sliderAndTextboxActive = true;
                }
                else
                {
                    this.sliderAndTextboxActive = false;
                }
                this.PropertyChanged(this, new PropertyChangedEventArgs("SliderAndTextboxActive"));
            }
        }

        /// <summary>
        /// Sets the Minimum flag.
        /// </summary>
        public int Minimum
        {
            get
            {
                return this.sliderMinimum;
            }
            set
            {
                this.sliderMinimum = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs("Minimum"));
            }
        }

        /// <summary>
        /// Sets the Maximum flag.
        /// </summary>
        public int Maximum
        {
            get
            {
                return this.sliderMaximum;
            }
            set
            {
                this.sliderMaximum = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs("Maximum"));
            }
        }

        /// <summary>
        /// Sets the CurrentValue flag.
        /// </summary>
        public int CurrentValue
        {
            get
            {
                return this.sliderPosition;
            }
            set
            {
                // Listeners of CurrentValueChanged run before the binding is notified, and no
                // range check against Minimum or Maximum is made.
                this.sliderPosition = value;

                this.OnCurrentValueChanged(this, this.sliderPosition);

                /* IMPORTANT: Invokes the Update-method of the GUI element */
                this.PropertyChanged(this, new PropertyChangedEventArgs("CurrentValue"));
            }
        }

        /// <summary>
        /// Sets the Step flag.
        /// </summary>
        public int Step
        {
            get
            {
                return this.step;
            }
            set
            {
                this.step = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs("Step"));
            }
        }

        private int step = 1;

        /// <summary>
        /// Sets the Automatic flag and all additional affected flags. 
        /// OnAutomaticFlagChanged is called to reset the visibility of the numeric control window.
        /// IMPORTANT: Invokes the Update-method of the GUI element.
        /// </summary>
        public bool Automatic
        {
            get
            {
                return this.automatic;
            }
            set
            {
                // The field is updated before SliderAndTextboxActive is set, because that setter
                // reads Automatic to decide whether the controls are active.
                this.automatic = value;
                this.SliderAndTextboxActive = value;
                this.OnAutomaticFlagChanged(this, this.automatic);
                this.PropertyChanged(this, new PropertyChangedEventArgs("Automatic"));
            }
        }

        /// <summary>
        /// Sets the AutomaticAvailable flag.
        /// IMPORTANT: Invokes the Update-method of the GUI element.
        /// </summary>
        public bool AutomaticAvailable
        {
            get
            {
                return this.automaticAvailable;
            }
            set
            {
                this.automaticAvailable = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs("AutomaticAvailable"));
            }
        }

        private bool automaticAvailable = true;

        /// <summary>
        /// PropertyChanged
        /// IMPORTANT: Invokes the Update-method of the GUI element
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
    }
}
