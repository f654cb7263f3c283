/*
 * Builds, once in a static constructor, the list of field delimiters offered for delimited files.
 * Its last entry, Customized, has the character '\0' and marks that the user types the delimiter.
 * Code elsewhere detects that choice by comparing against this instance, not by its character.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class FieldDelimiters
    {
        /// <summary>
        /// Entry order matters: FileImporterOptionsPM selects index 0, the comma, as its default.
        /// </summary>
        static FieldDelimiters()
        {
            AvalibleDelimiters = new List<FieldDelimiter>();
            
            AvalibleDelimiters.Add(new FieldDelimiter { Name = Resources.DataImporterWizardCharacterCommaText, Character = ',' });
            AvalibleDelimiters.Add(new FieldDelimiter { Name = Resources.DataImporterWizardCharacterDotText, Character = '.' });
            AvalibleDelimiters.Add(new FieldDelimiter { Name = Resources.DataImporterWizardCharacterSemicolonText, Character = ';' });
            AvalibleDelimiters.Add(new FieldDelimiter { Name = Resources.DataImporterWizardCharacterSpaceText, Character = ' ' });
            AvalibleDelimiters.Add(new FieldDelimiter { Name = Resources.DataImporterWizardCharacterTabText, Character = '\t' });
            Customized = new FieldDelimiter { Name = Resources.DataImporterWizardFieldDelimiterCustomizedText, Character = '\0' };
            AvalibleDelimiters.Add(Customized);
        }
        public static IList<FieldDelimiter> AvalibleDelimiters
        {
            get; private set;
        }

        /// <summary>
        /// Compared by reference in FileImporterOptionsPM.IsCustomizeDelimiter. When it is
        /// selected, the typed CustomizeDelimiter is used instead of its character.
        /// </summary>
        public static FieldDelimiter Customized;
    }

    /// <summary>
    /// One choice shown in the delimiter list: a localized display name and the character passed to
    /// the importer.
    /// </summary>
    public class FieldDelimiter
    {
        public string Name
        {
            get; set;
        }
        public char Character
        {
            get; set;
        }
    }
}
