/*
 * Service contract for scheme files: loading and saving entries as StringPair lists, creating a
 * new scheme, finding the scheme file path, and reading or saving scheme options. Every method
 * takes a QKB path first and reports error text through a final out errMsg parameter; all but
 * GetSchemeFilePath also take a locale.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.Services
{
    public interface ICustomizeDataAccessService
    {
        /// <summary>
        /// Settable entity held by the service; none of the scheme methods here takes it as a
        /// parameter.
        /// </summary>
        IEntity Entity { get; set; }
        IList<StringPair> LoadSchemeEntries(string qkbPath, string handleLocale, string fileName, out string errMsg);
        bool SaveScheme(string qkbPath, string handleLocale, string fileName, IList<StringPair> currentList, out string errMsg);
        bool CreateNewScheme(string qkbPath, string handleLocale, string filePath, string fileName, out string errMsg);
        string GetSchemeFilePath(string qkbPath, out string errMsg);
        bool GetSchemeOptions(string qkbPath, string handleLocale, string fileName,
            out uint schemeOptions, out string matchDefinitionID, out uint sensitivity, out string errMsg);
        bool SaveSchemeSettings(string qkbPath, string handleLocale, string fileName, string newLocale,
            string name, string description, uint schemeOption, string matchDefinitionID, uint sensitivity, out string errMsg);

    }
}
