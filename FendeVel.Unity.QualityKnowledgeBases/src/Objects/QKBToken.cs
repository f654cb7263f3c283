using System;
using System.ComponentModel;
using FendeVel.BlueFusionPP;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    /// <summary>
    /// A wrapper for Blue Fusion PP token object.
    /// </summary>
    public class QKBToken : IQKBToken
    {
        private Token token;
        private string name;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Token object.</param>
        public QKBToken(Token token)
        {
            this.token = token;
            this.Name = this.token.GetName();
            this.IsRemovable = this.token.GetCanBeRemoved(); 
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name.</param>
        public QKBToken(string name)
        {
            // A token built only from a name has no backing token, so Save returns false for it.
            this.Name = name;
            this.IsRemovable = true;
        }

        /// <summary>
        /// Save this token.
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            if (this.token != null)
            {
                // Pushes the edited Name back to the wrapped token; nothing is written to disk
                // here.
                if (token.GetName() != this.Name)
                {
                    token.SetName(this.Name);
                } 
                return true;
            }
            return false;
        }

        #region IQKBToken Memebers

        /// <summary>
        /// Name of token.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Fires only on a real change, so setting the same value raises no event.
                if(name != value)
                {
                    name = value;
                    FirePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Type of token.
        /// </summary>
        public string Type
        {
            get { return QKBEntityTypes.Token; }
        }

        /// <summary>
        /// ID of token.
        /// </summary>
        public string ID 
        { 
            // ID follows Name, so renaming a token changes its identity.
            get { return Name; }
        }

        /// <summary>
        /// Event that is triggered when a property was changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fire event for a specific property.
        /// </summary>
        /// <param name="propName">Property Name</param>
        private void FirePropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// Whether this token could be removed.
        /// </summary>
        public bool IsRemovable { get; private set; }

        #endregion

        /// <summary>
        /// Name.
        /// </summary>
        /// <returns>Name.</returns>
        public override string ToString()
        {
            return Name;
        }

    }
}
