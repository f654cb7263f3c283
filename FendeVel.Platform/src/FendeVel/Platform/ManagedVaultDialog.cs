/*
 * Releases the native vault dialog object once, and nulling the field makes later Cleanup calls do
 * nothing.
 */
namespace FendeVel.Platform
{
    public partial class ManagedVaultDialog
    {
        private unsafe void Cleanup()
        {
            if (mAdapterSingleton != null)
            {
                DFExports.DestroyVaultDialogSingleton(mAdapterSingleton);
                mAdapterSingleton = null;
            }
        }
    }
}
