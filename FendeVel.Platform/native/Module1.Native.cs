// The rest of Module1: the native library its imports name (the decompiled imports lost it), and the module
// start-up state and helpers that the decompiled half refers to and that lived in the mixed module's start-up
// code. Native entry points are declared the way Module1.cs declares its own: they compile and can't run here.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>The native half of the platform layer, which the imports bind to.</summary>
    internal const string NativeLibrary = "belbeNia.dll";

    // Module start-up state.
    [FixedAddressValueType] internal static int jn;
    [FixedAddressValueType] internal static bool jm;
    [FixedAddressValueType] internal static bool jt;
    [FixedAddressValueType] internal static bool jq;
    [FixedAddressValueType] internal static bool jk;
    [FixedAddressValueType] internal static uint __scrt_native_dllmain_reason;
    [FixedAddressValueType] internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    // The process-wide exit table: begin, end (both stored encoded) and capacity.
    [FixedAddressValueType] internal static unsafe delegate*<void>* kd;
    [FixedAddressValueType] internal static unsafe delegate*<void>* kh;
    [FixedAddressValueType] internal static uint ke;

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe void pm(LanguageSupport* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static void pp();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static void oy();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static void nc();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal extern static unsafe CUnityVaultDialogAdapter* nk(CUnityVaultDialogAdapter* p0);

    /// <summary>The app domain is being finalised for unload.</summary>
    internal static bool ou()
    {
        return AppDomain.CurrentDomain.IsFinalizingForUnload();
    }

    /// <summary>The process is shutting down.</summary>
    internal static bool ov()
    {
        return Environment.HasShutdownStarted;
    }

    /// <summary>Keeps value as the lock object, through a GCHandle stored in lockObjectHandle.</summary>
    internal static unsafe void qb(object value)
    {
        lockObjectHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    /// <summary>The lock object, or null when none is kept.</summary>
    internal static object qc()
    {
        ValueType handle = GetLockObjectHandle();
        return handle != null ? ((GCHandle)handle).Target : null;
    }

    /// <summary>Frees the lock object's handle.</summary>
    internal static unsafe void qd()
    {
        ValueType handle = GetLockObjectHandle();
        if ( handle != null )
        {
            ((GCHandle)handle).Free();
            lockObjectHandle = null;
        }
    }

    /// <summary>Registers func in the process-wide exit table.</summary>
    internal static unsafe int _atexit_m(delegate*<void> func)
    {
        fixed (uint* size = &ke)
        fixed (delegate*<void>** end = &kh)
        fixed (delegate*<void>** begin = &kd)
        {
            return _atexit_helper(func, size, end, begin) == -1 ? -1 : 0;
        }
    }

    /// <summary>Runs the process-wide exit table, last registered first, and frees it.</summary>
    internal static unsafe void _exit_callback()
    {
        RunExitTable(ref kd, ref kh);
    }

    /// <summary>Runs the app domain's exit table, last registered first, and frees it.</summary>
    internal static unsafe void _app_exit_callback()
    {
        RunExitTable(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
    }

    private static unsafe void RunExitTable(ref delegate*<void>* encodedBegin, ref delegate*<void>* encodedEnd)
    {
        if ( encodedBegin == null )
        {
            return;
        }
        delegate*<void>* begin = (delegate*<void>*)DecodePointer(encodedBegin);
        delegate*<void>* end = (delegate*<void>*)DecodePointer(encodedEnd);
        while ( --end >= begin )
        {
            if ( *end != null )
            {
                (*end)();
            }
        }
        Marshal.FreeHGlobal(new IntPtr(begin));
        encodedBegin = null;
        encodedEnd = null;
        ReleaseLockReference();
    }
}

/// <summary>Stage of a module initialisation step (vtables, native, per process, per app domain).</summary>
internal enum Progress
{
    NotStarted = 0,
    Started = 1,
    Finished = 2
}

/// <summary>Where the native start-up of the module stands.</summary>
internal enum __scrt_native_startup_state
{
    uninitialized = 0,
    initializing = 1,
    initialized = 2
}

/// <summary>Marks this module, so that method tokens resolve against it.</summary>
internal class ThisModule
{
}

/// <summary>The module failed to load.</summary>
internal class ModuleLoadException : Exception
{
    public ModuleLoadException(string message) : base(message)
    {
    }

    public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

/// <summary>The module failed to load, and undoing the load failed again.</summary>
internal class ModuleLoadExceptionHandlerException : ModuleLoadException
{
    public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
        : base(message, innerException)
    {
        NestedException = nestedException;
    }

    public Exception NestedException { get; }
}

/// <summary>Runs the module's unload handlers once, when the app domain unloads or the process exits.</summary>
internal class ModuleUninitializer
{
    internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

    private readonly List<EventHandler> handlers = new List<EventHandler>();

    private ModuleUninitializer()
    {
        AppDomain.CurrentDomain.DomainUnload += OnUnload;
        AppDomain.CurrentDomain.ProcessExit += OnUnload;
    }

    internal void AddHandler(EventHandler handler)
    {
        lock (handlers)
        {
            handlers.Add(handler);
        }
    }

    private void OnUnload(object sender, EventArgs e)
    {
        EventHandler[] toRun;
        lock (handlers)
        {
            toRun = handlers.ToArray();
            handlers.Clear();
        }
        for ( int i = toRun.Length - 1; i >= 0; i-- )
        {
            toRun[i](sender, e);
        }
    }
}
