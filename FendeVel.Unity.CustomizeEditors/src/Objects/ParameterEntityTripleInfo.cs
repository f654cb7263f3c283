/*
 * Editable copy of a ParameterEntityTriple's name, description and default flag. Property edits
 * stay local until CommitValue writes all three back through Triple.Set.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class ParameterEntityTripleInfo:IParameterEntity
    {
        /// <summary>
        /// Reads the three values once; later changes to the triple are not reflected here.
        /// </summary>
        public ParameterEntityTripleInfo(ParameterEntityTriple triple)
        {
            this.Triple = triple;
            IsDefault = triple.GetDefault();
            Name = triple.GetName();
            Description = triple.GetDescription();
        }

        /// <summary>
        /// Leaves Triple null, so Triple must be assigned before CommitValue is called.
        /// </summary>
        public ParameterEntityTripleInfo()
        {
        }

        #region IParameterEntity Members

        public ParameterEntityTriple Triple { get;  set; }

        public bool IsDefault { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public void CommitValue()
        {
            Triple.Set(Name, Description, IsDefault);
        }

        #endregion IParameterEntity
    }
}
