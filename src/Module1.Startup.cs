using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using CrtImplementationDetails;

internal partial class Module1
{
	/// <summary>
	/// The native stand-in library, which serves the natives that the module calls.
	/// </summary>
	internal const string NativeLibrary = "TFlexMacroEditorNative";

	internal static std.piecewise_construct_t PiecewiseConstructCopy;

	/// <summary>
	/// This is the tag that InitializeStaticCopy and InitializeStaticCopyAlt copy into
	/// PiecewiseConstructCopy and PiecewiseConstructCopyAlt in each app domain.
	/// </summary>
	internal static std.piecewise_construct_t PiecewiseConstruct;

	internal static std.piecewise_construct_t PiecewiseConstructCopyAlt;

	/// <summary>
	/// The name of the program's own window message, a static wide string. RegisteredMessageId holds
	/// the id that InitializeRegisteredMessage gets for it.
	/// </summary>
	internal static unsafe char* RegisteredMessageName = (char*)Marshal.StringToHGlobalUni("TFlexMacroEditor.Message");

	internal static uint RegisteredMessageId;

	/// <summary>
	/// Set once the per-process initializers have run.
	/// </summary>
	internal static bool PerProcessInitialized;

	/// <summary>
	/// Set once this module has done the native start-up.
	/// </summary>
	internal static bool NativeInitialized;

	/// <summary>
	/// Set while the native start-up needs _cexit at shut-down.
	/// </summary>
	internal static bool CExitPending;

	/// <summary>
	/// Set while the runtime is initialized.
	/// </summary>
	internal static bool RuntimeInitialized;

	/// <summary>
	/// The number of app domains that have loaded the module, kept through Interlocked.
	/// </summary>
	internal static int AppDomainCount;

	/// <summary>
	/// The process exit list: its start and end, both stored encoded, and its number of slots.
	/// </summary>
	internal static unsafe delegate*<void>* __onexitbegin_m;

	internal static unsafe delegate*<void>* __onexitend_m;

	internal static ulong __exit_list_size_m;

	/// <summary>
	/// The reason of the DllMain call under way, or uint.MaxValue while there is none.
	/// </summary>
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	/// <summary>
	/// The initializers that the load runs, as metadata tokens of Module1's methods. The first of
	/// each list makes that list's exit list.
	/// </summary>
	internal static int[] ProcessInitializers = Tokens(nameof(_initatexit_m), nameof(ResetExitHandlerCount), nameof(ResetShutdownStarted), nameof(ResetExitPending), nameof(ResetAppDomainProgress), nameof(ResetInitProgress), nameof(ResetAppDomainUnloadProgress), nameof(ResetUnloadProgress));

	internal static int[] AppDomainInitializers = Tokens(nameof(_initatexit_app_domain), nameof(InitializeStaticCopy), nameof(InitializeStaticCopyAlt), nameof(InitializeRegisteredMessage));

	/// <summary>
	/// The module's initializer: it loads the module before any of the module's code runs.
	/// </summary>
	static Module1()
	{
		LoadModule();
	}

	/// <summary>
	/// The module's load. The LanguageSupport holds the current step's error message while
	/// InitializeNativeModule runs the steps.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void LoadModule()
	{
		LanguageSupport support;
		AllocLoadHandle(&support);
		try
		{
			InitializeNativeModule(&support);
		}
		finally
		{
			FreeLoadHandle(&support);
		}
	}

	/// <summary>
	/// The program's start: the editor, one designer for a new form in the host window, and the
	/// editor's end when the window closes.
	/// </summary>
	[STAThread]
	internal static void Main()
	{
		OnInitTFlexMacroEditor();
		TFlexFormDesigner.FormDesigner designer = new TFlexFormDesigner.FormDesigner(TFlexMacroEditor.Instance.FormDesignerManager);
		System.Windows.Forms.Application.Run(new HostWindow(designer.Id));
		OnExitTFlexMacroEditor();
	}

	/// <summary>
	/// The metadata tokens of Module1's methods of these names.
	/// </summary>
	internal static int[] Tokens(params string[] names)
	{
		return Array.ConvertAll(names, name => typeof(Module1).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).MetadataToken);
	}

	/// <summary>
	/// Runs a list of initializers. The first makes the list's exit list and answers 0 when it
	/// can't, which stops the load; the others answer nothing.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void RunInitializers(int[] initializers)
	{
		if (((delegate*<int>)ResolveMethodPointer((delegate*<void*>)initializers[0]))() == 0)
		{
			throw new InvalidOperationException("The exit list could not be made.");
		}
		for (int i = 1; i < initializers.Length; i++)
		{
			((delegate*<void>)ResolveMethodPointer((delegate*<void*>)initializers[i]))();
		}
	}

	[SecurityCritical]
	internal static unsafe void RunLoadSteps(LanguageSupport* support)
	{
		// Each step stores its own message before it runs, so a failure reports the step it failed
		// in.
		InitializeDefaultDomain(support);
		SetLoadErrorMessage((gcroot*)support, "The C++ module failed to load during appdomain initialization.\n");
		RunInitializers(AppDomainInitializers);
		// From here on OnProcessUnload runs the exit lists.
		ExitHandlerCount = 1;
		RegisterUnloadEvents(support);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasPerProcessInitializers()
	{
		return ProcessInitializers.Length != 0;
	}

	/// <summary>
	/// The native half is linked in (the stand-in library), so there is always a native start-up to
	/// record, and a _cexit for it at shut-down.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasNativeInitializers()
	{
		return true;
	}

	[SecuritySafeCritical]
	internal static void InitializePerProcess()
	{
		// The per-process start-up runs once: afterwards ShouldInitializeRuntime answers false.
		if (ShouldInitializeRuntime())
		{
			RunInitializers(ProcessInitializers);
			PerProcessInitialized = true;
			if (HasNativeInitializers() && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
			{
				__scrt_current_native_startup_state = __scrt_native_startup_state.initialized;
				NativeInitialized = true;
				CExitPending = true;
			}
			InitProgress = Progress.Completed;
			RuntimeInitialized = true;
		}
	}

	/// <summary>
	/// The reverse of InitializePerProcess, which the last app domain to unload runs.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void UninitializePerProcess()
	{
		if (IsInitialized())
		{
			UninitializeNativeStartup(null);
			RuntimeInitialized = false;
		}
	}

	[SecurityCritical]
	internal static unsafe void _exit_callback()
	{
		RunExitList(ref __onexitbegin_m, ref __onexitend_m);
	}

	[SecurityCritical]
	internal static unsafe void _app_exit_callback()
	{
		RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
	}

	/// <summary>
	/// Calls an exit list's handlers under the lock, newest first, then frees the list and releases
	/// the lock depth that _initatexit_* took for it. A list that is not there is left alone, so
	/// each handler runs once.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void RunExitList(ref delegate*<void>* begin, ref delegate*<void>* end)
	{
		if (begin == null)
		{
			return;
		}
		bool locked = TryEnterLock();
		try
		{
			delegate*<void>* first = (delegate*<void>*)DecodePointer(begin);
			for (delegate*<void>* last = (delegate*<void>*)DecodePointer(end); last > first; )
			{
				last--;
				((delegate*<void>)DecodePointer(*last))();
			}
		}
		finally
		{
			if (locked)
			{
				TryExitLock();
			}
			Marshal.FreeHGlobal((IntPtr)DecodePointer(begin));
			begin = null;
			end = null;
			ReleaseLockDepth();
		}
	}

	/// <summary>
	/// Keeps the lock object: a GCHandle of it goes into ManagedHandleCookie.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void AllocCookieHandle(object value)
	{
		ManagedHandleCookie = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	/// <summary>
	/// The lock object, or null when there is none.
	/// </summary>
	[SecurityCritical]
	internal static object GetLockObject()
	{
		ValueType cookie = GetCookieValue();
		return cookie == null ? null : ((GCHandle)cookie).Target;
	}

	/// <summary>
	/// Frees the lock object's handle and clears the cookie.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void FreeCookieHandle()
	{
		ValueType cookie = GetCookieValue();
		if (cookie != null)
		{
			((GCHandle)cookie).Free();
			ManagedHandleCookie = null;
		}
	}

	/// <summary>
	/// CProjectPropsDlg's message map.
	/// </summary>
	[DllImport(NativeLibrary)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MSGMAP* GetProjectPropsDlgMessageMap();

	internal static unsafe void TFLog_ForceWrite(TFLogSeverity severity, string text)
	{
		fixed (char* chars = text)
		{
			TFLog_ForceWriteW(severity, chars, (ulong)text.Length);
		}
	}
}
