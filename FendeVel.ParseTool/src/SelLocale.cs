/*
 * A modal dialog that lists the locales reported by the BlueFusion helper and returns the internal
 * name of the one the user picks. The caller must set BlueFusion before the form loads, because
 * the Load handler casts it and asks it for both the current locale and the available ones. The
 * list box shows only descriptions, so the OK handler maps the chosen description back to a locale
 * name through locList. After an OK close, SelectedLocale holds that name, or "" if no description
 * matched.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;
using FendeVel.ParseTool.Properties;
#endregion

namespace FendeVel.ParseTool
{
	public class SelLocale : Form
	{
        #region WinForm Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox localeList;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
        #endregion

        #region Private Attributes
        BlueFusionEdit blueFusionHelper;
		List<LocaleInfo> locList;
		string selectedLocale;
        #endregion
		
        #region Initialization and Destruction
        public SelLocale()
		{
			InitializeComponent();
			locList = [];
			selectedLocale = "";
        }
        #endregion

        #region Properties
        public BlueFusionEdit BlueFusion
		{
			set { blueFusionHelper = value; }
		}

		public string SelectedLocale
		{
			get { return selectedLocale; }
        }
        #endregion

        #region Event Handlers
        private void SelLocale_Load(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;

			// The current locale is read first so that the loop below can preselect its
			// description; if several entries share that name, the last one added stays selected.
			string curLocale = ((FendeVel.Platform.BlueFusion)blueFusionHelper).GetCurrentLocale();
			if (!((FendeVel.Platform.BlueFusion)blueFusionHelper).GetAvailableLocales(locList))
			{
                MessageBox.Show("Unable to load list of available locales",
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				Cursor = Cursors.Default;
				return;
			}

			foreach (LocaleInfo info in locList)
			{
				// The list box is sorted, so item positions do not follow locList order; entries
				// are tied back to LocaleInfo by description text only.
				localeList.Items.Add(info.localeDesc);

				if (info.localeName == curLocale)
					localeList.SelectedItem = info.localeDesc;
			}

			Cursor = Cursors.Default;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			selectedLocale = "";

			if (localeList.SelectedIndex == -1)
			{
                MessageBox.Show("Please select a locale",
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.DialogResult = DialogResult.None;	//prevent form from closing
				return;
			}

			string selDesc = localeList.SelectedItem.ToString();

			// Linear lookup by description; if two locales share a description, the first one in
			// locList is returned.
			foreach (LocaleInfo info in locList)
			{
				if (info.localeDesc == selDesc)
				{
					selectedLocale = info.localeName;
					break;
				}
			}

			// This handler is also wired to the list box DoubleClick, which carries no
			// DialogResult of its own, so a double-click sets OK here to close the dialog the way
			// the OK button does.
			if (sender is ListBox)
			{
				this.DialogResult = DialogResult.OK;
			}
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
		{
			if (disposing)
				components?.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.localeList = new System.Windows.Forms.ListBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.localeList.FormattingEnabled = true;
			this.localeList.Location = new System.Drawing.Point(12, 12);
			this.localeList.Name = "localeList";
			this.localeList.Size = new System.Drawing.Size(268, 212);
			this.localeList.Sorted = true;
			this.localeList.TabIndex = 0;
			this.localeList.DoubleClick += new System.EventHandler(this.okButton_Click);
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(68, 231);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(149, 231);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.localeList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelLocale";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Locale";
			this.Load += new System.EventHandler(this.SelLocale_Load);
			this.ResumeLayout(false);
        }
        #endregion
    }
}
