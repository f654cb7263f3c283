// Stand-in for the native definition engine wrapper: UserOfFileLoaded, a definition of an activated locale that
// uses a library, data type or definition.
namespace FendeVel.BlueFusionPP
{
    public class UserOfFileLoaded
    {
        private readonly Definition definition;

        public string token;

        internal UserOfFileLoaded(Definition definition, string token)
        {
            this.definition = definition;
            this.token = token;
        }

        public string GetDefinitionName() { return definition.GetName(); }

        public DefinitionType GetDefinitionType() { return definition.GetDefinitionType(); }

        public string GetLocaleName() { return definition.GetLocale().GetDescription(); }

        /// <summary>The node that uses the item: the definition itself holds the reference here.</summary>
        public string GetNodeName() { return definition.GetName(); }
    }
}
