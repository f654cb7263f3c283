/*
 * Holds a token with a sensitivity and lower and upper bounds, optionally backed by a
 * StartEndPair. With a pair, the constructor reads sensitivity from its low value and the bounds
 * from its start and end. Update writes bounds to the pair and reads them back, and Refresh reads
 * them back. Without a pair, the fields are the only store. Changes are announced only under the
 * name "Value".
 */
using System.ComponentModel;

using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class TokenMatchcodeItem : ITokenMatchcodeItem, INotifyPropertyChanged
    {
        private FendeVel.BlueFusionPP.StartEndPair se;
        private uint sensitivity;
        private int lower;
        private int upper;

        /// <summary>
        /// Sensitivity is read from GetLow once here and is not re-read later.
        /// </summary>
        public TokenMatchcodeItem(string token,FendeVel.BlueFusionPP.StartEndPair se)
        {
            this.Token  = token;
            this.se            = se;
            this.sensitivity    = se.GetLow();
            this.lower          = (int)this.se.GetStart();
            this.upper          = (int)this.se.GetEnd();
        }

        /// <summary>
        /// Leaves se null, so Update stores the bounds directly and Refresh only raises the notice.
        /// </summary>
        public TokenMatchcodeItem(string token, uint sensitivity, int lower, int upper) 
        {
            this.Token              = token;
            this.sensitivity = sensitivity;
            this.lower          = lower;
            this.upper          = upper;
        }

        public string Token { get; private set; }

        public uint Sensitivity { get { return sensitivity; } }
        public int Lower { get { return lower; } }
        public int Upper { get { return upper; } }

        /// <summary>
        /// Writes the new bounds to the stored pair, if there is one, then reads them back, so the
        /// item shows whatever the pair accepted.
        /// </summary>
        public void Update(int lower, int upper) 
        {
            // Equal bounds return early with no notice; for example, Update(3, 7) on an item
            // already at 3 and 7 does nothing.
            if (this.lower == lower && this.upper == upper) 
                return;

            if (se != null)
            {
                // Negative ints are cast to uint, so -1 reaches the pair as 4294967295.
                se.Set((uint)lower, (uint)upper);

                this.lower  = (int)se.GetStart();
                this.upper  = (int)se.GetEnd();
            }
            else
            {
                this.lower  = lower;
                this.upper  = upper;
            }

            FirePropertyChanged("Value");
        }

        /// <summary>
        /// Re-reads the bounds to pick up changes made to the pair outside this item, and raises
        /// Value even when there is no pair.
        /// </summary>
        public void Refresh() 
        {
            if (se != null)
            {
                this.lower      = (int)se.GetStart();
                this.upper      = (int)se.GetEnd();
            }

            FirePropertyChanged("Value");
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing when no handler is attached.
        /// </summary>
        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion
    }
}
