/*
 * Saves a form's window state, desktop position, size and list view column widths as settings
 * through DFRegistryAccess, and reads them back. Each key is the runtime class name plus a suffix,
 * under Application.ProductName, so each derived form class has its own settings and all instances
 * of one class share them. LoadState and SaveState are public and meant to be called by the owning
 * code, while the column methods are for subclasses, which pass their own ListView. F1 opens
 * whatever help file a subclass returns from HelpFile.
 */
#region Imports
using System;
using System.Text;
using System.Windows.Forms;
using System.Resources;

using FendeVel.DataAccess;
using FendeVel.Platform;
using FendeVel.Utilities;
using FendeVel.Controls;
using FendeVel.Controls.List;


#endregion

namespace FendeVel.Controls.Forms
{
	/// <summary>
	/// Form that stores and restores its window state, position, size and list view column widths.
	/// </summary>
	public class FormEx : Form
	{
		// Variables
		private string formName = string.Empty;
		/// <summary>
		/// Suffixes added to formName to build each setting key, for example "_DesktopX" gives
		/// "MainForm_DesktopX".
		/// </summary>
		const string windowStateSetting = "_WindowState";
		const string windowXSetting = "_DesktopX";
		const string windowYSetting = "_DesktopY";
		const string windowWSetting = "_DesktopW";
		const string windowHSetting = "_DesktopH";
		const string columnSetting = "_Columns";

		#region ctor
		public FormEx()
		{			
            // KeyPreview lets the form see key presses before the focused control does, so F1
            // reaches OnKeyDown from any child control.
            this.KeyPreview = true;
			// The runtime type name, not the base class name, so each subclass gets its own keys.
			this.formName = this.GetType().Name;
		}
		#endregion

		#region Functions / Operations

		/// <summary>
		/// StartPosition only applies when a form is first shown, so the position branch has an
		/// effect only if this runs before Show.
		/// </summary>
		public void LoadState()
		{
			try
			{
				string state = FendeVel.Platform.DFRegistryAccess.ReadIniFile(Application.ProductName, this.formName + windowStateSetting);
				// The state is stored as the enum's ToString text, so only "Maximized" and
				// "Minimized" match here and any other value, including empty, restores Normal.
				if (state == FormWindowState.Maximized.ToString())
				{
					this.WindowState = FormWindowState.Maximized;
				}
				else
					if (state == FormWindowState.Minimized.ToString())
				{
					this.WindowState = FormWindowState.Minimized;
				}
				else
				{
					this.WindowState = FormWindowState.Normal;
					string valueX = FendeVel.Platform.DFRegistryAccess.ReadIniFile(Application.ProductName, this.formName + windowXSetting);
					int desktopX = 0;
					// An empty value keeps the default of 0, and a non-numeric value makes
					// Convert.ToInt32 throw, which goes to the catch below.
					if (valueX.Length > 0) 
						desktopX = Convert.ToInt32(valueX);

					string valueY = FendeVel.Platform.DFRegistryAccess.ReadIniFile(Application.ProductName, this.formName + windowYSetting);
					int desktopY = 0;
					if (valueY.Length > 0) 
						desktopY = Convert.ToInt32(valueY);
					// Both coordinates must be positive, so a saved position of (0, 120) is
					// treated as missing and the form is centered on its parent.
					if (desktopX > 0 && desktopY > 0)
					{
						this.StartPosition = FormStartPosition.Manual;
						this.SetDesktopLocation(desktopX, desktopY);
					}
					else
					{
						this.StartPosition = FormStartPosition.CenterParent;
					}

					// Size is restored only for sizable borders, matching SaveState, which writes
					// width and height only for them.
					if (this.FormBorderStyle == FormBorderStyle.Sizable)
					{
						//Let's set the desktop width and height.
						string valueW = FendeVel.Platform.DFRegistryAccess.ReadIniFile(Application.ProductName, this.formName + windowWSetting);
						int desktopW = 0;
						if (valueW.Length > 0) 
							desktopW = Convert.ToInt32(valueW);

						string valueH = FendeVel.Platform.DFRegistryAccess.ReadIniFile(Application.ProductName, this.formName + windowHSetting);
						int desktopH = 0;
						if (valueH.Length > 0) 
							desktopH = Convert.ToInt32(valueH);

						if (desktopW > 0)
						{
							this.Width = desktopW;
						}
						if (desktopH > 0)
						{
							this.Height = desktopH;
						}
					}
				}
			}
			catch (Exception)
			{
				// Settings already applied before the failure remain in place.
				this.StartPosition = FormStartPosition.WindowsDefaultLocation;
			}
		}

		public void SaveState()
		{
			FormWindowState state = this.WindowState;
			// The Normal state is written back, but the check below reads this.WindowState, so a
			// minimized form keeps its earlier position and size settings.
			if (state == FormWindowState.Minimized)
			{
				// Just save back to normal
				state = FormWindowState.Normal;
			}

			FendeVel.Platform.DFRegistryAccess.WriteIniFile(Application.ProductName, this.formName + windowStateSetting, state.ToString());

			if (this.WindowState == FormWindowState.Normal)
			{
				FendeVel.Platform.DFRegistryAccess.WriteIniFile(Application.ProductName, this.formName + windowXSetting, this.DesktopLocation.X.ToString());
				FendeVel.Platform.DFRegistryAccess.WriteIniFile(Application.ProductName, this.formName + windowYSetting, this.DesktopLocation.Y.ToString());

				if (this.FormBorderStyle == FormBorderStyle.Sizable)
				{
					FendeVel.Platform.DFRegistryAccess.WriteIniFile(Application.ProductName, this.formName + windowWSetting, this.Width.ToString());
					FendeVel.Platform.DFRegistryAccess.WriteIniFile(Application.ProductName, this.formName + windowHSetting, this.Height.ToString());
				}
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyData == Keys.F1)
			{
				string help = HelpFile();
				if (help.Length > 0)
				{
					DFHelpers.DisplayHelp(this.Handle, help);
					// Handled is set only when help was shown, so with the default empty HelpFile,
					// F1 passes on unchanged.
					e.Handled = true;
				}
			}

			base.OnKeyDown (e);
		}

		/// <summary>
		/// Return the help file - override on child to return custom help file 
		/// - will call the DFHelpers DisplayHelp where the handle is this's handle.
		/// </summary>
		/// <returns></returns>
		protected virtual string HelpFile()
		{
			return string.Empty;
		}

		/// <summary>
		/// Load the stored widths for the list view, if any exist.
		/// </summary>
		/// <param name="listView"></param>
		protected void LoadColumnWidths(ListView listView)
		{
			try
			{
				// Key combines form and control names, for example "MainForm_lvItems_Columns".
				string registryKey = string.Format("{0}_{1}{2}", this.formName, listView.Name, columnSetting);

				string columns = FendeVel.Platform.DFRegistryAccess.ReadIniFile(Application.ProductName, registryKey);
				// A missing or empty setting leaves the designer widths untouched.
				if (columns.Length == 0) return;

				string[] widths = columns.Split(',');
				for (int i = 0; i < widths.GetLength(0); i++)
				{
					string item = widths[i];
					// Extra stored widths beyond the current column count are ignored, as are
					// empty items. Saving "100,80," splits into "100", "80" and "", and the last
					// item is skipped.
					if (i < listView.Columns.Count && item.Length > 0)
					{
                        listView.Columns[i].Width = Convert.ToInt32(item);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Failure loading column widths for the list view\r\n" + ex.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Save off the stored widths for the list view.
		/// </summary>
		/// <param name="listView"></param>
		protected void SaveColumnWidths(ListView listView)
		{
			try
			{
				string registryKey = string.Format("{0}_{1}{2}", this.formName, listView.Name, columnSetting);

				StringBuilder columns = new StringBuilder();
				foreach (ColumnHeader item in listView.Columns)
				{
					columns.Append(item.Width.ToString());
					// Every width is followed by a comma, including the last, which
					// LoadColumnWidths tolerates by skipping empty items.
					columns.Append(",");
				}

				FendeVel.Platform.DFRegistryAccess.WriteIniFile(Application.ProductName, registryKey, columns.ToString());
			}
			catch (Exception ex)
			{
				// Failures are shown as a warning and not rethrown, so the caller goes on.
				MessageBox.Show(this, "Failure saving column widths for the list view\r\n" + ex.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

	}
}
