/*
 * Backs a basic-settings step for a knowledge-base file. It adds a change-notifying Description
 * and an Information line to the name editing inherited from NameEditPM. Setting the write-only
 * TypeName rebuilds Information: "vocabulary" gives "Set the basic properties of the vocabulary."
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    public class QKBFileBasicSettingsPM : NameEditPM
    {
        private string description;
        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                    FirePropertyChanged("Description");
                }
            }
        }

        public string Information { get; private set; }
        public string TypeName
        {
            set
            {
                Information = string.Format("Set the basic properties of the {0}.", value);
                FirePropertyChanged("Information");
            }
        }
    }
}
