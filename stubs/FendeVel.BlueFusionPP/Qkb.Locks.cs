// Stand-in for the native definition engine wrapper: Qkb, lock state of a locale of a QKB folder (FendeVel.Controls's
// open-QKB dialog asks it per locale). Locks are held for the whole folder here, so the locale's is the folder's.
namespace FendeVel.BlueFusionPP
{
    public partial class Qkb
    {
        public bool GetIsLockedByOther(string iso, string path, string msg)
        {
            return GetIsLockedByOther(path);
        }
    }
}
