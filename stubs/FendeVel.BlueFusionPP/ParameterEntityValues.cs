// Stand-in for the native definition engine wrapper: ParameterEntityValues, the values of a gender or identity definition.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class ParameterEntityValues
    {
        private readonly List<ParameterEntityTriple> list = new List<ParameterEntityTriple>();
        public List<ParameterEntityTriple> GetList() { return new List<ParameterEntityTriple>(list); }
        public ParameterEntityTriple Add() { var t = new ParameterEntityTriple(); list.Add(t); return t; }
        public void Remove(ParameterEntityTriple triple) { list.Remove(triple); }
    }
}
