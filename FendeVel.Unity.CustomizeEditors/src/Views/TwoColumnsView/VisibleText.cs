/*
 * A string with a visibility flag, usable as a bindable list item. Setting Text or IsVisible
 * raises PropertyChanged, while the constructors set the fields directly and raise nothing.
 * Equality, hashing and ordering all go by Text alone, so two items with the same text are equal
 * whatever their visibility.
 */
using System;
using System.ComponentModel;
namespace FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView
{
    public class VisibleText : INotifyPropertyChanged, IComparable<VisibleText>, IEquatable<VisibleText>
    {
        private string text;
        private bool isVisible;
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                FirePropertyChanged("Text");
            }
        }
        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                FirePropertyChanged("IsVisible");
            }
        }
        public VisibleText(string text, bool isVisible)
            : this(text)
        {
            this.isVisible = isVisible;
        }
        public VisibleText(string text)
        {
            this.text = text;
            // Items are visible unless the two-argument constructor says otherwise.
            this.isVisible = true;
        }
        public override string ToString()
        {
            return Text;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Reference comparison, as the class defines no == operator.
            if (this == obj)
            {
                return true;
            }
            // An object of another type is never equal to this item.
            VisibleText other = obj as VisibleText;
            return other != null && Text.Equals(other.Text);
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #region IComparable<VisibleText> 成员

        public int CompareTo(VisibleText other)
        {
            // string.CompareTo compares by the current culture, so sort order can differ between
            // cultures.
            return Text.CompareTo(other.Text);
        }

        #endregion

        #region IEquatable<VisibleText> 成员

        public bool Equals(VisibleText other)
        {
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            return Text.Equals(other.Text);
        }



        #endregion
        public override int GetHashCode()
        {
            // Hash follows Text alone, matching Equals; a null Text gives 0.
            if (Text != null)
                return Text.GetHashCode();
            return 0;
        }
    }
}
