/*
 * Values for IScheme.ApplyType: the scheme applies to an element or to a phrase.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public enum ApplyTypes
    {
        Element,
        Phrase
    }
}
