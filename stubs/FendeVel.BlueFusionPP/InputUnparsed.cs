// Stand-in for the native definition engine wrapper: InputUnparsed, a test input given as one text.
namespace FendeVel.BlueFusionPP
{
    public partial class InputUnparsed
    {
        private string text = string.Empty;
        public void SetText(string value) { text = value ?? string.Empty; }
        public string GetText() { return text; }
        public void Destroy() { }
    }
}
