// Stand-in for the native definition engine wrapper: UserOfFileNotLoaded, a definition of a locale that is not
// activated (read from its locale file) that uses a library, data type or definition.
namespace FendeVel.BlueFusionPP
{
    public class UserOfFileNotLoaded
    {
        public string definition;
        public string locale;
        public DefinitionType type;
        public string token;
    }
}
