namespace FendeVel.ParseTool
{
    /// <summary>
    /// A page of the parse wizard (WizardMainForm). OnWizardNext and OnWizardBack return how many
    /// pages to move forward or back; 0 keeps the current page.
    /// </summary>
    public interface IPropertyPage
    {
        void OnSetActive();
        int OnWizardNext();
        int OnWizardBack();
        bool OnWizardFinish();
    }
}
