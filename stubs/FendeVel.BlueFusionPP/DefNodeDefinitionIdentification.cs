// Stand-in for the native definition engine wrapper: DefNodeDefinitionIdentification, the header node of an identification definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefinitionIdentification : DefNode
    {
        public bool GetSurface() { return Read("Surface", false); }
        public void SetSurface(bool surface) { Keep("Surface", surface); }
        public ParameterEntityValues GetIdentityValues() { var v = Read<ParameterEntityValues>("Values"); if (v == null) { v = new ParameterEntityValues(); Keep("Values", v); } return v; }
    }
}
