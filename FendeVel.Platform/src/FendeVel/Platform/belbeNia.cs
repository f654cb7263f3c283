/*
 * Wraps a native engine in managed classes. Most classes hold a raw pointer to a native object and
 * forward calls to static DFExports functions, turning returned wide-character pointers into
 * strings and returned 1/0 integers into bools. Most disposable wrappers share one pattern:
 * Dispose() calls Dispose(true), which releases native state (usually through Cleanup) and then
 * suppresses finalization. Plain record classes carry DSN, table, folder, report, repository and
 * frequency data. ManagedVaultDialog turns native callbacks into managed events, and ProfileViewer
 * builds slash-separated folder paths by following parent IDs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FendeVel.Platform
{
    /// <summary>
    /// Describes one field of a fixed-position text record: its name, its type as text, its start
    /// position and its length.
    /// </summary>
    public class TextFileFieldInfo
    {
        public string name;
        public string type;
        public int startPos;
        public int length;
    }
    public partial class DFHelpers
    {
        public static void ShowLibCheckApp()
        {
            DFExports.ShowLibCheck();
        }

        /// <summary>
        /// Convert.ToInt64 returns 0 for null and throws FormatException for non-numeric text; the
        /// parsed value is narrowed through int before the Int64 overload receives it.
        /// </summary>
        public static ValueType SecondsToDateTime(string seconds)
        {
            return SecondsToDateTime((Int64)(int)Convert.ToInt64(seconds));
        }
    }
    public class DSNInfo
    {
        public string name;
        public string desc;
        public int type;
    }
    public class TableInfo
    {
        public string name;
        public string schema;
        public string catalog;
    }
    public class FreqInfo
    {
        public string value;
        public int count;
    }
    public partial class ArchitectEngine : IDisposable
    {
        /// <summary>
        /// Set to 10000 by the constructor; nothing shown here reads it.
        /// </summary>
        private int mMaxFreqRows;
        /// <summary>
        /// Native step engine; it starts null, so GetEnginePtr returns IntPtr.Zero until some other
        /// code assigns it.
        /// </summary>
        private unsafe StepEngine* mStepEngine;

        public ArchitectEngine()
        {
        	unsafe
        	{
            	mMaxFreqRows = 10000;
            	mStepEngine = null;
            }
        }
    
        public IntPtr GetEnginePtr()
        {
        	unsafe
        	{
            	// Wraps the raw pointer in an IntPtr so callers can hold it without unsafe code.
            	return new IntPtr(mStepEngine);
            }
        }
        
        /// <summary>
        /// Both DSN list methods call GetDSNListHelper and differ only in the localized flag (true
        /// here, false in GetDSNList); results go into the caller's list.
        /// </summary>
        public bool GetDSNListLocalized(System.Collections.Generic.List<DSNInfo> dsnList, out string errMessage)
        {
            return GetDSNListHelper(dsnList, true, out errMessage);
        }

        public bool GetDSNList(System.Collections.Generic.List<DSNInfo> dsnList, out string errMessage)
        {
            return GetDSNListHelper(dsnList, false, out errMessage);
        }


        /// <summary>
        /// When disposing is false nothing happens, so the engine's native state is released only
        /// through an explicit Dispose call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            	Cleanup ();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }
    }
}

/// <summary>
/// Opaque 20-byte block laid out to match a native string object; managed code never reads its
/// fields and only passes pointers to the native assign and destroy exports.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct DfbString
{
	public static unsafe void Assign(DfbString* target, DfbString* source)
	{
		FendeVel.Platform.DFExports.DfbStringAssign(target, source);
	}
	public static unsafe void Destroy(DfbString* value)
	{
		FendeVel.Platform.DFExports.DfbStringDestroy(value);
	}
}
namespace FendeVel.Platform
{
    public class CBNode
    {
    	/// <summary>
    	/// Native copybook definition node; it stays null until setDefNode stores a pointer.
    	/// </summary>
    	private unsafe CCBDefNode* DefNode;
    	public unsafe CBNode()
        {
    		DefNode = null;
    	}
    	public unsafe void setDefNode(CCBDefNode* defnode)
        {
    		DefNode = defnode;
        }
    }
    public class COBOLCopybook
    {
    	private unsafe CCBMain* cb;
    	public unsafe COBOLCopybook()
        {
    		// The native copybook object is created once per instance, with a null argument.
    		cb = FendeVel.Platform.DFExports.createCCBMain(null);
    	}
    	/// <summary>
    	/// Maps each of the five known tType values to its dfbType counterpart; tUnknown and any
    	/// other value become dfbUnknowntype.
    	/// </summary>
    	private dfbType tTypeTodfbType(tType eType)
        {
    		switch (eType)
            {
            case tType.tBool:
    			return dfbType.dfbBool;
            case tType.tInteger:
    			return dfbType.dfbInteger;
            case tType.tReal:
    			return dfbType.dfbReal;
            case tType.tString:
    			return dfbType.dfbString;
            case tType.tDate:
    			return dfbType.dfbDate;
            default:
    			return dfbType.dfbUnknowntype;
    		}
    	}
    	/// <summary>
    	/// Inverse of tTypeTodfbType, so the five known types survive a round trip; every other
    	/// value, including dfbUnknowntype, becomes tUnknown.
    	/// </summary>
    	private tType dfbTypeTotType(dfbType dType)
        {
    		switch (dType)
            {
            case dfbType.dfbBool:
    			return tType.tBool;
            case dfbType.dfbInteger:
    			return tType.tInteger;
            case dfbType.dfbReal:
    			return tType.tReal;
            case dfbType.dfbString:
    			return tType.tString;
            case dfbType.dfbDate:
    			return tType.tDate;
            default:
    			return tType.tUnknown;
    		}
    	}
    }
}
namespace FendeVel.Platform
{
    public partial class DFRegistryAccess
    {
        public static bool UserHasMachineAccess()
        {
            // The native call returns an int, and only exactly 1 counts as true.
            return DFExports.dfUserHasMachineAccess() == 1;
        }

        public static string GetExePath()
        {
        	unsafe
            {
                // new string(char*) copies UTF-16 characters up to the first null character, so
                // the result is a managed copy that does not depend on the native buffer
                // afterwards.
                return new string((char *)DFExports.dfGetExePath());
            }
        }

        public static string GetBaseRegistryPath()
        {
        	unsafe
        	{
            	return new string((char *)DFExports.dfGetBaseRegistryPath());
            }
        }
        
        public static string GetVersion()
        {
        	unsafe
        	{
            	return new string((char *)DFExports.dfGetVersion());
            }
        }
        
        public static string GetPatchLevel()
        {
        	unsafe
        	{
            	return new string((char *)DFExports.dfGetPatchLevel());
            }
        }
      
        public static void SetExecHomeEnvVar(bool isDIS)
        {
            DFExports.dfSetExecHomeEnvVar();
        }

        public static void SetExecHomeEnvVar()
        {
            DFExports.dfSetExecHomeEnvVar();
        }
        
    }
    public partial class FileEncoding : IDisposable
    {
        /// <summary>
        /// Native encoding table that both encoding queries read through.
        /// </summary>
        private unsafe CEncoding* mEnc;

    	public unsafe int GetNumEncodings()
        {
    		return FendeVel.Platform.DFExports.GetNumEncodings(mEnc);
    	}

    	public unsafe int GetEncodingVal(int nIndex)
        {
    		return FendeVel.Platform.DFExports.GetEncodingVal(mEnc, nIndex);
    	}

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            	this.Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
      
    }
    public partial class Licensing
    {
        public void Initialize()
        {
            // Registers the application with the native licensing layer; ShutDown has no body, so
            // nothing is unregistered.
            DFExports.dflic_dfapp_register();
        }
        public void ShutDown()
        {
        }
       
    }

    /// <summary>
    /// Feature identifiers with fixed values 0 to 2.
    /// </summary>
    public enum Features
    {
        customize = 0,
        mdm_generic = 1,
        DataNormCluster = 2
    }

    /// <summary>
    /// U1 marshals the bool return as one byte for native callers; each Callback delegate has a
    /// matching EventHandler type, and the Callback form that takes a path receives a raw UTF-16
    /// pointer rather than a string.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe delegate bool OpenEntityCallbackDelegate(ushort* filePath);
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool OpenEntityEventHandler(string filePath);
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool ShowOpenDialogCallbackDelegate(int filterType);
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool ShowOpenDialogEventHandler(int filterType);
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool ShowSaveAsDialogCallbackDelegate(int fileType);
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool ShowSaveAsDialogEventHandler(int fileType);

    /// <summary>
    /// The numeric values are fixed; the two aliases at the end reuse the values 13 and 4.
    /// </summary>
    public enum VaultItemTypes
    {
        ArchitectJob = 0,
        ProfileJob = 1,
        MatchJob = 2,
        ArchitectReport = 3,
        ProfileReport = 4,
        MatchReport = 5,
        Queries = 6,
        ReferenceSource = 7,      
        ChopTable = 8, 
        Grammar = 9, 
        PhoneticsLib = 10,
        RegexLib = 11,
        Scheme = 12,
        Vocabulary = 13,
        Scheduler = 14,
        AnalysisReport = 15,
        // Names the parse tool (010) uses for the same item types.
        VaultItemTypeVocabulary = Vocabulary,
        VLT_PROFILE_REPORT = ProfileReport
    }	

    /// <summary>
    /// Value type codes 0 to 5; the copybook conversion methods map them to and from dfbType.
    /// </summary>
    public enum tType
    {
        tUnknown = 0,
        tBool = 1,
        tInteger = 2,
        tReal = 3,
        tString = 4,
        tDate = 5
    }

    public partial class ManagedVaultDialog : IDisposable
    {
        private unsafe CUnityVaultDialogSingleton* mAdapterSingleton;
        /// <summary>
        /// Fields of the native callback delegate types; a delegate handed to native code must stay
        /// referenced for as long as native code may call it.
        /// </summary>
        private ShowOpenDialogCallbackDelegate showOpenDelegate;
        private ShowSaveAsDialogCallbackDelegate showSaveAsDelegate;
        private OpenEntityCallbackDelegate openEntityDelegate;

        public event ShowOpenDialogEventHandler ShowOpenDialogEvent;
        public event ShowSaveAsDialogEventHandler ShowSaveAsDialogEvent;
        public event OpenEntityEventHandler OpenEntityEvent;

        private void Destroy()
        {
            this.Cleanup();
        }

        //Unmanaged callbacks
        private unsafe bool ShowOpenDialog(int filterType)
        {
            // Each callback raises its event and returns the handler's answer, or false when
            // nobody subscribed; with several subscribers only the last handler's return value is
            // used.
            if (ShowOpenDialogEvent != null)
                return ShowOpenDialogEvent(filterType);
            else
                return false;
        }

        private unsafe bool ShowSaveAsDialog(int fileType)
        {
            if (ShowSaveAsDialogEvent != null)
                return ShowSaveAsDialogEvent(fileType);
            else
                return false;
        }

        private unsafe bool OpenEntity(ushort* sFilePath)
        {
            if (OpenEntityEvent != null)
                return OpenEntityEvent(new string((char*)sFilePath));
            else
                return false;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Cleanup();
            }
            else
            {
                this.Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    public class ManagedVaultDialogConstants
    {
        /// <summary>
        /// Each filter is a distinct power of two, so filters can be ORed: FilterTypeArchitectJob |
        /// FilterTypeProfileJob gives 0x0A.
        /// </summary>
        public const int FilterTypeNone = 0x00000000;
        public const int FilterTypeDataFlowJob = 0x00000001;
        public const int FilterTypeArchitectJob = 0x00000002;
        public const int FilterTypeWorkFlowJob = 0x00000004;
        public const int FilterTypeProfileJob = 0x00000008;
        public const int FilterTypeEntityResolution = 0x00000010;
    }
    public class Config : IDisposable
    {        
        private unsafe DfbConfigOptions* mOptions;

        private void Cleanup()
        {
        }
		
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// Folder record whose FullPath and Level are filled from the parent links by
    /// ProfileViewer.GetFullPath; ToString returns Name.
    /// </summary>
    public class FolderInfo
    {
        private int m_ID;
        private int m_ParentID;
        private int m_Level;
        private string m_Name;
        private string m_FullPath;

        public int ID
        {
        	get
        	{
        		return m_ID;
        	}
        	set
        	{
        		m_ID = value;
        	}
        }
        public int ParentID
        {
        	get
        	{
        		return m_ParentID;
        	}
        	set
        	{
        		m_ParentID = value;
        	}
        }
        public int Level
        {
        	get
        	{
        		return m_Level;
        	}
        	set
        	{
        		m_Level = value;
        	}
        }
        public string Name
        {
        	get
        	{
        		return m_Name;
        	}
        	set
        	{
        		m_Name = value;
        	}
        }
        public string FullPath
        {
        	get
        	{
        		return m_FullPath;
        	}
        	set
        	{
        		m_FullPath = value;
        	}
        }

        public override string ToString()
        {
        	return m_Name;
        }
    }
    /// <summary>
    /// Report entry with ID, name and schema; ToString returns Name.
    /// </summary>
    public class ReportItemInfo
    {
    	private int m_ID;
    	private string m_Name;
    	private string m_Schema;
    	public int ID
        {
    		get
        	{
    			return m_ID;
    		}
    		set
        	{
    			m_ID = value;
    		}
    	}
    	public string Name
        {
    		get
            {
    			return m_Name;
    		}
    		set
            {
    			m_Name = value;
    		}
    	}
    	public string Schema
        {
    		get 
        	{
    			return m_Schema;
    		}
    		set 
        	{
    			m_Schema = value;
    		}
    	}
    	public override string ToString()
        {
    		return m_Name;
    	}
    }
    public partial class ProfileViewer : IDisposable
    {
        private int mMaxFreqRows;
        private bool mIsOpen;
        private unsafe PrViewer* mViewer;

        public ProfileViewer()
        {
            unsafe
            {
              	mMaxFreqRows = 10000;
            	mIsOpen = false;
            	// Native memory is allocated first and the viewer is then constructed in place; if
            	// ConstructViewer throws, constructed stays false and the finally block frees the
            	// 28 bytes with the same size before the exception propagates. A null allocation
            	// leaves mViewer null.
            	PrViewer* memory = (PrViewer*)DFExports.@new(28u);
            	bool constructed = false;
            	PrViewer* viewer;
            	try
            	{
                	viewer = memory != null ? DFExports.ConstructViewer(memory) : null;
                	constructed = true;
                }
                finally
                {
                	if (!constructed)
                	{
                		DFExports.delete((void*)memory, 28u);
                	}
                }
                mViewer = viewer;
            }
        }
        
        private unsafe void Cleanup()
        {
   			{
    			// The null check and the reset to null make Cleanup safe to repeat, so a second
    			// Dispose does not delete the viewer twice.
    			if (mViewer != null)
    			{
    				DFExports.DeleteViewer(mViewer);
    				mViewer = null;
    			}
    		}
   		}
 		
        /// <summary>
        /// Comparison suitable for List.Sort, ordering folders by FullPath with culture-sensitive
        /// string comparison; a null FullPath on info1 throws.
        /// </summary>
        private static int CompareFolderInfo(FolderInfo info1, FolderInfo info2)
        {
            return info1.FullPath.CompareTo(info2.FullPath);
        }

        /// <summary>
        /// Builds the path by recursing up the parent IDs until it reaches id 0, adding one level
        /// per step. Example: A(ID 1, parent 0) and B(ID 2, parent 1) give "/A/B" for id 2 and add
        /// 2 to level. An id not found in the list keeps parentID 0 and adds an empty segment.
        /// Parent links must end at 0, or the recursion never stops.
        /// </summary>
        private string GetFullPath(List<FolderInfo> folderList, int id, ref int level)
        {
            System.Text.StringBuilder path = new System.Text.StringBuilder();
            int parentID = 0;
            foreach (FolderInfo info in folderList)
            {
                if (info.ID == id)
                {
                    path.Append(info.Name);
                    parentID = info.ParentID;
                    break;
                }
            }
            // Id 0 is the root; it adds no separator and ends the recursion.
            if (id != 0)
            {
                level++;
                path.Insert(0, "/");
                path.Insert(0, GetFullPath(folderList, parentID, ref level));
            }
            return path.ToString();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// Repository connection record; ToString returns Name.
    /// </summary>
    public class ReposInfo
    {
    	private string m_Name;
    	private bool m_IsDefault;
    	private string m_ConnectString;
    	private string m_Prefix;
    	private string m_Status;
    	private string m_Version;
    	private bool m_IsFile;
    	public string Name
        {
    		get
            {
    			return m_Name;
    		}
    		set 
        	{
    			m_Name = value;
    		}
    	}
    	public bool IsDefault
        {
    		get
        	{
    			return m_IsDefault;
    		}
    		set
        	{
    			m_IsDefault = value;
    		}
    	}
    	public string ConnectString
        {
    		get
        	{
    			return m_ConnectString;
    		}
    		set
        	{
    			m_ConnectString = value;
    		}
    	}
    	public string Prefix
        {
    		get
        	{
    			return m_Prefix;
    		}
    		set 
        	{
    			m_Prefix = value;
    		}
    	}
    	public string Status
        {
    		get
        	{
    			return m_Status;
    		}
    		set 
        	{
    			m_Status = value;
    		}
    	}
    	public string Version
        {
    		get 
        	{
    			return m_Version;
    		}
    		set
        	{
    			m_Version = value;
    		}
    	}
    	public bool IsFile
        {
    		get
        	{
    			return m_IsFile;
    		}
    		set
        	{
    			m_IsFile = value;
    		}
    	}
        public override string ToString()
        {
            return m_Name;
        }
    }
    public partial class RepositoryAdministrator : IDisposable
    {
        private unsafe RepositoryAdmin* mReposAdmin;

    	/// <summary>
    	/// The admin pointer starts null; Dispose(true) passes release to Cleanup.
    	/// </summary>
    	public unsafe RepositoryAdministrator()
        {
    		mReposAdmin = null;
    	}
    	protected virtual void Dispose(bool disposing)
        {
    		if (disposing)
            {
    			Cleanup();
            }
    	}
    	public void Dispose()
        {
    		Dispose(true);
    		GC.SuppressFinalize(this);
    	}
    }

    public partial class UnicodeInfo : IDisposable
    {
    	/// <summary>
    	/// Each instance opens the native Unicode data in its constructor and closes it through
    	/// Dispose(true) or Cleanup, which both call dfUDClose.
    	/// </summary>
    	public UnicodeInfo()
        {
    		FendeVel.Platform.DFExports.dfUDInitialize();
    	}

        private void Cleanup()
        {
    		FendeVel.Platform.DFExports.dfUDClose();
    	}
    	public bool IsCtrlChar(uint value)
        {
    		// As with the other native checks, only a return of exactly 1 means true.
    		return FendeVel.Platform.DFExports.dfUDIsCtrlChar(value) == 1;
    	}

    	public bool CharExists(uint value)
        {
    		return FendeVel.Platform.DFExports.dfUDCharExists(value) == 1;
    	}

    	/// <summary>
    	/// Counts and positions come directly from the native side for the code point block given
    	/// by start and end.
    	/// </summary>
    	public int NumCharsInBlock(uint start, uint end)
        {
    		return FendeVel.Platform.DFExports.dfUDNumCharsInBlock(start, end);
    	}

    	public int GetCharPosInBlock(uint start, uint end, uint value)
        {
    		return FendeVel.Platform.DFExports.dfUDGetCharPosInBlock(start, end, value);
    	}

        /// <summary>
        /// Dispose(true) calls dfUDClose directly rather than through Cleanup; when disposing is
        /// false nothing is closed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            	FendeVel.Platform.DFExports.dfUDClose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
