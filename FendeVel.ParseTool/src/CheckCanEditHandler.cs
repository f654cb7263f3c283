namespace FendeVel.ParseTool
{
    /// <summary>
    /// Asks an editor whether the library with the given item name can be opened for editing.
    /// </summary>
    public delegate bool CheckCanEditHandler(string fileDesc, out string errMsg);
}
