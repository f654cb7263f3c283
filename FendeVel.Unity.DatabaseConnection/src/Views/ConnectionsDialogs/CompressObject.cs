/*
 * Holds a display name paired with an integer value; the constructor sets both, and each stays
 * publicly settable afterward.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    public class CompressObject
    {
        public CompressObject(string compressDisplayName, int compressValue)
        {
            CompressDisplayName = compressDisplayName;
            CompressValue = compressValue;
        }

        public string CompressDisplayName { set; get; }
        public int CompressValue { set; get; }
    }
}
