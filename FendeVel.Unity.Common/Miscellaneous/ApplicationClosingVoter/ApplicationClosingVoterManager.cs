/*
 * Keeps a list of closing voters and asks them whether the application may close.
 */
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.Unity.Common.Miscellaneous.ApplicationClosingVoter
{
    /// <summary>
    /// Keeps the voters that are asked before the application closes.
    /// </summary>
    public class ApplicationClosingVoterManager : IApplicationClosingVoterManager
    {
        private readonly List<IApplicationClosingVoter> voters = new List<IApplicationClosingVoter>();

        public void RegisterVoter(IApplicationClosingVoter voter)
        {
            // Null voters and voters that are already registered are ignored, so each voter
            // appears at most once.
            if (voter != null && !voters.Contains(voter))
            {
                voters.Add(voter);
            }
        }

        public void UnregisterVoter(IApplicationClosingVoter voter)
        {
            voters.Remove(voter);
        }

        public bool CanApplicationClose()
        {
            // ToList copies the list first, so a voter may unregister during the call. All stops
            // at the first voter that says no, and an empty list allows closing.
            return voters.ToList().All(v => v.CanApplicationClose());
        }
    }
}
