/*
 * View for the vault-file chooser. When built, it registers its model's edit command as a key
 * binding on itself through the shared command service, and in Dispose it removes that binding
 * before the base view disposes the model.
 */
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ValutFileView
{
    public class VaultFileItemView : EntityChooserEditView
    {
        ICommands commonCommands;
        public VaultFileItemView(VaultFileItemPM pm, ICommands commands) : base(pm)
        {
            commonCommands = commands;
            commonCommands.AddKeyBinding(this, pm.EditCommand);
        }

        public override void Dispose()
        {
            if (this.commonCommands != null && this.pm != null)
                this.commonCommands.RemoveKeyBinding(this, ((VaultFileItemPM)this.pm).EditCommand);
            base.Dispose();
        }
    }
}
