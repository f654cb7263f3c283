namespace FendeVel.Unity.CustomizeEditors.Views.ErrorLogView
{
    /// <summary>The error log view.</summary>
    public interface IErrorLogView
    {
    }
}
