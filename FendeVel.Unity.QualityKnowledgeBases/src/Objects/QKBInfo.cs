/*
 * Reads the dfx.meta file in a knowledge base folder to learn whether the folder holds a valid
 * QKB, along with its version, display name and product name. Setting Location trims the path,
 * reloads the metadata and raises a change event for every derived property, so these values
 * follow the current location. LoadMeta clears all values first, so a missing file leaves the
 * object invalid with null name, version and product.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    public class QKBInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Joined directly onto Location to form the path of the metadata file.
        /// </summary>
        private const string MetaFile = "/dfx.meta";

        private string location;

        public bool IsValidate
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public string Version
        {
            get;
            private set;
        }

        public string Product
        {
            get;
            private set;
        }

        public string Location
        {
            get
            {
                return location;
            }

            set
            {
                string val = value;
                if (!string.IsNullOrEmpty(val))
                {
                    val = val.Trim();
                }

                // A null value passed to the constructor equals the initial null field, so no load
                // runs and every property keeps its default; an empty string does trigger a load.
                if (location != val)
                {
                    location = val;
                    LoadMeta();
                    FirePropertyChanged("Name");
                    FirePropertyChanged("Location");
                    FirePropertyChanged("IsValidate");
                    FirePropertyChanged("Version");
                    FirePropertyChanged("Product");
                }
            }
        }

        public QKBInfo(string location)
        {
            this.Location = location;
        }

        private void LoadMeta()
        {
            this.IsValidate = false;
            this.Name = null;
            this.Version = null;
            this.Product = null;
            //load the meta information
            string metaFileName = this.Location + MetaFile;
            FileInfo fi = new FileInfo(metaFileName);
            char[] separator = new char[] { '-' };

            if (fi.Exists)
            {
                using (StreamReader reader = new StreamReader(metaFileName))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Example: "description=Quality KB - 31" splits on '-' into "Quality KB "
                        // and " 31", so Version becomes "31". Substring(12) skips the 12-character
                        // prefix, and later matching lines overwrite earlier ones.
                        if (line.StartsWith("description="))
                        {
                            string[] parts = line.Substring(12).Split(separator);
                            this.Version = parts[parts.Length - 1].Trim();
                            this.Name = string.Format(Properties.Resources.QKBDefaultNameFmt, this.Version);
                        }
                        else if (line.StartsWith("name="))
                        {
                            this.Product = line.Substring(5);
                            // Only a product name that starts with "QKB" marks the folder as
                            // valid.
                            if (this.Product.StartsWith("QKB"))
                            {
                                this.IsValidate = true;
                                string[] nameParts = this.Product.Split(separator);
                                // Example: "name=QKB-CI" splits into exactly two parts and maps to
                                // the CI resource name; "QKB-CI-X", or an unknown suffix, keeps
                                // the raw text.
                                if (nameParts.Length == 2)
                                {
                                    switch (nameParts[1].Trim())
                                    {
                                        case "CI":
                                            this.Product = Properties.Resources.QKBProductNameCI;
                                            break;
                                        case "PD":
                                            this.Product = Properties.Resources.QKBProductNamePD;
                                            break;
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
