// Stand-in for the native definition engine wrapper: ParameterParseOptimization, the parse optimization settings of a grammar node.
namespace FendeVel.BlueFusionPP
{
    public partial class ParameterParseOptimization
    {
        private ResourceLimit resources = ResourceLimit.Medium;
        private uint levels = 10;
        private InputLength inputLength = InputLength.Medium;
        public ResourceLimit GetResources() { return resources; }
        public void SetResources(ResourceLimit value) { resources = value; }
        public uint GetLevels() { return levels; }
        public void SetLevels(uint value) { levels = value; }
        public InputLength GetInputLength() { return inputLength; }
        public void SetInputLength(InputLength value) { inputLength = value; }
    }
}
