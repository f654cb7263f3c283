namespace FendeVel.Unity.Common.Miscellaneous.ApplicationClosingVoter
{
    /// <summary>
    /// Takes part in deciding whether the application may close (e.g. asks to save pending changes).
    /// </summary>
    public interface IApplicationClosingVoter
    {
        bool CanApplicationClose();
    }
}
