// Stand-in for the native definition engine wrapper: ParameterEntityTriple, a value, its description and whether it is the default.
namespace FendeVel.BlueFusionPP
{
    public partial class ParameterEntityTriple
    {
        private string name = string.Empty, description = string.Empty;
        private bool isDefault;
        public string GetName() { return name; }
        public string GetDescription() { return description; }
        public bool GetDefault() { return isDefault; }
        public void Set(string newName, string newDescription, bool newDefault) { name = newName; description = newDescription; isDefault = newDefault; }
    }
}
