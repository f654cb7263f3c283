/*
 * Dialog presenter for node colours, holding default and selected BackgroundNodeColor values. It
 * inherits two interfaces named IAbstractDialogPresenter from different namespaces, so both are
 * written with fully qualified names.
 */
using FendeVel.Unity.CustomizeEditors.Views;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.PFDDiagram.Shapes;
using FendeVel.Unity.Common.Views.AbstractDialog;

namespace FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.NodeColorDialogView
{
    public interface IColorChooserDialogPresenter : FendeVel.Unity.Common.Views.AbstractDialog.IAbstractDialogPresenter, FendeVel.Framework.Views.AbstractDialog.IAbstractDialogPresenter
    {
        BackgroundNodeColor DefaultColor { get; set; }
        BackgroundNodeColor SelectedColor {get;set;}
    }
}
