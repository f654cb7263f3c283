// Stand-in for the native definition engine wrapper: LocalePair, one locale that a QKB folder offers.
namespace FendeVel.BlueFusionPP
{
    public class LocalePair
    {
        private readonly string iso;
        private readonly string parentIso;
        private readonly string description;
        private readonly bool lockedByOther;

        public LocalePair(string iso, string parentIso, string description, bool licensed, bool lockedByOther)
        {
            this.iso = iso;
            this.parentIso = parentIso;
            this.description = description;
            this.lockedByOther = lockedByOther;
        }

        public string GetISOName() { return iso; }

        public string GetParentISOName() { return parentIso; }

        public string GetDescription() { return description; }

        public bool GetIsLockedByOther() { return lockedByOther; }

        /// <summary>
        /// Licence check of the native licence layer for this locale. No licence layer runs here: every locale
        /// answers unlicensed, whatever its caller was told.
        /// </summary>
        public bool GetIsLicensed() { return false; }
    }
}
