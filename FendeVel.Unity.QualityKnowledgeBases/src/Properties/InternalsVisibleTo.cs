// The customize editors (FendeVel.Unity.CustomizeEditors) read and save this part's user settings in their options panel
// (Settings.ShowLogWhenLoading), and Settings is internal.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Unity.CustomizeEditors")]
