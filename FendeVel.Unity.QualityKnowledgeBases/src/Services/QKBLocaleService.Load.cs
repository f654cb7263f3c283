using System;
using System.Windows;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.QualityKnowledgeBases.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Services
{
    public partial class QKBLocaleService
    {
        /// <summary>
        /// Loads the current QKB into the engine and opens the library session on its folder. The QKB is opened
        /// read-only when another process holds it or the user may not edit it. Listeners hear PreviewQKBLoadedEvent
        /// before and QKBLoadedEvent after; a failure is logged and shown, and leaves nothing loaded.
        /// </summary>
        private bool LoadQKB()
        {
            if (CurrentQKB == null)
            {
                return false;
            }

            lock (mutex)
            {
                aggregator.GetEvent<PreviewQKBLoadedEvent>().Publish(CurrentQKB);
                try
                {
                    bool readOnly = CurrentQKB.IsLockedByAnotherProcess || !CurrentQKB.HasPermissionToEdit;
                    Qkb.Instance().Open(CurrentQKB.Path, readOnly);
                    session = FendeVel.QKB.Session.Open(CurrentQKB.Path);
                }
                catch (Exception ex)
                {
                    if (session != null)
                    {
                        session.Dispose();
                        session = null;
                    }
                    if (Qkb.InstanceExists())
                    {
                        Qkb.Instance().Release();
                    }
                    svcError.LogError(log, "Failure occurs while loading QKB({1}) via BlueFusionPP. Exception - {0}", ex, CurrentQKB.Path);
                    svcError.PromptException("Load Error",
                        "Failed to load the QKB: Error - {0}",
                        ex, MessageBoxButton.OK);
                    return false;
                }

                dirtySources.Clear();
                aggregator.GetEvent<QKBLoadedEvent>().Publish(CurrentQKB);
            }
            return true;
        }
    }
}
