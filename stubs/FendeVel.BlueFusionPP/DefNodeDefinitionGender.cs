// Stand-in for the native definition engine wrapper: DefNodeDefinitionGender, the header node of a gender definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefinitionGender : DefNode
    {
        public bool GetSurface() { return Read("Surface", false); }
        public void SetSurface(bool surface) { Keep("Surface", surface); }
        public ParameterEntityValues GetGenderValues() { var v = Read<ParameterEntityValues>("Values"); if (v == null) { v = new ParameterEntityValues(); Keep("Values", v); } return v; }
    }
}
