/*
 * A parameter made up of a name, a description and a ParameterEntityTriple.
 */
using FendeVel.BlueFusionPP;
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    /// <summary>
    /// Parameter
    /// </summary>
    public interface IParameterEntity
    {
        string Name { get; set; }
        string Description { get; set; }
        ParameterEntityTriple Triple { get; set; }
    }
}
