/*
 * An About box that, on load, replaces the designer's placeholder texts with the version from the
 * registry and the legal text from the platform helpers. Both the link and the F1 key open the
 * library check application.
 */
namespace FendeVel.ParseTool {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	
	using FendeVel.Platform;

	/// <summary>
	/// Summary description for HelpAbout.
	/// </summary>
	public class HelpAbout : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox globePicture;
		private System.Windows.Forms.PictureBox logoPicture;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.TextBox legalText;
		private System.Windows.Forms.LinkLabel libCheckLabel;

		public HelpAbout() {
			InitializeComponent();
		}

		private void HelpAbout_Load(object sender, System.EventArgs e) {
			this.versionLabel.Text = "Data Management Studio " + DFRegistryAccess.GetVersion();
			this.legalText.Text = FendeVel.Platform.DFHelpers.GetAboutBoxText("Parse Definition Quick Editor v.");
		}

		private void libCheckLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			DFHelpers.ShowLibCheckApp();
		}

		/// <summary>
		/// KeyPreview is set to true, so the form sees F1 before the focused control does; F1 opens
		/// the library check rather than help.
		/// </summary>
		private void HelpAbout_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode == Keys.F1) {
				DFHelpers.ShowLibCheckApp();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.globePicture = new System.Windows.Forms.PictureBox();
			this.logoPicture = new System.Windows.Forms.PictureBox();
			this.versionLabel = new System.Windows.Forms.Label();
			this.legalText = new System.Windows.Forms.TextBox();
			this.libCheckLabel = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.globePicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// globePicture
			// 
			this.globePicture.Image = global::FendeVel.ParseTool.Properties.Resources.globe;
			this.globePicture.Location = new System.Drawing.Point(1, 20);
			this.globePicture.Name = "globePicture";
			this.globePicture.Size = new System.Drawing.Size(158, 260);
			this.globePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.globePicture.TabIndex = 0;
			this.globePicture.TabStop = false;
			// 
			// logoPicture
			// 
			this.logoPicture.Image = global::FendeVel.ParseTool.Properties.Resources.logo;
			this.logoPicture.Location = new System.Drawing.Point(1, 1);
			this.logoPicture.Name = "logoPicture";
			this.logoPicture.Size = new System.Drawing.Size(158, 48);
			this.logoPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.logoPicture.TabIndex = 1;
			this.logoPicture.TabStop = false;
			// 
			// versionLabel
			// 
			this.versionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.versionLabel.Location = new System.Drawing.Point(170, 9);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(261, 23);
			this.versionLabel.TabIndex = 2;
			this.versionLabel.Text = "Data Management Studio [Version]";
			// 
			// legalText
			// 
			this.legalText.BackColor = System.Drawing.Color.White;
			this.legalText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.legalText.Location = new System.Drawing.Point(173, 35);
			this.legalText.Multiline = true;
			this.legalText.Name = "legalText";
			this.legalText.ReadOnly = true;
			this.legalText.Size = new System.Drawing.Size(296, 209);
			this.legalText.TabIndex = 3;
			this.legalText.TabStop = false;
			this.legalText.Text = "Sample text box";
			// 
			// libCheckLabel
			// 
			this.libCheckLabel.AutoSize = true;
			this.libCheckLabel.Location = new System.Drawing.Point(170, 259);
			this.libCheckLabel.Name = "libCheckLabel";
			this.libCheckLabel.Size = new System.Drawing.Size(208, 13);
			this.libCheckLabel.TabIndex = 4;
			this.libCheckLabel.TabStop = true;
			this.libCheckLabel.Text = "Check library and database versions... (F1)";
			this.libCheckLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.libCheckLabel_LinkClicked);
			// 
			// HelpAbout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(481, 281);
			this.Controls.Add(this.libCheckLabel);
			this.Controls.Add(this.legalText);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.logoPicture);
			this.Controls.Add(this.globePicture);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HelpAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About Parse Definition Quick Editor";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HelpAbout_KeyDown);
			this.Load += new System.EventHandler(this.HelpAbout_Load);
			((System.ComponentModel.ISupportInitialize)(this.globePicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
