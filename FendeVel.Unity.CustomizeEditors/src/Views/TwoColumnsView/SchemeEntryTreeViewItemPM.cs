/*
 * Builds a two-level tree where root items stand for standards and their children stand for single
 * entries. A root loads its children by filtering the tree model's ListPM for entries whose
 * Standard equals its Name. Each child is wrapped in a new item with this item as parent, which
 * gives it the "Data" icon and stops it from having children.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TwoColumnsView
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using FendeVel.Unity.Common.PresentationModels.Tree;
    using FendeVel.Unity.CustomizeEditors.Services;


    public class SchemeEntryTreeViewItemPM : AbstractTreeViewItemPM<EntryPM>
	{
		ICustomizeIconService svcIcon;
		IList<EntryPM> children;
		
		ImageSource icon;
		public override ImageSource Icon{
			get {
				return this.icon;
			}
			set {
				this.icon = value;
			}
		}
		
		public SchemeEntryTreeViewItemPM(
			ICustomizeIconService svcIcon,
			string name,
			ITreeViewPM treeModel,
			ITreeViewItemPM parent) : base(treeModel, parent,true) {
			this.svcIcon = svcIcon;
			this.Name = name;
			// A null parent marks a root standard, so it gets the "Standard" icon; any other item
			// gets "Data".
			this.Icon = svcIcon.GetSchemeEntryIcon(this.Parent == null? "Standard":"Data");
			this.IsEditable = true;
		}
		
		// Standards can have children, entries cannot.
		protected override bool AllowsChildren()
		{
			return this.Parent == null;
		}
		

		// Children of Standards are the list of entries having that standard.
		protected override IEnumerable<EntryPM> LoadChildren()
		{
			List<EntryPM> list = new List<EntryPM>();
			
			// The cast throws if TreeModel is not an EntriesTreePM.
			list.AddRange(from OneStdSE in ((EntriesTreePM)this.TreeModel).ListPM
			                  where OneStdSE.Standard == this.Name
			                  select OneStdSE);
			
			// The loaded list is also kept in the children field.
			children = list;
			return children;
		}

		protected override ITreeViewItemPM CreateChildPM(EntryPM child) {
			return new SchemeEntryTreeViewItemPM(svcIcon,child.Name, this.TreeModel, this);
		}
		
		/// <summary>
		/// Public access to the protected child factory.
		/// </summary>
		public ITreeViewItemPM pubCreateChildPM(EntryPM child){
		    return this.CreateChildPM(child);
		}
	}
}
