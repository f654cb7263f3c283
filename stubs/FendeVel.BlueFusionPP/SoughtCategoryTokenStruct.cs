// Stand-in for the native definition engine wrapper: SoughtCategoryTokenStruct, a sought category and the token it fills.
namespace FendeVel.BlueFusionPP
{
    public partial class SoughtCategoryTokenStruct
    {
        public SoughtCategoryTokenStruct(string sought, string token) { Sought = sought; Token = token; }
        public string Sought { get; private set; }
        public string Token { get; private set; }
    }
}
