// Stand-in for the .qar package engine: ItemSpec, one definition of a package or of an export.
using FendeVel.QKBDIME.Item;

namespace FendeVel.QKBDIME
{
    public class ItemSpec
    {
        private readonly ItemType type;
        private readonly string name;
        private readonly string localeIso;
        private readonly string localeDesc;

        internal ItemSpec(ItemType type, string name, string localeIso, string localeDesc)
        {
            this.type = type;
            this.name = name;
            this.localeIso = localeIso;
            this.localeDesc = string.IsNullOrEmpty(localeDesc) ? localeIso : localeDesc;
        }

        public ItemType Type() { return type; }

        public string Name() { return name; }

        public string LocaleISO() { return localeIso; }

        public string LocaleDesc() { return localeDesc; }

        internal string Key { get { return (int)type + "|" + localeIso + "|" + name; } }
    }
}
