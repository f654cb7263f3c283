/*
 * Holds the constant type string used for note objects.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class CustomizeObjectTypes
    {
        public const string Note = "Notes";
    }
}
