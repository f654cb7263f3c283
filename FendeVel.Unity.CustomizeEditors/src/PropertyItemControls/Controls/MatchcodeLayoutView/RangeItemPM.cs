/*
 * Wraps one IRange for binding, exposing its label, colour, bounds and current lower/upper pair.
 * Setting either end builds a new ValuePair that keeps the other end. The range's own Value,
 * Minimum and Maximum notices are turned into notices for the matching properties here. IsChecked
 * treats a 0..0 pair as switched off.
 */
using System.Windows.Media;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphModel;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.MatchcodeLayoutView
{
    public class RangeItemPM : INotifyPropertyChanged
    {
        private IRange range;

        public string Label
        {
            get 
            {
                return range.Label;
            }
        }

        public Brush Color
        {
            get 
            {
                // A new brush is built on every read, so each refresh of this property hands
                // bindings a fresh SolidColorBrush.
                return new SolidColorBrush(range.Color);
            }
        }

        public int Upper
        {
            get
            {
                return range.Value.UpperValue;
            }
            set
            {
                // Equal values are ignored, so no new pair is assigned.
                if (range.Value.UpperValue != value)
                {
                    range.Value = new ValuePair(Lower, value);
                }
            }
        }

        public int Lower
        {
            get
            {
                return range.Value.LowerValue;
            }
            set
            {
                if (range.Value.LowerValue != value)
                {
                    range.Value = new ValuePair(value , Upper);
                }
            }
        }

        public int Minimum
        {
            get
            {
                return range.Minimum;
            }
        }

        public int Maximum
        {
            get
            {
                return range.Maximum;
            }
        }

        public bool IsChecked
        {
            get
            {
                // Checked means either end is non-zero: 0..5 or 3..0 is checked, and only 0..0 is
                // not.
                return (Lower != 0 || Upper != 0);
            }
            set
            {
                // Checking calls range.Init. Unchecking stores 0..0, which reads back as
                // unchecked.
                if (value)
                {
                    range.Init();
                }
                else
                {
                    range.Value = new ValuePair(0, 0);
                }

            }
        }

        public RangeItemPM(IRange range)
        {
            this.range = range;
            this.range.PropertyChanged += new PropertyChangedEventHandler(OnRangeChange);
        }


        private void OnRangeChange(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // A new Value can move both ends and flip IsChecked, so all three are raised
                // together.
                FirePropertyChanged("Lower");
                FirePropertyChanged("Upper");
                FirePropertyChanged("IsChecked");
                return;
            }
            if (e.PropertyName == "Maximum" || e.PropertyName == "Minimum")
            {
                FirePropertyChanged(e.PropertyName);
                return;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void FirePropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
