/*
 * Presentation model for a note on the diagram. The constructor loads it from a Note, sets the
 * default colors and title, and marks it removable. Recover binds the model to a given Note,
 * copies this model's title, position and size into it, and resets the colors. It builds no
 * property items.
 */
using Microsoft.Practices.Unity;

using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

using R = FendeVel.Unity.CustomizeEditors.Properties.Resources;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NotePM : NodePMBase<Note>, IPFDNote
    {
        private IPropertyTextItem propertyTextItem;

        public NotePM(IUnityContainer container, Note note)
            : base(container)
        {
            this.InitialFromBlueFusion(note);

            this.BackgroundColor = DefaultBackgroundColor;
            this.BorderColor = DefaultBorderColor;
            this.CanRemove = true;

            this.Name = R.NoteDefaultTitle;
        }

        /// <summary>
        /// Copies state from the model into the note, the reverse of the constructor's loading.
        /// </summary>
        public void Recover(Note note)
        {
            this.BFPPNode = note;

            note.SetTitle(this.Title);
            note.SetXCoord(this.X, false);
            note.SetYCoord(this.Y, false);
            note.SetWidth(this.Width);
            note.SetHeight(this.Height);

            this.BackgroundColor = DefaultBackgroundColor;
            this.BorderColor = DefaultBorderColor;
        }

        protected override void InitPropertyItems()
        {

        }
    }
}
