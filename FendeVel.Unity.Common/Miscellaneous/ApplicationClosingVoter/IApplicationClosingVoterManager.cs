namespace FendeVel.Unity.Common.Miscellaneous.ApplicationClosingVoter
{
    /// <summary>
    /// Keeps the voters that are asked before the application closes.
    /// </summary>
    public interface IApplicationClosingVoterManager
    {
        void RegisterVoter(IApplicationClosingVoter voter);

        void UnregisterVoter(IApplicationClosingVoter voter);

        /// <summary>Asks the voters in turn; the first that refuses stops the closing.</summary>
        bool CanApplicationClose();
    }
}
