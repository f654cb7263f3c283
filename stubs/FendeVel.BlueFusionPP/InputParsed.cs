// Stand-in for the native definition engine wrapper: InputParsed, a test input given as token values.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class InputParsed
    {
        private Dictionary<string, string> map = new Dictionary<string, string>();
        public void SetTokenStringMap(Dictionary<string, string> values) { map = new Dictionary<string, string>(values ?? new Dictionary<string, string>()); }
        public Dictionary<string, string> GetTokenStringMap() { return map; }
        public void Destroy() { }
    }
}
