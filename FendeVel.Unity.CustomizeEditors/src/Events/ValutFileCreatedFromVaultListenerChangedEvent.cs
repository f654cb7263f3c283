using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.CustomizeEditors.Events
{
    //For synchronizing between definition explorer and other parses editor explorers. string: qkb locale
    public class ValutFileCreatedFromVaultListenerChangedEvent : CompositePresentationEvent<string>
    {
        public ValutFileCreatedFromVaultListenerChangedEvent() : base()
        {
        }
    }
}
