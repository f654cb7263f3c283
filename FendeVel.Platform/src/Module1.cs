/*
 * Declares the native entry points this mixed managed and native module calls, plus the managed
 * helpers that run its load and unload. Initialize keeps a stage message in a GCHandle, increments
 * the counter jn and calls pm. On failure it runs Cleanup and then throws ModuleLoadException with
 * that message. DomainUnload and Cleanup both decrement jn and run the app-exit callbacks, and
 * call pp only when the count reaches zero. Exit functions are appended by _atexit_helper to
 * tables whose begin and end pointers are kept encoded with EncodePointer and decoded before any
 * arithmetic. Each append runs under a Monitor lock whose object is reference-counted by
 * AddLockReference and RemoveLockReference. Other helpers read and write fields of native objects
 * at fixed byte offsets.
 */
using System;
using System.Security;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using b;

internal partial class Module1 {
    // Module load and unload progress.
    [FixedAddressValueType] internal static Progress initializedVtables;
    /// <summary>
    /// Once-only unload flag: DomainUnload swaps it from 0 to 1 with Interlocked.Exchange, so only
    /// the first caller that sees 0 runs the unload work. ResetUninitialized puts it back to 0.
    /// </summary>
    [FixedAddressValueType] internal static int uninitialized;
    [FixedAddressValueType] internal static Progress initializedNative;
    /// <summary>
    /// DomainUnload does nothing while this is zero, whatever the state of uninitialized.
    /// ResetInitialized sets it back to zero.
    /// </summary>
    [FixedAddressValueType] internal static int initialized;
    [FixedAddressValueType] internal static Progress initializedPerProcess;
    [FixedAddressValueType] internal static bool isDefaultDomain;
    [FixedAddressValueType] internal static Progress initializedPerAppDomain;
    /// <summary>
    /// Encoded end pointer of the app-domain exit table. _initatexit_app_domain sets it equal to
    /// the begin pointer, which makes the table start empty.
    /// </summary>
    [FixedAddressValueType] internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw form of a GCHandle for the lock object, or null. GetLockObjectHandle returns null while
    /// this is null and otherwise rebuilds the handle from the pointer. SetLockObject clears it
    /// before handing the new object to qb.
    /// </summary>
    [FixedAddressValueType] internal static unsafe void* lockObjectHandle;
    /// <summary>
    /// Count of outstanding lock references. AddLockReference sets it to 0 when no lock object
    /// exists before incrementing it, and RemoveLockReference calls qd when it drops back to 0.
    /// </summary>
    [FixedAddressValueType] internal static int lockCount;
    /// <summary>
    /// Capacity of the app-domain exit table in entries, not bytes. It starts at 32 because
    /// _initatexit_app_domain allocates 128 bytes and each entry takes 4.
    /// </summary>
    [FixedAddressValueType] internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Encoded begin pointer of the app-domain exit table. It must go through DecodePointer before
    /// it is compared with or offset from the end pointer.
    /// </summary>
    [FixedAddressValueType] internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Reverses EncodePointer. _atexit_helper decodes both table pointers before computing their
    /// distance, because encoded values cannot be subtracted.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer"), SuppressUnmanagedCodeSecurity, SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public extern static unsafe void* DecodePointer(void* _Ptr);
    /// <summary>
    /// Table pointers are stored only in encoded form. Any code that writes a begin or end pointer
    /// must pass it through this first, or the next DecodePointer will yield a wrong address.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer"), SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical]
    public extern static unsafe void* EncodePointer(void* _Ptr);

    // --- native entry points ---------------------------------------------

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ushort* DfUtf8ToUCGetString(
        DfUtf8ToUC* p0);

    /// <summary>
    /// With ThisCall the first argument, p0, travels as the native instance pointer. This holds for
    /// every ThisCall entry in this class: the object comes first and the real arguments follow.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DfUtf8ToUCDestroy(
        DfUtf8ToUC* p0);

    /// <summary>
    /// The result has the same type as p0. The other Create entries that take a pointer of their
    /// own return type, such as CFileCreate, ViewerCreate and ConfigFileCreate, follow the same
    /// shape.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CCacheConnect* CCacheConnectCreate(
        CCacheConnect* p0);

    /// <summary>
    /// MarshalAs U1 makes the runtime read a one-byte bool from the native return. Reading it as a
    /// four-byte value could pick up stray upper bytes and turn false into true.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal extern static unsafe bool CCacheConnectDisconnect(
        CCacheConnect* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ATL.x* CCacheConnectGetStatus(
        CCacheConnect* p0,
        ATL.x* p1);

    /// <summary>
    /// This entry has no DllImport, so it is not looked up by name in NativeLibrary. PreserveSig
    /// with Unmanaged binds it to native code inside this image. The other attribute-only entries
    /// below work the same way.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void StepEngineDestroy(
        StepEngine* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void CCacheConnectDestroy(
        CCacheConnect* p0);

    /// <summary>
    /// Returns a one-byte bool, marshalled with U1 like the other bool results here.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal extern static unsafe bool FileRemove(
        ATL.y* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbDatavar* DfbDatavarCreate(
        DfbDatavar* p0,
        int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DfbDatavarDestroy(
        DfbDatavar* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ATL.x* CCacheConnectSendMessage(
        CCacheConnect* p0,
        ATL.x* p1,
        ATL.x* p2,
        void* p3);

    /// <summary>
    /// DfbDatavarCreate has four overloads, and the compile-time type of the second argument picks
    /// one: int, bool, sbyte* or DfbString*. In this overload the bool travels as a single byte
    /// because of U1.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbDatavar* DfbDatavarCreate(
        DfbDatavar* p0,
        [MarshalAs(UnmanagedType.U1)] bool p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ushort* FileGetFilePath(
        ATL.y* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ATL.x* StringAssign(
        ATL.x* p0,
        ushort* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ATL.x* StringConstruct(
        ATL.x* p0,
        ushort* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ATL.x* CCacheConnectSendMessageWithLength(
        CCacheConnect* p0,
        ATL.x* p1,
        ATL.x* p2,
        int p3,
        void* p4);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbDatavar* DfbDatavarCreate(
        DfbDatavar* p0,
        sbyte* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbString* DfbStringCreate(
        DfbString* p0,
        ushort* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbDatavar* DfbDatavarCreate(
        DfbDatavar* p0,
        DfbString* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbDatavar* DfbDatavarAssign(
        DfbDatavar* p0);

    /// <summary>
    /// bool* passes the address as-is with no marshalling; a C# bool occupies one byte at that
    /// address.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int DfbDatavarGetType(
        DfbDatavar* p0,
        bool* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DfbDatavarRelease(
        DfbDatavar* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbString* DfbDatavarAssignString(
        DfbDatavar* p0,
        DfbString* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbString* DfbStringAppend(
        DfbString* p0,
        DfbString* p1);

    /// <summary>
    /// Cdecl entries leave argument cleanup to the caller; StdCall entries such as
    /// SetEnvironmentVariableW leave it to the callee. Declaring the wrong convention unbalances
    /// the stack.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DacDataSource* dacCreateDataSource(
        int p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfUtf8ToUC* DfbStringGetString(
        DfbString* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void readSettingsFromIni(
        StepEngine* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe StepEngine* createStepEngine(
        int p0);

    /// <summary>
    /// A Win32 wide-character API that takes 16-bit name and value strings and returns nonzero on
    /// success. Because SetLastError is true, the failure code can be read with
    /// Marshal.GetLastWin32Error right after the call.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.StdCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int SetEnvironmentVariableW(
        ushort* p0,
        ushort* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.StdCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static uint GetCurrentProcessId();

    /// <summary>
    /// DfbStringStrcat is overloaded by arity and parameter type: here an sbyte* plus a one-byte
    /// bool, then one overload with no extra argument and one that takes another DfbString*.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbString* DfbStringStrcat(
        DfbString* p0,
        sbyte* p1,
        [MarshalAs(UnmanagedType.U1)] bool p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DfbStringStartOver(
        DfbString* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbString* DfbStringStrcat(
        DfbString* p0);

    /// <summary>
    /// Takes the same ATL.x pointer type that the StringConstruct overloads return.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void StringDestroy(
        ATL.x* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbString* DfbStringStrcat(
        DfbString* p0,
        DfbString* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe sbyte* DfbStringGetUtf8Data(
        DfbString* p0);

    /// <summary>
    /// Cdecl factory that takes only an int; the StepEngine and DacDataSource factories above have
    /// the same shape.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CCBMain* createCCBMain(
        int p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CbelbeNiaApp* HelperAppCreate(
        CbelbeNiaApp* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void HelperAppDestroy(
        CbelbeNiaApp* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void delete(
        void* p0);

    /// <summary>
    /// CRT conversion of a 32-bit time value, passed by address in p1, into the tm structure at p0.
    /// It returns 0 on success and an errno value otherwise.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int _localtime32_s(
        tm* p0,
        int* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ConvertFileNameToObjectName_Customize(
        int p0,
        ATL.x* p1,
        ATL.x* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ConvertObjectNameToFileName_Customize(
        int p0,
        ATL.x* p1,
        ATL.x* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int np_uchar_chscan(
        int p0,
        sbyte* p1,
        int* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void np_fio_text_close(
        np_textfile* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int np_fio_text_getenc(
        np_textfile* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ReleaseMemory(
        void* p0);

    /// <summary>
    /// p4 is the address of the caller's np_textfile* slot. np_fio_text_getenc and
    /// np_fio_text_close take that pointer type.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int np_fio_text_open(
        sbyte* p0,
        int p1,
        int p2,
        int p3,
        np_textfile** p4);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void* AllocateMemory(
        uint p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void CFileDestroy(
        CFile* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CFile* CFileCreate(
        CFile* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void cd_free_res(
        cd_guess_result* p0);

    /// <summary>
    /// p5 is the address of a cd_guess_result* slot. cd_free_res takes a pointer of that type.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int cd_guess_fields(
        sbyte* p0,
        int p1,
        int p2,
        int p3,
        int p4,
        cd_guess_result** p5,
        int p6,
        int p7);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int np_uchar_toint(
        sbyte* p0,
        int* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void RemoveEncryptionExtension(
        ATL.x* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void AddEncryptionExtension(
        ATL.x* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static void ShowLibCheck();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void GetAboutText(
        ATL.x* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ATL.x* StringConstruct(
        ATL.x* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void DisplayNewHTMLHelp(
        HWND__* p0,
        ushort* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int IsFontInstalled(
        ATL.x* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ATL.x* GetDataFontName(
        ATL.x* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static void dfSetExecHomeEnvVar();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ushort* dfGetPatchLevel();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ushort* dfGetVersion();

    /// <summary>
    /// Win32 device-context pair: each DC obtained from GetDC for a window must be handed back
    /// through ReleaseDC with the same window. GetDeviceCaps queries the capability whose index is
    /// p1 on such a DC.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.StdCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int ReleaseDC(
        HWND__* p0,
        HDC__* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.StdCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int GetDeviceCaps(
        HDC__* p0,
        int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.StdCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe HDC__* GetDC(
        HWND__* p0);

    /// <summary>
    /// tagLOGFONTW is the Win32 wide-character font description, passed by address in p0.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void dfGetDataFont(
        tagLOGFONTW* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ushort* dfGetBaseRegistryPath();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ushort* dfGetExePathFilename(
        ushort* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ushort* dfGetExePath();

    /// <summary>
    /// All three arguments are 16-bit string pointers, as in the matching read entries below.
    /// dfReadIniFile and dfReadIniFileMachine take two of them and return another.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int dfWriteIniFileMachine(
        ushort* p0,
        ushort* p1,
        ushort* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int dfWriteIniFile(
        ushort* p0,
        ushort* p1,
        ushort* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ushort* dfReadIniFileMachine(
        ushort* p0,
        ushort* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ushort* dfReadIniFile(
        ushort* p0,
        ushort* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static int dfUserHasMachineAccess();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void CFileFindDestroy(
        CFileFind* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void CFileFindClose(
        CFileFind* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CFileFind* CFileFindCreate(
        CFileFind* p0);

    /// <summary>
    /// ThisCall on a CEncoding instance; the other Encoding entries below take the same instance
    /// pointer first.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ATL.x* EncodingGetBaseName(
        CEncoding* p0,
        ATL.x* p1,
        int p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int EncodingGetBytesPerChar(
        CEncoding* p0,
        int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int EncodingGetType(
        CEncoding* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CEncoding* EncodingGetBaseEncoding(
        CEncoding* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void delete(
        void* p0,
        uint p1);

    /// <summary>
    /// The @ prefix lets the C# keyword new serve as the method name. p0 is the requested size in
    /// bytes.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void* @new(
        uint p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int dflic5_checkin(
        sbyte* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe sbyte* dflic5_errmsg(
        int p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbString* DfbStringConcat(
        DfbString* p0,
        sbyte* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe sbyte* dflic5_last_module_errmsg();

    /// <summary>
    /// No DllImport here either, so it binds to native code in this image; the two sbyte* arguments
    /// and the int* travel as raw addresses.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int dflic_valid_checkout_shared_host(
        sbyte* p0,
        sbyte* p1,
        int* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static int dflic_dfapp_register();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void MaintainStateDestroy(
        AFX_MAINTAIN_STATE2* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MODULE_STATE* AfxGetStaticModuleState();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe AFX_MAINTAIN_STATE2* MaintainStateCreate(
        AFX_MAINTAIN_STATE2* p0,
        AFX_MODULE_STATE* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ReleaseMemory(
        void* p0,
        uint p1);

    /// <summary>
    /// ConfigFileIsActive returns a one-byte bool and takes the config file as its instance
    /// pointer.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal extern static unsafe bool ConfigFileIsActive(
        DfbConfigFile* p0,
        DfbString* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ConfigFileLoadParameters(
        DfbConfigFile* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbConfigFile* ConfigFileCreate(
        DfbConfigFile* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbConfigOptions* dfbGetConfigOptions(
        DfbString* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void GenExceptionDestroy(
        GenException* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal extern static unsafe bool DfbStringIsValid(
        DfbString* p0);

    /// <summary>
    /// The Viewer entries all take a PrViewer* as instance, and most return a ProfileCursor*.
    /// ProfileCursorDelete is the Cdecl entry that takes that cursor type.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ProfileCursor* ViewerTagPrevious(
        PrViewer* p0,
        int p1,
        DfbString* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int ViewerTagRgb(
        PrViewer* p0,
        int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ProfileCursor* ViewerTagAt(
        PrViewer* p0,
        int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe uint DfbStringGetHash(
        DfbString* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ProfileCursor* ViewerTagFirst(
        PrViewer* p0,
        int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ProfileCursor* ViewerTagLast(
        PrViewer* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal extern static unsafe bool ViewerPrintTag(
        PrViewer* p0,
        int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal extern static unsafe bool ViewerPrint(
        PrViewer* p0,
        DfbString* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ProfileCursor* ViewerTagNext(
        PrViewer* p0,
        int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ProfileCursorDelete(
        ProfileCursor* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ProfileCursor* ViewerTagCurrent(
        PrViewer* p0,
        int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal extern static unsafe bool ViewerTagExists(
        PrViewer* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbString* GenExceptionGetMessage(
        GenException* p0,
        DfbString* p1);

    /// <summary>
    /// The __Cxx entries take untyped void* arguments, so the runtime passes raw addresses with no
    /// conversion.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void __CxxUnregisterExceptionObject(
        void* p0,
        int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static int __CxxQueryExceptionSize();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int __CxxDetectRethrow(
        void* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int __CxxRegisterExceptionObject(
        void* p0,
        void* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int __CxxExceptionFilter(
        void* p0,
        void* p1,
        int p2,
        void* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbString* ViewerTagCurrentLinked(
        PrViewer* p0,
        DfbString* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal extern static unsafe bool ViewerPrintText(
        PrViewer* p0,
        DfbString* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void ViewerDestroy(
        PrViewer* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe PrViewer* ViewerCreate(
        PrViewer* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe sbyte* getRepositoryAdminError();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void* createRepositoryAdmin(
        int p0,
        sbyte* p1);

    /// <summary>
    /// The three AtlComModule entries take the same CAtlComModule* and carry no DllImport.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ATL.CAtlComModule* AtlComModuleCreate(
        ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void AtlComModuleDestroy(
        ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void AtlComModuleTerm(
        ATL.CAtlComModule* p0);

    /// <summary>
    /// CRT free, taking an untyped pointer.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void free(
        void* p0);

    /// <summary>
    /// The dfUD entries take plain uint values, so nothing is marshalled beyond 32-bit integers.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static int dfUDGetCharPosInBlock(
        uint p0,
        uint p1,
        uint p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static int dfUDNumCharsInBlock(
        uint p0,
        uint p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static int dfUDCharExists(
        uint p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static int dfUDIsCtrlChar(
        uint p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int dfUDGetUnicodeName(
        sbyte* p0,
        uint p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static void dfUDClose();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static int dfUDInitialize();

    /// <summary>
    /// Third StringConstruct overload. The three overloads take no extra argument, a 16-bit string
    /// or another ATL.x pointer, chosen by the argument passed.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe ATL.x* StringConstruct(
        ATL.x* p0,
        ATL.x* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.ThisCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe DfbAutoSingleton* AutoSingletonCreate(
        DfbAutoSingleton* p0);

    /// <summary>
    /// PostDllMainConstruct stores this result at offset 0 and uses it to decide whether
    /// InternalDllMain is called at all.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.StdCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static int AfxIsModuleDll();

    /// <summary>
    /// p1 carries a DllMain reason code. PostDllMainConstruct passes 1 (process attach) and
    /// PostDllMainDestruct passes 0 (process detach).
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int InternalDllMain(
        HINSTANCE__* p0,
        uint p1,
        void* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.StdCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe HINSTANCE__* AfxGetInstanceHandleHelper();

    /// <summary>
    /// Called with reason 1 on setup and 0 on exit by the PostRawDllMain helpers, always with a
    /// null instance handle.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int RawDllMain(
        HINSTANCE__* p0,
        uint p1,
        void* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void* _getFiberPtrId();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static void _cexit();

    /// <summary>
    /// Win32 Sleep; p0 is the delay in milliseconds.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.StdCall)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static void Sleep(uint p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static void abort();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static void __security_init_cookie();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static unsafe int __FrameUnwindFilter(
        _EXCEPTION_POINTERS* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity]
    internal extern static void terminate();

    /// <summary>
    /// The four _Init_thread entries carry no DllImport and bind to native code in this image.
    /// _Init_thread_wait takes a uint and returns a one-byte bool.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal extern static bool _Init_thread_wait(
        uint p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static void _Init_thread_notify();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static void _Init_thread_unlock();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static void _Init_thread_lock();

    // --- managed helpers --------------------------------------------------

    internal static void InitDll()
    {
    }

    /// <summary>
    /// Returns the constant 5000 and never reads s.
    /// </summary>
    internal static unsafe uint AppDefaultInterval(CWinApp* s)
    {
        return 5000;
    }

    /// <summary>
    /// Returns null and never reads s.
    /// </summary>
    internal static unsafe void* AppGetUserData(CWinApp* s)
    {
        return null;
    }

    /// <summary>
    /// Returns 0 and never reads s.
    /// </summary>
    internal static unsafe uint AppGetState(CWinApp* s)
    {
        return 0;
    }

    /// <summary>
    /// The six AppFlagBit helpers read the 32-bit int at byte offset 172 of the object and keep one
    /// bit. The result is the masked value, not 0 or 1. For example, with the field holding 44
    /// (binary 101100), bit 5 gives 32, bit 3 gives 8, bit 2 gives 4, and bits 4, 1 and 0 give 0.
    /// </summary>
    internal static unsafe int AppFlagBit5(CWinApp* s)
    {
        return *(int*)((nint)s + 172) & 32;
    }

    /// <summary>
    /// Mask 16 selects bit 4 of the field at offset 172.
    /// </summary>
    internal static unsafe int AppFlagBit4(CWinApp* s)
    {
        return *(int*)((nint)s + 172) & 16;
    }

    /// <summary>
    /// Mask 8 selects bit 3 of the field at offset 172.
    /// </summary>
    internal static unsafe int AppFlagBit3(CWinApp* s)
    {
        return *(int*)((nint)s + 172) & 8;
    }

    /// <summary>
    /// Mask 4 selects bit 2 of the field at offset 172.
    /// </summary>
    internal static unsafe int AppFlagBit2(CWinApp* s)
    {
        return *(int*)((nint)s + 172) & 4;
    }

    /// <summary>
    /// Mask 2 selects bit 1 of the field at offset 172.
    /// </summary>
    internal static unsafe int AppFlagBit1(CWinApp* s)
    {
        return *(int*)((nint)s + 172) & 2;
    }

    /// <summary>
    /// Mask 1 selects bit 0 of the field at offset 172, so the result is 0 or 1.
    /// </summary>
    internal static unsafe int AppFlagBit0(CWinApp* s)
    {
        return *(int*)((nint)s + 172) & 1;
    }

    /// <summary>
    /// Empty body: calling it has no effect on s or dc.
    /// </summary>
    internal static unsafe void ObjectDump(CObject* s, CDumpContext* dc)
    {
    }

    /// <summary>
    /// Empty body: calling it has no effect on s.
    /// </summary>
    internal static unsafe void ObjectAssertValid(CObject* s)
    {
    }

    /// <summary>
    /// Empty body: calling it has no effect on s or ar.
    /// </summary>
    internal static unsafe void ObjectSerialize(CObject* s, CArchive* ar)
    {
    }

    /// <summary>
    /// Returns 0 without any other work.
    /// </summary>
    internal static int _AfxInitManaged()
    {
        return 0;
    }

    /// <summary>
    /// Passes the address of nc to _atexit_m.
    /// </summary>
    internal static unsafe void RegisterAtExitCleanup()
    {
        _atexit_m(&nc);
    }

    // Allocates a dialog adapter; the memory is released if construction fails.
    internal static unsafe void* CreateDialogAdapter(CUnityVaultDialogSingleton* s)
    {
        // Asks for 44 bytes. The same 44 must go to delete in the finally block, so both numbers
        // have to change together if the adapter's size changes.
        CUnityVaultDialogAdapter* mem = (CUnityVaultDialogAdapter*)@new(44);
        // Set only after nk returns normally. If nk throws, the finally block still sees false and
        // frees mem, and the exception keeps propagating.
        bool success = false;
        CUnityVaultDialogAdapter* result;
        try
        {
            // A null allocation yields a null result with nothing to build. success still becomes
            // true, so the finally block does not free anything.
            if ( mem != null )
            {
                // result is whatever nk returns for the fresh memory.
                result = nk(mem);
            }
            else
            {
                result = null;
            }
            success = true;
        }
        finally
        {
            if ( !success )
            {
                // Runs only when an exception left the try block, which releases the 44 bytes
                // before the exception continues upward.
                delete(mem, 44);
            }
        }
        // Hands back the adapter pointer untyped, or null when @new returned null; s is never
        // read.
        return (void*)result;
    }

    /// <summary>
    /// Reads the pointer stored at byte offset 8 of the singleton, without checking s or the stored
    /// pointer for null.
    /// </summary>
    internal static unsafe CUnityVaultDialogAdapter* GetDialogAdapter(CUnityVaultDialogSingleton* s)
    {
        return *(CUnityVaultDialogAdapter**)((nint)s + 8);
    }

    /// <summary>
    /// The seven adapter setters each assign a 16-bit string into an ATL.x slot inside the adapter.
    /// The slots lie 4 bytes apart, from offset 4 (path URL) to offset 28 (display name), all
    /// within the 44 bytes CreateDialogAdapter allocates.
    /// </summary>
    internal static unsafe void AdapterSetPathURL(CUnityVaultDialogAdapter* s, ushort* sPathURL)
    {
        StringAssign((ATL.x*)((nint)s + 4), sPathURL);
    }

    /// <summary>
    /// Slot at offset 8, next to the path URL at 4.
    /// </summary>
    internal static unsafe void AdapterSetTargetPathURL(CUnityVaultDialogAdapter* s, ushort* sPathURL)
    {
        StringAssign((ATL.x*)((nint)s + 8), sPathURL);
    }

    /// <summary>
    /// Slot at offset 12.
    /// </summary>
    internal static unsafe void AdapterSetName(CUnityVaultDialogAdapter* s, ushort* sName)
    {
        StringAssign((ATL.x*)((nint)s + 12), sName);
    }

    /// <summary>
    /// Slot at offset 16.
    /// </summary>
    internal static unsafe void AdapterSetPath(CUnityVaultDialogAdapter* s, ushort* sPath)
    {
        StringAssign((ATL.x*)((nint)s + 16), sPath);
    }

    /// <summary>
    /// Slot at offset 20.
    /// </summary>
    internal static unsafe void AdapterSetFileName(CUnityVaultDialogAdapter* s, ushort* sName)
    {
        StringAssign((ATL.x*)((nint)s + 20), sName);
    }

    /// <summary>
    /// Slot at offset 24.
    /// </summary>
    internal static unsafe void AdapterSetType(CUnityVaultDialogAdapter* s, ushort* sType)
    {
        StringAssign((ATL.x*)((nint)s + 24), sType);
    }

    /// <summary>
    /// Slot at offset 28, the last of the seven setters.
    /// </summary>
    internal static unsafe void AdapterSetDisplayName(CUnityVaultDialogAdapter* s, ushort* sName)
    {
        StringAssign((ATL.x*)((nint)s + 28), sName);
    }

    /// <summary>
    /// Layout is an int flag at offset 0 and an instance handle at offset 4. The flag is first
    /// zeroed, then overwritten with AfxIsModuleDll's result.
    /// </summary>
    internal static unsafe PostDllMain* PostDllMainConstruct(PostDllMain* s)
    {
        *(int*)s = 0;
        *(int*)s = AfxIsModuleDll();
        // The handle is stored whether or not the flag is set, so the destructor can read it at
        // offset 4 later.
        HINSTANCE__* interopLocal = AfxGetInstanceHandleHelper();
        *(HINSTANCE__**)((nint)s + 4) = interopLocal;
        // InternalDllMain runs only for a nonzero flag, with reason 1 (process attach).
        // PostDllMainDestruct checks the same flag, so the attach and detach calls always pair.
        if ( *(int*)s != 0 )
        {
            InternalDllMain(interopLocal, 1, null);
        }
        return s;
    }

    /// <summary>
    /// Mirrors the constructor: when the flag at offset 0 is set, it sends reason 0 (process
    /// detach) with the handle saved at offset 4.
    /// </summary>
    internal static unsafe void PostDllMainDestruct(PostDllMain* s)
    {
        if ( *(int*)s != 0 )
        {
            InternalDllMain(*(HINSTANCE__**)((nint)s + 4), 0, null);
        }
    }

    /// <summary>
    /// Sends reason 1 with a null handle and returns s without writing anything into it.
    /// </summary>
    internal static unsafe PostRawDllMain* PostRawDllMainConstruct(PostRawDllMain* s)
    {
        RawDllMain(null, 1, null);
        return s;
    }

    /// <summary>
    /// Sends reason 1 now and registers ExitPostRawDllMain through _atexit_m, so that reason 0
    /// follows at exit.
    /// </summary>
    internal static unsafe void InitPostRawDllMain()
    {
        RawDllMain(null, 1, null);
        _atexit_m(&ExitPostRawDllMain);
    }

    /// <summary>
    /// Reason 0 with a null handle, the counterpart of the reason 1 call in InitPostRawDllMain.
    /// </summary>
    internal static unsafe void ExitPostRawDllMain()
    {
        RawDllMain(null, 0, null);
    }

    /// <summary>
    /// Never returns. The exception carries both the original failure and the one that occurred
    /// while cleaning up; Cleanup calls this from its catch blocks.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Never returns; throws ModuleLoadException with only a message.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    /// <summary>
    /// Never returns. Initialize uses this overload with the stored stage message and the caught
    /// exception, which may be null.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Forwards the handler to ModuleUninitializer._ModuleUninitializer.AddHandler;
    /// RegisterUnloadEvents uses it to hook DomainUnload.
    /// </summary>
    internal static void AddUninitializer(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Copies a native 16-byte GUID into System.Guid: a uint at bytes 0 to 3, ushorts at 4 and 6,
    /// then bytes 8 to 15 one by one. The first three fields are read in machine byte order,
    /// matching the in-memory GUID layout.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Guid ToGuid(_GUID* guid)
    {
        byte* bytes = (byte*)guid;
        Guid toReturn = new Guid(*(uint*)bytes, *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]);
        return toReturn;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        // Numeric test only: values 0 and 1 give false, and 2 or more give true.
        return __scrt_native_dllmain_reason > 1 ? true : false;
    }

    [SecuritySafeCritical]
    internal static unsafe int UnloadCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        // Returns 0 whatever cookie holds.
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsUnloading()
    {
        // && binds tighter than ||, so this reads (ou() && !jm) || (ov() && !jt && state ==
        // uninitialized). DefaultDomainUnloadCallback clears jm and jt and can set the state to
        // uninitialized, which can make this true afterwards.
        return ou() && !jm || ov() && !jt && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsExiting()
    {
        // Returns jk as it stands.
        return jk;
    }

    internal static void ResetInitialized()
    {
        initialized = 0;
    }

    internal static void ResetUninitialized()
    {
        uninitialized = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        isDefaultDomain = false;
    }

    /// <summary>
    /// default(Progress) is the zero value; the other Reset methods restore their fields to zero or
    /// false in the same way.
    /// </summary>
    internal static void ResetInitializedPerAppDomain()
    {
        initializedPerAppDomain = default(Progress);
    }

    internal static void ResetInitializedPerProcess()
    {
        initializedPerProcess = default(Progress);
    }

    internal static void ResetInitializedVtables()
    {
        initializedVtables = default(Progress);
    }

    internal static void ResetInitializedNative()
    {
        initializedNative = default(Progress);
    }

    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* s)
    {
        // Stores the stage message in the handle before oy runs. If a failure then surfaces in
        // Initialize's catch, GetHandleTarget reports this stage instead of the generic one.
        SetHandleTarget((ci*)s, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        oy();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void RegisterUnloadEvents(LanguageSupport* s)
    {
        // Same pattern as above: the stage message is set first, then DomainUnload is added as an
        // uninitializer handler.
        SetHandleTarget((ci*)s, "The C++ module failed to load during registration for the unload events.\n");
        AddUninitializer(new EventHandler(DomainUnload));
    }

    [SecurityCritical]
    internal static void InvokeAppExitCallbacks()
    {
        // Single call to _app_exit_callback; DomainUnload and Cleanup both reach it through here.
        _app_exit_callback();
    }

    [SecurityCritical]
    internal static unsafe int DefaultDomainUnloadCallback(void* cookie)
    {
        // Runs _exit_callback and then clears jm, even when jq is false.
        _exit_callback();
        jm = false;
        // _cexit runs only while jq is set, and jq is cleared right after. A second invocation of
        // this callback therefore does not call _cexit again unless jq is set once more.
        if ( jq )
        {
            _cexit();
            // Setting the state to uninitialized is one of the conditions IsUnloading checks on
            // its ov() branch.
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            jq = false;
        }
        jt = false;
        // jt is cleared on every path, and the callback always returns 0.
        return 0;
    }

    [SecurityCritical]
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object A_0, EventArgs A_1)
    {
        // The first condition requires a nonzero initialized. Interlocked.Exchange returns the
        // previous value, so only the first caller that finds uninitialized at 0 gets through;
        // later calls do nothing.
        if ( initialized != 0 && System.Threading.Interlocked.Exchange(ref uninitialized, 1) == 0 )
        {
            // Interlocked.Decrement returns the new count. Starting from 1 it returns 0 and
            // wasEnded is true; starting from 2 it returns 1 and wasEnded is false.
            bool wasEnded = System.Threading.Interlocked.Decrement(ref jn) == 0;
            // The app-exit callbacks run on every pass through here, whether or not this was the
            // last count.
            InvokeAppExitCallbacks();
            if ( wasEnded )
            {
                // pp runs only when this decrement took jn to zero.
                pp();
            }
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void Cleanup(LanguageSupport* s, Exception innerException)
    {
        // Repeats DomainUnload's decrement, callbacks and conditional pp without the initialized
        // or uninitialized checks. It is used only when Initialize has already incremented jn.
        try
        {
            bool wasEnded = System.Threading.Interlocked.Decrement(ref jn) == 0;
            InvokeAppExitCallbacks();
            if ( wasEnded )
            {
                pp();
            }
        }
        catch (Exception nestedException)
        {
            // Any exception thrown during cleanup is wrapped together with the load failure that
            // triggered it, so neither one is lost.
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            // This catch takes thrown objects that are not System.Exception, such as native
            // exceptions, and passes null as the nested exception.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [SecurityCritical]
    internal static unsafe LanguageSupport* LanguageSupportConstruct(LanguageSupport* s)
    {
        // Allocates the GCHandle at offset 0 of s that SetHandleTarget and GetHandleTarget rely
        // on; it must run before Initialize.
        AllocHandle((ci*)s);
        return s;
    }

    [SecurityCritical]
    internal static unsafe void LanguageSupportDestruct(LanguageSupport* s)
    {
        // Frees the handle and zeroes the slot; after this the Get and Set methods must not be
        // called on s.
        FreeHandle((ci*)s);
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void Initialize(LanguageSupport* s)
    {
        // Records whether jn was incremented, so Cleanup decrements it only when a matching
        // increment actually happened.
        bool restoreInitBegins = false;
        // Marks the following try as a constrained execution region, so its catch and finally code
        // is prepared before the try begins.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleTarget((ci*)s, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // An empty try with a finally: code in the finally cannot be interrupted by a thread
            // abort, so the increment of jn and the flag change always happen together.
            try { }
            finally
            {
                System.Threading.Interlocked.Increment(ref jn);
                restoreInitBegins = true;
            }
            // pm performs the actual load; any exception from it reaches the catch blocks below.
            pm(s);
        }
        catch (Exception innerException)
        {
            if ( restoreInitBegins )
            {
                Cleanup(s, innerException);
            }
            // Cleanup may itself throw the nested exception. Otherwise this throws with the
            // message last stored in the handle, "The C++ module failed to load.\n" unless a later
            // stage replaced it.
            ThrowModuleLoadException(GetHandleTarget((ci*)s), innerException);
        }
        catch
        {
            if ( restoreInitBegins )
            {
                Cleanup(s, null);
            }
            ThrowModuleLoadException(GetHandleTarget((ci*)s), null);
        }
    }

    [SecuritySafeCritical]
    internal static unsafe string GetHandleTarget(ci* s)
    {
        // Rebuilds the handle from the 32-bit value at offset 0 of s, the slot AllocHandle writes.
        IntPtr target = new IntPtr(*(int*)s);
        GCHandle handle = (GCHandle)target;
        // The cast returns null for a null target and throws InvalidCastException if the target is
        // not a string.
        return (string)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ci* SetHandleTarget(ci* s, string value)
    {
        IntPtr target = new IntPtr(*(int*)s);
        GCHandle handle = (GCHandle)target;
        // Replaces the handle's target; the previous string becomes eligible for collection.
        handle.Target = value;
        return s;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(ci* s)
    {
        IntPtr target = new IntPtr(*(int*)s);
        GCHandle handle = (GCHandle)target;
        // Free releases the handle, and the slot is zeroed afterwards. Converting IntPtr.Zero back
        // to a GCHandle throws InvalidOperationException, so a second FreeHandle on the same s
        // fails.
        handle.Free();
        *(int*)s = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe ci* AllocHandle(ci* s)
    {
        // The handle starts with a null target; SetHandleTarget fills in the message later.
        IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
        *(void**)s = pointer.ToPointer();
        return s;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ValueType GetLockObjectHandle()
    {
        // A null field means no handle, and the method returns null. Otherwise the handle is
        // rebuilt from the raw pointer and returned boxed.
        if ( lockObjectHandle != null )
        {
            IntPtr pointer = new IntPtr(lockObjectHandle);
            return (ValueType)GCHandle.FromIntPtr(pointer);
        }
        return null;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetLockObject(object value)
    {
        // The raw handle field is cleared before the new object is handed to qb.
        lockObjectHandle = null;
        qb(value);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLockObject()
    {
        // The lock object counts as present whenever qc returns a non-null value.
        return qc() != null ? true : false;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AddLockReference()
    {
        // On the first reference a fresh object becomes the lock and the count restarts at 0, then
        // the increment makes it 1. A second call finds the object and raises the count to 2.
        if ( !HasLockObject() )
        {
            SetLockObject(new object());
            lockCount = 0;
        }
        lockCount++;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void RemoveLockReference()
    {
        // The decrement is not atomic. When it reaches 0, qd is called.
        lockCount--;
        if ( lockCount == 0 )
        {
            qd();
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLock()
    {
        // Monitor.Enter throws ArgumentNullException when qc returns null; TryEnterLock checks
        // HasLockObject first to avoid that.
        System.Threading.Monitor.Enter(qc());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        // Monitor.Exit throws SynchronizationLockException if the current thread does not hold the
        // lock on qc's object.
        System.Threading.Monitor.Exit(qc());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        // Returns true only when a lock object existed and the lock was taken. The caller must
        // pair a true result with TryExitLock.
        bool toReturn = false;
        if ( HasLockObject() )
        {
            EnterLock();
            toReturn = true;
        }
        return toReturn;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        // Releases the lock only when a lock object still exists, and reports whether it did so.
        bool toReturn = false;
        if ( HasLockObject() )
        {
            ExitLock();
            toReturn = true;
        }
        return toReturn;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AcquireLockReference()
    {
        // Adds a reference, creating the lock object if needed, and then reports whether a lock
        // object exists.
        AddLockReference();
        return HasLockObject();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseLockReference()
    {
        // Drops one reference through RemoveLockReference.
        RemoveLockReference();
    }

    // Appends func to an encoded exit table, growing the table when it is full.
    [SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        // Stays null unless func is actually stored, so the final return distinguishes success (0)
        // from every failure path (-1).
        delegate*<void> registered = null;
        if ( func == null )
        {
            // A null function is rejected with -1 before the lock or the table is touched.
            return -1;
        }
        // Without a lock object nothing is appended, and the method returns -1.
        if ( TryEnterLock() )
        {
            try
            {
                try
                {
                    // Both pointers are decoded before use, since only the decoded values are real
                    // addresses.
                    delegate*<void>* tableBegin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    delegate*<void>* tableEnd = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    // Used length in bytes; each entry is 4 bytes, so the shift by 2 below turns
                    // it into an entry count.
                    int tableLength = (int)((nint)tableEnd - (nint)tableBegin);
                    // The table is full when capacity minus 1 is less than the entries used. With
                    // capacity 32: at 32 entries, 31 < 32 and the table grows; at 31 entries, 31 <
                    // 31 is false and func is appended directly.
                    if ( *__pexit_list_size - 1 < (uint)tableLength >> 2 )
                    {
                        try
                        {
                            // Current capacity in bytes, at 4 bytes per entry.
                            uint currentBytes = *__pexit_list_size * 4;
                            // Growth is the current size capped at 2048 bytes. For example, 32
                            // entries (128 bytes) grow to 256 bytes, while 1024 entries (4096
                            // bytes) grow by 2048 to 6144 bytes.
                            uint increaseBytes = currentBytes < 2048 ? currentBytes : 2048;
                            // ReAllocHGlobal may move the block, so the end pointer is rebuilt
                            // from the new base plus the saved byte length rather than reused.
                            IntPtr newTable = Marshal.ReAllocHGlobal(new IntPtr(tableBegin), new IntPtr((int)(currentBytes + increaseBytes)));
                            tableEnd = (delegate*<void>*)((nint)newTable.ToPointer() + tableLength);
                            tableBegin = (delegate*<void>*)newTable.ToPointer();
                            // Capacity grows by the smaller of its current value and 512 entries,
                            // matching the byte growth above (512 entries are 2048 bytes). For
                            // example, 32 becomes 64.
                            uint listSize = *__pexit_list_size;
                            *__pexit_list_size = listSize + (512 < listSize ? 512 : listSize);
                        }
                        catch (OutOfMemoryException)
                        {
                            // Fallback after an out-of-memory failure: grow by only 16 bytes,
                            // which is 4 entries.
                            IntPtr newTable = Marshal.ReAllocHGlobal(new IntPtr(tableBegin), new IntPtr((int)(*__pexit_list_size * 4 + 16)));
                            // Shifts the end pointer by the same distance the base moved, keeping
                            // the used length unchanged.
                            tableEnd = (delegate*<void>*)((nint)newTable.ToPointer() - (nint)tableBegin + (nint)tableEnd);
                            tableBegin = (delegate*<void>*)newTable.ToPointer();
                            *__pexit_list_size += 4;
                        }
                    }
                    *tableEnd = func;
                    // Moves the end pointer one 4-byte entry past the newly stored function.
                    tableEnd++;
                    // Marks success. The next two lines store both pointers back in encoded form,
                    // so later readers can decode them.
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer(tableBegin);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer(tableEnd);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                // Runs even when an exception leaves the try, so the lock taken by TryEnterLock is
                // always released.
                TryExitLock();
            }
        }
        // If even the 16-byte fallback runs out of memory, the outer catch swallows the exception
        // and leaves the stored pointers untouched. registered then stays null, and the method
        // returns -1.
        return registered != null ? 0 : -1;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        // Stays 0 unless a lock reference is obtained. In that case nothing is allocated or
        // stored.
        int toReturn = 0;
        if ( AcquireLockReference() )
        {
            // 128 bytes hold 32 four-byte entries, which is the 32 stored in ke.
            IntPtr pointer = Marshal.AllocHGlobal(128);
            kd = (delegate*<void>*)EncodePointer(pointer.ToPointer());
            // kh receives the same encoded value as kd.
            kh = kd;
            ke = 32;
            toReturn = 1;
        }
        return toReturn;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        // Unlike _initatexit_m, this returns 1 even when no lock reference was obtained, in which
        // case the table fields are left as they were.
        if ( AcquireLockReference() )
        {
            IntPtr handle = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(handle.ToPointer());
            // Begin and end share the same encoded value, so the new table holds no entries.
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetModuleHandle()
    {
        // The handle of the module that contains ThisModule; ResolveMethodPointer resolves
        // metadata tokens against it.
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        IntPtr funcPtr;
        RuntimeMethodHandle methodHandle;
        ModuleHandle module = GetModuleHandle();
        // The pointer's value is reinterpreted as a 32-bit metadata token. ResolveMethodHandle
        // throws if it is not a valid method token in this module.
        methodHandle = module.ResolveMethodHandle((int)methodToken);
        // GetFunctionPointer yields the native entry address of the resolved method, which is
        // returned as an unmanaged function pointer.
        funcPtr = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)funcPtr.ToPointer();
    }
}
