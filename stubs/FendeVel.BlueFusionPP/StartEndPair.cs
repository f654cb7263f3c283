// Stand-in for the native definition engine wrapper: StartEndPair, a character range of a matchcode.
namespace FendeVel.BlueFusionPP
{
    public partial class StartEndPair
    {
        private uint start, end, low;
        public StartEndPair() { }
        public StartEndPair(uint start, uint end, uint low) { this.start = start; this.end = end; this.low = low; }
        public uint GetStart() { return start; }
        public uint GetEnd() { return end; }
        public uint GetLow() { return low; }
        public void Set(uint newStart, uint newEnd) { start = newStart; end = newEnd; }
    }
}
