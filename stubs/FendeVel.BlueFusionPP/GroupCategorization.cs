// Stand-in for the native definition engine wrapper: GroupCategorization, a group of Categorization nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupCategorization : Group
    {

    }
}
