/*
 * Node property view model with a read-only flag, property items, a note, validation with an error
 * message, a hibernate and recover pair, and a list of openable entities.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    public interface INodePropertyPM : IDefinitionNodePM, IEntity, INotifyPropertyChanged
    {
        bool IsReadOnly { get; }
        IEnumerable<IPropertyItem> PropertyItems { get; }
        IPropertyTextItem Note { get; }
        string ValidationErrorMSG { get; }
        bool ValidateChanges();
        void Hibernate();
        bool IsRecovering { get; }
        void Recover();
        IList<IQKBEntity> GetOpenableEntities();
        /// <summary>
        /// The only settable property in this contract, so outside code can mark the node as
        /// disabled.
        /// </summary>
        bool IsDisabledByPreviousNode { get; set; }
    }
}
