/*
 * Holds the editable state of the add/edit dialog for one knowledge base: the name (a member of
 * the NameEditPM base), the location wrapped in a QKBInfo, and the private flag, all copied from
 * the IDMSQKB model when constructed. The model itself is never written here; the presenter reads
 * these properties back when the user confirms. A Browse command opens a folder picker whose
 * starting folder falls back from the current location to a shared application-data folder and
 * then to the last remembered location. A chosen folder is stored both on the QKBInfo and in user
 * settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using Microsoft.Practices.Unity;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using System.Windows;
using System.IO;
using System.Windows.Forms;


namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBDialog
{
    /// <summary>
    /// Presentation Model for the Add/Edit QKB Dialog.
    /// </summary>
    public class QKBDialogPM : NameEditPM
    {
        private IUnityContainer container;

        private IQKBAdminService svcQKBAdmin;

        private IDMSQKB model;

        private QKBInfo qkb;

        private bool isPrivate = false;

        public QKBInfo QKB
        {
            get
            {
                return qkb;
            }

            set
            {
                if (this.qkb != value)
                {
                    this.qkb = value;
                    // The notification fires only when a different instance is assigned, so a
                    // same-instance assignment does nothing. Assignments to Location on the
                    // existing instance, such as the folder picker's, do not pass through this
                    // setter.
                    FirePropertyChanged("QKB");
                }
            }
        }

        /// <summary>
        /// Read once from the admin service's CanWriteSystemSettings in the constructor. The
        /// presenter combines it with IsNew and IsPrivate to decide whether the base may be saved
        /// at all.
        /// </summary>
        public bool IsPublicQKBEditable { get; private set; }        

        public bool IsPrivate
        {
            get
            {
                return isPrivate;
            }
            set
            {
                if (isPrivate != value)
                {
                    isPrivate = value;
                    FirePropertyChanged("IsPrivate");
                }
            }
        }

        public bool IsNew
        {
            get
            {
                // A model with no path yet counts as new, which switches the presenter's
                // permission check between its two branches.
                return this.model.Path == null;
            }
        }

        public QKBDialogPM(IDMSQKB model,
            IUnityContainer container,
            IQKBAdminService svcQKBAdmin)
        {
            this.model = model;
            this.container = container;
            this.svcQKBAdmin = svcQKBAdmin;

            // QKB is set first because GetFolderPath reads qkb.Location later, so qkb must be
            // non-null before Browse can run.
            this.QKB = new QKBInfo(model.Path);
            this.Name = model.Name;
            this.IsPublicQKBEditable = this.svcQKBAdmin.CanWriteSystemSettings;
            this.IsPrivate = model.IsPrivate;

            // define the various commands used in the UI
            this.SelectDirectory = new VisualCommand(ExecuteSelectDirectory, Resources.QKBDialogPresenterBrowseLabel, (ImageSource)null, Resources.QKBDialogPresenterBrowseTooltip);
            // Browse is enabled regardless of the user's write rights.
            this.SelectDirectory.IsEnabled = true;
        }

        public VisualCommand SelectDirectory { get; private set; }

        /// <summary>
        /// Cancelling the picker leaves both the location and the remembered setting unchanged.
        /// </summary>
        private void ExecuteSelectDirectory()
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.ShowNewFolderButton = false;
            folderDialog.SelectedPath = GetFolderPath();
            folderDialog.Description = Resources.QKBDialogPresenterFolderBrowseDialogDescription;

            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.QKB.Location = folderDialog.SelectedPath;
                // Remembered so that a later dialog with an empty location starts from this folder
                // (see GetFolderPath).
                Settings.Default.LastQKBFileLocation = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Picks the picker's starting folder in priority order: the current location; then, on
        /// Win32NT only, a FendeVel\QKB folder under CommonApplicationData if it exists; then the
        /// last remembered location; otherwise an empty string.
        /// </summary>
        private string GetFolderPath()
        {
            string folderPath = qkb.Location;
            if (string.IsNullOrEmpty(folderPath) && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                string folderLocation = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) ?? string.Empty;
                // With the trailing backslash, Directory resolves to the QKB folder itself, so the
                // existence check below tests that folder.
                FileInfo fendevel_defaultQkbFileLocation = new FileInfo(folderLocation + @"\FendeVel\QKB\");
                if (fendevel_defaultQkbFileLocation.Directory.Exists)
                {
                    folderPath = fendevel_defaultQkbFileLocation.FullName;
                }
            }

            if (string.IsNullOrEmpty(folderPath))
            {

                // Reached when the location is empty and the default folder is missing or the
                // platform is not Win32NT.
                folderPath = Settings.Default.LastQKBFileLocation ?? string.Empty;
            }
            return folderPath;
        }
    }
}
