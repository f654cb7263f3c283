// Native types of FendeVel.Platform (MFC, ATL, the C runtime and the platform layer's own classes), which the
// decompiled code uses only through pointers: declared opaque, as in the native half they stand for.
// CCBMain, CEncoding, PrViewer and StepEngine come from the platform layer stand-in (stubs/FendeVel.Platform.DFExports).

internal struct AFX_MAINTAIN_STATE2 { }
internal struct AFX_MODULE_STATE { }
internal struct CArchive { }
internal struct CbelbeNiaApp { }
internal struct CCacheConnect { }
public struct CCBDefNode { }
internal struct CDumpContext { }
internal struct CFile { }
internal struct CFileFind { }
internal struct CObject { }
internal struct CUnityVaultDialogAdapter { }
internal struct CUnityVaultDialogSingleton { }
internal struct CWinApp { }
internal struct DacDataSource { }
internal struct DfbAutoSingleton { }
internal struct DfbConfigFile { }
internal struct DfbConfigOptions { }
internal struct DfbDatavar { }
internal struct DfUtf8ToUC { }
internal struct GenException { }
internal struct HDC__ { }
internal struct HINSTANCE__ { }
internal struct HWND__ { }
internal struct LanguageSupport { }
internal struct PostDllMain { }
internal struct PostRawDllMain { }
internal struct ProfileCursor { }
internal struct RepositoryAdmin { }
internal struct _EXCEPTION_POINTERS { }
internal struct _GUID { }
internal struct cd_guess_result { }
internal struct ci { }
internal struct np_textfile { }
internal struct tagLOGFONTW { }
internal struct tm { }

namespace ATL
{
    internal struct CAtlComModule { }
    internal struct x { }
    internal struct y { }
}

namespace FendeVel.Platform
{
    /// <summary>Field types of the native engine, as COBOLCopybook maps them.</summary>
    internal enum dfbType
    {
        dfbUnknowntype = 0,
        dfbBool = 1,
        dfbInteger = 2,
        dfbReal = 3,
        dfbString = 4,
        dfbDate = 5
    }
}

// Namespace of the module's native start-up helpers; Module1.cs imports it.
namespace b { }
