/*
 * Records one place where a definition is used: the definition name, type, locale, optional
 * definition type, token and node type, all set once by the constructor.
 */
using System;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    public class Usage
    {
        public Usage(string definitionName, string type, IQKBLocale locale, QKBDefinitionTypes? definitionType, string token, string nodeType)
        {
            this.DefinitionName = definitionName;
            this.Type = type;
            this.Locale = locale;
            this.DefinitionType = definitionType;
            this.Token = token;
            this.NodeType = nodeType;
        }

        public IQKBLocale Locale
        {
            get;
            private set;
        }

        public string DefinitionName
        {
            get;
            private set;
        }

        public string Type
        {
            get;
            private set;
        }

        public QKBDefinitionTypes? DefinitionType
        {
            get;
            private set;
        }

        public string Token
        {
            get;
            private set;
        }

        public string NodeType
        {
            get;
            private set;
        }

        public string ID
        {
            get
            {
                // A null locale adds an empty string and a null DefinitionType adds nothing, so ID
                // is always a string; the parts are joined without separators.
                return (this.Locale != null ? this.Locale.ID : string.Empty) + this.DefinitionName + this.Type + this.DefinitionType + this.Token + this.NodeType;
            }
        }
    }
}
