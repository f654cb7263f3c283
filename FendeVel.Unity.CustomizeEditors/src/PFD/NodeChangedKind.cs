/*
 * The kinds of node change: add, delete, reload, refresh, node change, position change and unload.
 */
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.PFD
{
    public enum NodeChangedKind
    {
        ADD,
        DELETE,
        RELOAD,
        REFRESH,
        NODE_CHANGED,
        POSITION_CHANGED,
        UNLOAD
    }
}
