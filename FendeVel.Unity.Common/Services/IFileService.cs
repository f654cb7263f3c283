namespace FendeVel.Unity.Common.Services
{
    public interface IFileService
    {
        /// <summary>The name with every character a file name can't hold replaced.</summary>
        string GetValidFileName(string name);
    }
}
