/*
 * Detail subview contract for definitions, adding write-only command lists for definition types
 * and data types and a grouping switch. Also declares a rename-check delegate taking a definition
 * and a proposed name and returning a bool.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView;
using FendeVel.Unity.Common;
using System.Windows;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.DefinitionsView {
    public interface IDefinitionsDetailsView : IQKBDetailSubView, ISelectionProvider {

		IList<IVisualCommand> TypeCommands { set; }
		IList<IVisualCommand> DataTypeCommands { set; }
        
        bool GroupDefsByDataType { set; }

    }

    public delegate bool ReameCheckerDelegate(IQKBDefinition entity, string newName);
}
