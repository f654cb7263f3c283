/*
 * Immutable pairing of a separator string with a flag saying whether it is used.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class SeparatorInfoInfo
    {
        public SeparatorInfoInfo(string separator, bool isUsed)
        {
            Separator = separator;
            IsUsed = isUsed;
        }

        public string Separator { get; private set; }

        public bool IsUsed { get; private set; }
    }
}
