// Stand-in for the native definition engine wrapper: VaultFileFilter, which vault entries a listing returns.
namespace FendeVel.BlueFusionPP
{
    public enum VaultFileFilter
    {
        vfAll = 0,
        vfFileOnly,
        SearchForDistributedAndCustom = vfAll,
        SearchForRoot = 2
    }
}
