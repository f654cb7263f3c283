/*
 * Abstract base for definition nodes that refer to a vault or library file. Subclasses supply the
 * file property item, the error text and the current library name, and override SetLibrary to
 * store a choice. InitPropertyItems builds the item, turns GetSubtext's result code into display
 * text, and registers UpdateVaultFile for SelectedShortName changes. That handler validates the
 * selection and calls UpdateLibrary, which validates again before calling SetLibrary.
 */
using System;
using Res = FendeVel.Unity.CustomizeEditors.Properties.Resources;
using System.Windows;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public abstract class LibraryFileNodePMBase<T> : NodePMBase<T>, ILibraryFileNodePM
        where T : DefNode
    {
        public IPropertyVaultFileItem propertyVaultItem { get; protected set; }

        protected abstract string VaultFielErrorMsg { get; }
        protected abstract IPropertyVaultFileItem CreateVaultFileItem();
        protected abstract string GetLibrary();


        public LibraryFileNodePMBase(IUnityContainer container)
            : base(container)
        {
            // Nodes of this kind can be removed from the diagram.
            CanRemove = true;
        }

        public bool IsReloading { get; private set; }
        public event EventHandler RequireReload;
        public event EventHandler RequirePFDRedraw;


        protected override void InitPropertyItems()
        {
            propertyVaultItem = this.CreateVaultFileItem();

            string subtext = string.Empty;
            // Result codes: 1 shows the none text, 2 an unknown-file-type message and 3 a
            // file-not-found message. Any other code keeps the subtext that GetSubtext returned.
            int result = this.GetSubtext(1, ref subtext);
            if (result == 1)
                subtext = Res.NoneItem;
            if (result == 2)
                subtext = Res.DiagramView_FailUnknownVaultFileType;
            if (result == 3)
                subtext = Res.DiagramView_FailVaultFileNotFound;

            propertyVaultItem.SelectedFriendlyName = subtext;

            this.AddPropertyItemWithHandler(this.propertyVaultItem, this.UpdateVaultFile, FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItemStringKeys.SelectedShortName);
        }

        public override bool ValidateChanges()
        {
            return base.ValidateChanges() && this.ValidateVaultFiel();
        }

        protected virtual bool IsValidFile { get { return !string.IsNullOrEmpty(propertyVaultItem.SelectedShortName); } }

        /// <summary>
        /// The error state is only considered when the selected short name is empty. If the node is
        /// then invalid, or the name differs from GetLibrary(), both caches are cleared and the
        /// subclass error message is set. The return value comes from IsValidFile, which by default
        /// is false for an empty name.
        /// </summary>
        protected virtual bool ValidateVaultFiel()
        {
            if (string.IsNullOrEmpty(this.propertyVaultItem.SelectedShortName))
            {
                if (!IsValid || this.propertyVaultItem.SelectedShortName != this.GetLibrary())
                {
                    this.IsValidCacheAvaliable = this.IsSubTextCacheAvaliable = false;
                    this.ValidationErrorMSG = this.VaultFielErrorMsg;
                }
            }
            return IsValidFile;
        }

        protected virtual void UpdateVaultFile()
        {
            if (this.ValidateVaultFiel())
            {
                try
                {
                    this.UpdateLibrary();
                    // Even after a successful update, a node that is still invalid reports its
                    // missing information.
                    if (!IsValid)
                    {
                        ValidationErrorMSG = MissingInformation;
                    }
                }
                catch (Exception ex)
                {
                    // Failures in UpdateLibrary are shown to the user and logged, not rethrown.
                    this.svcError.PromptException(Res.DefinitionEditorErrorTitle, Res.DefinitionEditorErrorMsgFailToUpdateLibFile,ex,MessageBoxButton.OK);
                    log.Error(string.Format("Failed to update lib file: Error - {0}.", ex));
                }
            }
        }

        protected virtual void UpdateLibrary()
        {
            if (base.ValidateChanges() && this.ValidateVaultFiel())
            {
                SetLibrary(this.propertyVaultItem.SelectedShortName);
            }
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to store the chosen short name.
        /// </summary>
        protected virtual void SetLibrary(string shortName) { }
    }

}
