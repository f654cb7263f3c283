/*
 * Builds, once in a static constructor, the list of text qualifiers: "None" (character left at
 * '\0'), double quote and single quote. FileImporterOptionsPM selects the first by default, and
 * the chosen character is passed to DelimiterFileImporter.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class TextQualifiers
    {
        static TextQualifiers()
        {
            AvalibleQualifiers = new List<TextQualifier>();
            AvalibleQualifiers.Add(new TextQualifier { Name = Resources.DataImporterWizardTextQualifierNoneText });
            AvalibleQualifiers.Add(new TextQualifier { Name = Resources.DataImporterWizardCharacterQuotesText, Character = '\"' });
            AvalibleQualifiers.Add(new TextQualifier { Name = Resources.DataImporterWizardCharacterSingleQuotesText, Character = '\'' });
        }
        public static IList<TextQualifier> AvalibleQualifiers
        {
            get; private set;
        }
    }

    /// <summary>
    /// One choice in the qualifier list: a localized display name and the character used to enclose
    /// field values, '\0' for "None".
    /// </summary>
    public class TextQualifier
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
