/*
 * Subclasses the diagram ActiveX control to filter keys and raise extra events. Tab, Space and
 * Escape are marked handled, arrow keys are marked handled and also raised through OnArrowKeyDown,
 * and the Apps key sets IsPressingApps, which nothing here clears. Mouse leave runs the base
 * handler first, then raises a separate MouseLeave event.
 */
using System;
using AxDIALib;
using System.Windows.Forms;
namespace FendeVel.Unity.CustomizeEditors.Views.PFDView
{
    public class AxDIACtrlWrapper : AxDIACtrl
    {
        public bool IsPressingApps
        {
            get;
            set;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Space)
            {
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Up
                        || e.KeyCode == Keys.Right || e.KeyCode == Keys.Down)
            {
                e.Handled = true;
                if (OnArrowKeyDown != null)
                {
                    OnArrowKeyDown(this, e);
                }
            }
            else if (e.KeyCode == Keys.Apps)
            {
                IsPressingApps = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape returns before base.OnKeyDown, so the base control never sees it, while
                // Tab, Space and arrows still reach it with Handled set.
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
        public event EventHandler<KeyEventArgs> OnArrowKeyDown;
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (MouseLeave != null)
            {
                MouseLeave(this, e);
            }
        }
        public event EventHandler MouseLeave;
    }
}
