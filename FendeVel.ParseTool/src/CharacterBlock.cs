namespace FendeVel.ParseTool
{
    /// <summary>
    /// A named range of Unicode code points shown as one page of the chop table.
    /// </summary>
    public class CharacterBlock
    {
        private string name;
        private uint start;
        private uint end;

        public CharacterBlock(string name, uint start, uint end)
        {
            this.name = name;
            this.start = start;
            this.end = end;
        }

        public string Name { get { return name; } }
        public uint Start { get { return start; } }
        public uint End { get { return end; } }

        public override string ToString()
        {
            return name;
        }
    }
}
