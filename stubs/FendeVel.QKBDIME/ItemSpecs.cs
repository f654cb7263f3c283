// Stand-in for the .qar package engine: ItemSpecs, a list of definitions.
using System.Collections.Generic;

namespace FendeVel.QKBDIME
{
    public class ItemSpecs : List<ItemSpec>
    {
    }
}
