// Stand-in for the native definition engine wrapper: GroupTokenGender, the gender token group.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupTokenGender : Group
    {
        public override bool CanSetUsed() { return Read("CanSetUsed", true); }
    }
}
