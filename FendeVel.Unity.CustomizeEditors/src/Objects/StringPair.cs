/*
 * Mutable pair of two strings; Scheme stores its entries as lists of these.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class StringPair
    {
        public StringPair(string value1, string value2)
        {
            Value1 = value1;
            Value2 = value2;
        }

        public string Value1 { get; set; }

        public string Value2 { get; set; }
    }
}
