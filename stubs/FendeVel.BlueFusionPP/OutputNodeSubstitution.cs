// Stand-in for the native definition engine wrapper: OutputNodeSubstitution, the input and its substitution.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeSubstitution : Output
    {
        public OutputWordTransform Result() { return new OutputWordTransform { Word = input, Transform = input }; }
        public bool Changed() { return false; }
    }
}
