// Stand-in for the native definition engine wrapper: Note, a text note placed on the diagram (its text is its title).
namespace FendeVel.BlueFusionPP
{
    public partial class Note : DefNode
    {
        public override string GetTitle() { return Read("Title", string.Empty); }
        public override bool CanRemove() { return true; }
        public override bool MoveUpDown() { return false; }
    }
}
