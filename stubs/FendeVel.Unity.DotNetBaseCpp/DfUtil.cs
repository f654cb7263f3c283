// Stand-in for the native platform's DfUtil helpers. The platform's own cipher is not available here:
// DecryptString hands the text back as given, so a run-as user name on the command line is taken literally.
namespace FendeVel.Unity.DotNetBaseCpp
{
    public static class DfUtil
    {
        public static string DecryptString(string text)
        {
            return text ?? "";
        }
    }
}
