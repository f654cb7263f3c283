/*
 * Wraps one library file of a knowledge base so the UI can rename it, describe it, lock it and
 * save it. The Model property opens the ILibrary lazily, by short name and entity type, unless a
 * constructor already supplied one. The Name, Description and Owner setters lock that library and
 * write through to it, and Save writes it out and then releases the lock. Setting FilePath derives
 * the folder and short name from the file on disk. The static helpers build a file name that is
 * unique in a folder and has invalid characters escaped as %XX.
 */
using FendeVel.QKB;
using System;
using System.Text;
using System.IO;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    /// <summary>
    /// Class used to wrap file-based qkb entities, such as QKBDefinition, Category etc.
    /// </summary>
    public class QKBFileEntity : IQKBFileEntity, IDisposable
    {
        /// <summary>
        /// Lock flag set from outside; IsLocked also reports true while a ".lck" file sits next to
        /// FilePath.
        /// </summary>
        private bool isLocked;

        private ILibrary library;
        private QKBLocaleServiceImpl localeSvcImpl;

        /// <summary>
        /// Active Library.
        /// </summary>
        private ILibrary Model
        {
            get 
            {
                if (this.library == null)
                {
                    // Lazy opening goes through localeSvcImpl, which only the constructor taking a
                    // QKBLocaleServiceImpl sets. Constructors that take an ILibrary fill library
                    // directly, so this branch is skipped for them. ShortName comes from FilePath,
                    // so it is empty when the file did not exist at construction time.
                    this.library = localeSvcImpl.LocaleForFile.GetLibrary(ShortName, QKBLocaleServiceImpl.StringTypeToLibraryType(Type), false);
                }
                return library; 
            }
        }

        #region Constructors

        /// <summary>
        /// Leaves name and library null and IsReadOnly false.
        /// </summary>
        public QKBFileEntity(string type, string path, IQKBLocale locale)
        {
            this.Type = type;
            this.FilePath = path;
            this.Locale = locale;
        }

        public QKBFileEntity(string type, string path, string name, IQKBLocale locale)
        {
            this.Type = type;
            this.FilePath = path;
            this.name = name;
            this.Locale = locale;
        }

        /// <summary>
        /// IsReadOnly is copied from the locale once, here, and does not follow later changes to
        /// the locale.
        /// </summary>
        public QKBFileEntity(string type, string path, ILibrary library, IQKBLocale locale)
        {
            this.Type = type;
            this.library = library;
            this.name = library.FriendlyName;
            this.FilePath = path;
            this.Locale = locale;
            this.IsReadOnly = this.Locale.IsReadOnly;
        }

        /// <summary>
        /// The only constructor that stores the locale service, and so the only one after which
        /// Model can open the library on demand.
        /// </summary>
        public QKBFileEntity(string type, string name, string description, string path, string owner, QKBLocaleServiceImpl localeSvcImpl, IQKBLocale locale)
        {
            this.Type = type;
            this.name = name;
            this.description = description;
            this.FilePath = path;
            this.owner = owner;
            this.Locale = locale;
            this.IsReadOnly = this.Locale.IsReadOnly;
            this.localeSvcImpl = localeSvcImpl;
        }

        /// <summary>
        /// The file path is taken from the library itself rather than passed in.
        /// </summary>
        public QKBFileEntity(string type, ILibrary library, IQKBLocale locale)
        {
            this.Type = type;
            this.library = library;
            this.name = library.FriendlyName;
            this.FilePath = library.Path;
            this.Locale = locale;
            this.IsReadOnly = this.Locale.IsReadOnly;
        }

        #endregion

        #region QKBFileEntity Implementation

        private string name;
        /// <summary>
        /// Name of this entity.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                // The library is touched only when the value actually changes. The library is
                // locked before FriendlyName is written, and the lock stays held until Save
                // unlocks it.
                if (name != value)
                {
                    Model.Lock();
                    Model.FriendlyName = value;
                    name = value;
                }
            }
        }

        /// <summary>
        /// Shortname of the library this entity represents.
        /// </summary>
        public string ShortName
        {
            get;
            private set;
        }

        /// <summary>
        /// Type of this entity.
        /// </summary>
        public string Type
        {
            get;
            private set;
        }

        /// <summary>
        /// ID of this entity.
        /// </summary>
        public string ID
        {
            // The file path doubles as the identity, so two wrappers of the same file share an ID.
            get { return this.FilePath; }
        }

        private string filePath;
        /// <summary>
        /// File path of the library this entity represents.
        /// </summary>
        public string FilePath
        {
            get { return filePath; }
            private set
            {
                // folderPath and ShortName are reset first and filled only if the file exists. For
                // example, an existing "C:\kb\Address.abc" gives folderPath "C:\kb" and ShortName
                // "Address". A missing file leaves both empty.
                if (filePath != value)
                {
                    filePath = value;
                    folderPath = string.Empty;
                    ShortName = string.Empty;
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        FileInfo fileInfo = new FileInfo(filePath);

                        if (fileInfo.Exists)
                        {
                            folderPath = fileInfo.Directory.FullName;
                            // Drops the last four characters, that is a dot and a three-letter
                            // extension.
                            ShortName = fileInfo.Name.Substring(0, fileInfo.Name.Length - 4);
                        }
                    }
                }
            }
        }

        private string description;
        /// <summary>
        /// Description of the library this entity represents.
        /// </summary>
        public string Description
        {
            get 
            {
                // Reading this goes through Model, which may open the library. The cached field is
                // used only when no library is available.
                return Model != null ? Model.Description : description;
            }
            set
            {
                if (description != value)
                {
                    Model.Lock();
                    Model.Description = value;
                    description = value; 
                }
            }
        }

        private string owner;
        /// <summary>
        /// Current locker of the library this entity represents.
        /// </summary>
        public string Owner
        {
            get 
            {
                // Same rule as Description: the library's current owner wins over the cached
                // field.
                return Model != null ? Model.Owner : owner;
            }
            set
            {
                if(owner != value )
                {
                    // Writing the owner takes the library lock first; Save releases it.
                    Model.Lock();
                    Model.Owner = value;
                    owner = value;
                }
            }
        }

        /// <summary>
        /// Folder path to this qkb file.
        /// </summary>
        private string folderPath;

        /// <summary>
        /// IsRemovable
        /// </summary>
        public bool IsRemovable
        {
            get { return true; }
        }

        /// <summary>
        /// Whether this entity is locked.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                // Checks the file system on every read, so a lock file made by another process
                // shows up without any flag being set here.
                return isLocked || new FileInfo(FilePath + ".lck").Exists;
            }
            set
            {
                isLocked = value;
            }
        }

        /// <summary>
        /// Whether this entity is readonly.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// Locale this definition belongs to.
        /// </summary>
        public IQKBLocale Locale { get; private set; }

        /// <summary>
        /// Reload the entity from database.
        /// </summary>
        public void Reload()
        {
            Model.Reload();
        }

        /// <summary>
        /// Save the entity.
        /// </summary>
        public void Save()
        {
            // Unlocking after saving releases the lock taken by the Name, Description or Owner
            // setters.
            Model.Save();
            Model.Unlock();
        }

        /// <summary>
        /// Save a copy of this entity with new name.
        /// </summary>
        /// <param name="newName"></param>
        public void SaveAs(string newName)
        {
            throw new NotSupportedException();
        }

        #region Helper Methods

        /// <summary>
        /// Generate a valid short name under given folder for specified friendly name.
        /// </summary>
        /// <param name="friendlyName">Friendly name.</param>
        /// <param name="qkbFileTypeExtenstion">File type extension.</param>
        /// <param name="folderPath">Folder path.</param>
        /// <returns>Generated short name.</returns>
        public static string GenerateShortNameFor(string friendlyName, string qkbFileTypeExtenstion, string folderPath)
        {
            // Length budget for the name before the extension. For example, a 40-character folder
            // path leaves 256 - 40 - 12 = 204 characters. The extension is not counted against it.
            int maxShortNameLen = 256 - folderPath.Length - 12;

            var retVal = ConvertInvalidFileNameChars(friendlyName);

            if (retVal.Length > maxShortNameLen)
            {
                retVal = retVal.Remove(maxShortNameLen, retVal.Length - maxShortNameLen);
            }

            // Tries the base name, then the base name plus 1, 2, 3 and so on, each followed by the
            // extension text as given. The first candidate with no file matching candidate + ext +
            // ".*" is returned, extension included. With base "Addr" and ext "X", "AddrX" is tried
            // first, then "Addr1X".
            int i = 0;
            while (true)
            {
                StringBuilder sb = new StringBuilder();
				sb.Append(i > 0 ? retVal + i : retVal);
                if (Directory.GetFiles(folderPath, sb.Append(qkbFileTypeExtenstion).ToString() + ".*").Length == 0)
                {
                    return sb.ToString();
                }
                // Keeps the name plus the next counter within the budget by dropping the last
                // character of the base. With a 10-character limit and a 10-character base, the
                // next try becomes a 9-character base plus "1".
                if (retVal.Length + (i + 1).ToString().Length > maxShortNameLen)
                {
                    retVal = retVal.Remove(retVal.Length - 1);
                }
                i++;
            }
        }

        private static string ConvertInvalidFileNameChars(string fileName)
        {
            StringBuilder sb = new StringBuilder();

            char[] chars = fileName.ToCharArray();

            // '%' is escaped too, so a literal percent in the friendly name can't be mistaken for
            // an escape sequence.
            var invalidChars = Path.GetInvalidFileNameChars().ToList();
            invalidChars.Add('%');

            for (int i = 0; i < chars.Length; i++)
            {
                if (invalidChars.Contains(chars[i]))
                {
                    sb.Append(Convert(chars[i]));
                }
                else
                {
                    sb.Append(chars[i]);
                }
            }
            return sb.ToString();
        }

        private static char[] hex_char = new char[16] 
                { '0', '1', '2', '3', '4', '5', '6', '7', 
                  '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};

        private static string Convert(char character)
        {
            StringBuilder parse = new StringBuilder();
            parse.Append('%');
            // Emits the upper and lower four bits as two hex digits; '/' (0x2F) becomes "%2F".
            parse.Append(hex_char[character >> 4]);
            parse.Append(hex_char[character & 0xF]);

            return parse.ToString();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the library behind this qkb entity.
        /// </summary>
        public void Dispose()
        {
            // Errors from disposing the library are swallowed, and the field is cleared either
            // way. A later Model access then asks the locale service for the library again.
            if (library != null)
            {
                try
                {
                    library.Dispose();
                }
                catch (Exception)
                { 
                }
                finally
                {
                    library = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Show the name in UI.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The UI shows the friendly name, which is null when the constructor received no name
            // or library.
            return this.Name;
        }

        #endregion
    }
}
