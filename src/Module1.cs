/*
 * Declares the native functions an editor host calls into, hosts the managed callbacks that native
 * code uses to reach the form-designer manager, and keeps the load and unload bookkeeping for a
 * mixed managed and native module. Designer callbacks look up a designer by integer id and do
 * nothing when it is missing. Loading stores an error message in a GCHandle-backed block, counts
 * the appdomain in AppDomainCount, and turns any failure into a ModuleLoadException after undoing
 * the count. A reference-counted lock object and encoded exit-callback lists are set up on demand.
 * Many small pointer helpers return their argument, swap slots or compare values.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using CrtImplementationDetails;
using Layouts;

internal partial class Module1
{
	/// <summary>
	/// Works as a once-only flag: OnProcessUnload swaps in 1 with Interlocked.Exchange and proceeds
	/// only when the old value was 0, so repeated unload events do nothing until
	/// ResetShutdownStarted writes 0 again. FixedAddressValueType keeps each of these static fields
	/// at one address for its whole lifetime, so a raw pointer taken to one stays valid.
	/// </summary>
	[FixedAddressValueType]
	internal static int ShutdownStarted;

	/// <summary>
	/// Written only by ResetInitProgress, which sets Progress.NotStarted; no method in this class
	/// moves it to another state.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress InitProgress;

	[FixedAddressValueType]
	internal static Progress UnloadProgress;

	/// <summary>
	/// OnProcessUnload skips all shutdown work while this is 0. ResetExitHandlerCount is the only
	/// method here that writes it.
	/// </summary>
	[FixedAddressValueType]
	internal static int ExitHandlerCount;

	[FixedAddressValueType]
	internal static bool ExitPending;

	/// <summary>
	/// Like InitProgress, only ResetAppDomainProgress writes it here, always to
	/// Progress.NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress AppDomainProgress;

	[FixedAddressValueType]
	internal static Progress AppDomainUnloadProgress;

	/// <summary>
	/// Next free slot of the appdomain exit list. _initatexit_app_domain copies the encoded begin
	/// pointer into it, so begin equal to end means the list holds no entries.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Holds a GCHandle as a raw pointer. GetCookieValue rebuilds the handle with
	/// GCHandle.FromIntPtr only when this is non-null, and SetCookieValue nulls it before a new
	/// handle is stored.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* ManagedHandleCookie;

	/// <summary>
	/// Nesting count for the lock object. IncrementLockDepth raises it and DecrementLockDepth
	/// lowers it, and FreeCookieHandle runs when it drops back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int LockDepth;

	/// <summary>
	/// Capacity of the appdomain exit list in entries. It is set to 32 together with a 256-byte
	/// allocation, so each entry has 8 bytes.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the appdomain exit list. It stores the EncodePointer result of a
	/// Marshal.AllocHGlobal block rather than the raw address, so any reader must pass it through
	/// DecodePointer before dereferencing it.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// DecodePointer reverses EncodePointer within the same process. A value stored encoded, such
	/// as the exit-list begin pointers, is only usable after this call.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	/// <summary>
	/// _initatexit_m and _initatexit_app_domain use this to store their freshly allocated exit-list
	/// blocks in encoded form.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// MethodImplOptions.Unmanaged with no DllImport marks a body that is implemented in native
	/// code and is not located through a named library, as the DllImport entries below are.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[STAThread]
	internal static extern uint wWinMainCRTStartup();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe TFlexMacroEditorApp* GetApp();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMainFrame* GetMainWnd();

	/// <summary>
	/// ProcessDesignerCommand passes the id returned here to GetDesigner to find the managed
	/// designer for a native document.
	/// </summary>
	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetDesignerId(CFormDesignDocument* document);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void LogNative(TFLogSeverity severity, std.SlotZ16 message);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.SlotAo16* GetNativeStringObject(std.SlotG8* node);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringAssign(ATL.CStringT* str, char* text);

	/// <summary>
	/// The EntryPoint lets this overload keep the StringConstruct name in C# while binding to the
	/// StringConstructChars export. The other two StringConstruct overloads carry no DllImport.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint = "StringConstructChars")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringConstruct(ATL.CStringT* str, char* text, int length);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringConstruct(ATL.CStringT* str, ATL.CStringT* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FormLoadBytes(Form* form, Form.ByteArray* data);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.SlotZ16* ByteBufferConstruct(std.SlotZ16* buffer, byte* data, ulong size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* FormGetName(Form* form, ATL.CStringT* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* FormGetText(Form* form, ATL.CStringT* result);

	/// <summary>
	/// MarshalAs(UnmanagedType.U1) makes the bool cross the boundary as a single byte, where 0 is
	/// false and any other value is true.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool AppQueryFlag(TFlexMacroEditorApp* app);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Project* TreeNodeGetProject(TreeNode* node);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe LanguageType ProjectGetLanguage(Project* project);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool FormTryGetBytes(Form* form, Form.ByteArray* data);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Form* FormsGetAt(Forms* forms, uint index);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint FormsGetCount(Forms* forms);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DesignDocumentSetDesignerId(CFormDesignDocument* document, int designerId);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CFormDesignDocument* FormGetDesignDocument(Form* form);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool AppIsProjectOpen(TFlexMacroEditorApp* app, Project* project);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Forms* ProjectGetForms(Project* project);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FormsRelease(Forms* forms);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Modules* ProjectGetModules(Project* project);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ModulesRelease(Modules* modules);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DockingPaneShow(CXTPDockingPaneManager* manager, int paneId);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CodeDocumentInsertHandler(CFormCodeDocument* document, char* objectName, char* eventName);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWnd* WindowGetParent(CWnd* window);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CMacroDocFrame* FormOpenFrame(Form* form, CFormDocumentBase* document);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CFormCodeDocument* FormGetCodeDocument(Form* form);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FormSetModified(Form* form, [MarshalAs(UnmanagedType.U1)] bool modified);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FormSetName(Form* form, ATL.CStringT* name);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FormStoreBytes(Form* form, Form.ByteArray* data);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool FormIsModified(Form* form);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* TFLoadString(ATL.CStringT* result, uint id);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringTransform(ATL.CStringT* result, ATL.CStringT* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* AllocateArray(ulong size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* StringGetBuffer(ATL.CSimpleStringT* str);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* GetNativeStringChars(ATL.CSimpleStringT* str);

	/// <summary>
	/// ReadNativeString and AssignNativeString call this together with GetNativeStringChars. The
	/// length tells them how many characters to copy, so they do not depend on a terminating null.
	/// </summary>
	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetNativeStringLength(ATL.CSimpleStringT* str);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StringDestroy(ATL.CStringT* str);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringConstruct(ATL.CStringT* str);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.exception* ExceptionCopy(std.exception* target, std.exception* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ExceptionDestroy(std.exception* exception);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void LogicErrorDestroy(std.logic_error* error);

	/// <summary>
	/// TFLog asks this first, so the message and the exception text are only concatenated when the
	/// severity is enabled.
	/// </summary>
	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool TFLog_IsSeverityEnabled(TFLogSeverity severity);

	/// <summary>
	/// Takes a character pointer and an explicit length rather than a managed string.
	/// </summary>
	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void TFLog_ForceWriteW(TFLogSeverity severity, char* text, ulong length);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRuntimeClass* GetBaseRuntimeClass();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DebuggerPtrDestroy(std.ee* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ee* DebuggerPtrCopy(std.ee* target, std.ee* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_CLASSINIT* ClassInitConstruct(AFX_CLASSINIT* classInit, CRuntimeClass* runtimeClass);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.da* ContainerCopy(std.da* target, std.da* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ContainerDestroy(std.da* container);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint* TupleGetKey(std.SlotAt8* tuple);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* TupleGetString(std.SlotAs8* tuple);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ChooseMacroDialogDestroy(CChooseMacroDlg* dialog);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* ChooseMacroDialogGetSelection(CChooseMacroDlg* dialog, ATL.CStringT* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long DialogDoModal(CDialog* dialog);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong ProjectGetId(Project* project);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DialogDestroy(CDialog* dialog);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WindowMessageBox(CWnd* window, char* text, char* caption, uint type);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void WindowGetText(CWnd* window, ATL.CStringT* text);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ComboGetCurSel(CComboBox* combo);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong ComboGetItemData(CComboBox* combo, int index);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ComboSetCurSel(CComboBox* combo, int index);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ComboAddString(CComboBox* combo, char* text);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ComboSetItemData(CComboBox* combo, int index, ulong data);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void WindowSetText(CWnd* window, char* text);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DialogOnInitDialog(CDialog* dialog);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DDX_Control(CDataExchange* exchange, int controlId, CWnd* control);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ComboDestroy(CComboBox* combo);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CComboBox* ComboConstruct(CComboBox* combo);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void EditDestroy(CEdit* edit);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeMemory(void* memory);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void WindowDoDataExchange(CWnd* window, CDataExchange* exchange);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CEdit* EditConstruct(CEdit* edit);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DialogOnOk(CDialog* dialog);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CDialog* DialogConstruct(CDialog* dialog, uint templateId, CWnd* parent);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRuntimeClass* GetDialogRuntimeClass();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeSized(void* memory, ulong size);

	/// <summary>
	/// EntryPoint binds this C# name to the NativeDelete export. The three-argument delete overload
	/// further down is a separate managed method with an empty body.
	/// </summary>
	[DllImport(NativeLibrary, EntryPoint = "NativeDelete")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* memory, ulong size);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong WideStringLength(std.wstring* str);

	/// <summary>
	/// Takes both std.wstring arguments by value. InvokeElementReader adapts pointer arguments to
	/// this signature.
	/// </summary>
	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ReadElementAttribute(ScratchBlock16* reader, tfaux.xml.Element* element, std.wstring name, std.wstring value);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* WideStringChars(std.wstring* str);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool WideStringIsEmpty(std.wstring* str);

	/// <summary>
	/// AssignNativeString passes the character pointer and length of a native string here to fill a
	/// std.wstring.
	/// </summary>
	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wstring* WideStringAssign(std.wstring* str, char* text, ulong length);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.length_error* LengthErrorConstruct(std.length_error* error, sbyte* message);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetNativeStatus();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CAtlComModule* ComModuleConstruct(ATL.CAtlComModule* module);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ComModuleDestroy(ATL.CAtlComModule* module);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CAtlReleaseManagedClassFactories* ReleaseFactoriesConstruct(ATL.CAtlReleaseManagedClassFactories* factories);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseFactoriesDestroy(ATL.CAtlReleaseManagedClassFactories* factories);

	/// <summary>
	/// Returns a message id for the given name. SetLastError = true lets Marshal.GetLastWin32Error
	/// report the cause when the Windows call fails and returns 0.
	/// </summary>
	[DllImport("USER32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RegisterWindowMessageW", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint RegisterWindowMessageW(char* name);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AppDelete(TFlexMacroEditorApp* app, ulong flags);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe TFlexMacroEditorApp* AppConstruct(TFlexMacroEditorApp* app);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void AppDestroy(TFlexMacroEditorApp* app);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* NativeFindChar(char* text, [MarshalAs(UnmanagedType.U2)] char ch);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.SlotAi16* ProjectMapFind(std.map* map, std.SlotAi16* result, std.SlotAp16* key);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.SlotG8* TreeInsert(std._Tree* tree, std.SlotG8* result, std.SlotG8 position);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.SlotG8* IteratorIncrement(std.SlotG8* iterator);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool IteratorEquals(std.SlotF8* left, std.SlotF8* right);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.SlotG8* TreeFind(std._Tree* tree, std.SlotG8* result, ulong* key);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.SlotG8* TreeBegin(std._Tree* tree, std.SlotG8* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.SlotG8* TreeEnd(std._Tree* tree, std.SlotG8* result);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void TreeDestroy(std._Tree* tree);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.map* ProjectMapConstruct(std.map* map);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.SlotN8* NodeIteratorConstruct(std.SlotN8* iterator, std.SlotK48* node, std.SlotR16* container);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void NodeHolderDestroy(std.SlotA16* holder);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringAssign(ATL.CStringT* str, [MarshalAs(UnmanagedType.U2)] char ch);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* StringAssign(ATL.CStringT* str, ATL.CSimpleStringT* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool StringIsEmpty(ATL.CSimpleStringT* str);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U2)]
	internal static extern unsafe char StringGetAt(ATL.CSimpleStringT* str, int index);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* StringGetBufferSetLength(ATL.CSimpleStringT* str, int length);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CStringT* ProjectGetName(Project* project, ATL.CStringT* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ProjectSetModified(Project* project, [MarshalAs(UnmanagedType.U1)] bool modified);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MainFrameRefresh(CMainFrame* frame);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ProjectFillTree(Project* project, CProjectsTree* tree);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HWND__* WindowGetHandle(CWnd* window);

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void TFlexMacroRemoterTerminate();

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void TFlexMacroRemoterInitialize();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DefaultProjectDestroy(DefaultProject* project);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StringRelease(ATL.CSimpleStringT* str);

	[DllImport(NativeLibrary, EntryPoint = "NativeNew")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(ulong size);

	/// <summary>
	/// CloseRegistryKey calls this and ignores the returned status code.
	/// </summary>
	[DllImport("ADVAPI32.dll", EntryPoint = "RegCloseKey", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegCloseKey(HKEY__* key);

	[DllImport("ADVAPI32.dll", EntryPoint = "RegGetValueW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegGetValueW(HKEY__* key, char* subKey, char* valueName, uint flags, uint* type, void* data, uint* dataSize);

	[DllImport("ADVAPI32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RegOpenKeyExW", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegOpenKeyExW(HKEY__* key, char* subKey, uint options, uint access, HKEY__** result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport(NativeLibrary)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Sleep", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint milliseconds);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* pointers);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_wait_v2();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	/// <summary>
	/// Reads the first pointer-sized field of the container and returns it as an int pointer. The
	/// container memory must start with that pointer.
	/// </summary>
	internal static unsafe int* GetDataPointer(std.SlotAb16* container)
	{
		return *(int**)container;
	}

	/// <summary>
	/// Like every Forward, Move, AddressOf, Unfancy, PassThrough, Identity and GetNativeObjectRef
	/// overload in this class, it returns its argument unchanged. Only the static pointer type
	/// differs from one overload to the next.
	/// </summary>
	internal static unsafe std.SlotT24* AddressOf(std.SlotT24* _Val)
	{
		return _Val;
	}

	internal static unsafe CBreakpoint*** Forward(CBreakpoint*** _Arg)
	{
		return _Arg;
	}

	internal static unsafe CBreakpoint** Forward(CBreakpoint** _Arg)
	{
		return _Arg;
	}

	internal static unsafe CBreakpoint*** Move(CBreakpoint*** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns false on every call, marshalled as one byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AlwaysFalse()
	{
		return false;
	}

	/// <summary>
	/// The exception is appended after a colon and a space. For example, message "Load" and an
	/// exception whose ToString begins with "System.Exception: x" are written as "Load:
	/// System.Exception: x...". Nothing is built or written when the severity is disabled.
	/// </summary>
	internal static void TFLog(TFLogSeverity severity, Exception e, string message)
	{
		if (TFLog_IsSeverityEnabled(severity))
		{
			TFLog_ForceWrite(severity, message + ": " + e.ToString());
		}
	}

	/// <summary>
	/// A zero length returns string.Empty without reading the character pointer. Otherwise exactly
	/// length characters are copied starting at index 0. For example, a length of 5 yields a
	/// 5-character managed string even if more characters follow in native memory.
	/// </summary>
	internal static unsafe string ReadNativeString(ATL.CStringT* str)
	{
		int length = GetNativeStringLength((ATL.CSimpleStringT*)str);
		string result;
		if (length == 0)
		{
			result = string.Empty;
		}
		else
		{
			result = new string(GetNativeStringChars((ATL.CSimpleStringT*)str), 0, length);
		}
		return result;
	}

	/// <summary>
	/// An id with no registered designer is ignored. Otherwise the designer is disposed, and what
	/// happens to its registration in the manager is left to Dispose and the manager.
	/// </summary>
	internal static void DestroyFormDesigner(int designerID)
	{
		TFlexFormDesigner.FormDesigner designer = TFlexMacroEditor.Instance.FormDesignerManager.GetDesigner(designerID);
		if (designer != null)
		{
			designer.Dispose();
		}
	}

	/// <summary>
	/// A negative id clears the active designer by passing null. A non-negative id that matches no
	/// designer leaves the current active designer unchanged rather than clearing it.
	/// </summary>
	internal static void ActivateDesigner(int designerID)
	{
		if (designerID < 0)
		{
			TFlexMacroEditor.Instance.FormDesignerManager.SetActiveDesigner(null);
		}
		else
		{
			TFlexFormDesigner.FormDesigner designer = TFlexMacroEditor.Instance.FormDesignerManager.GetDesigner(designerID);
			if (designer != null)
			{
				designer.SetActive();
			}
		}
	}

	/// <summary>
	/// An unknown id returns false, which callers cannot tell apart from a designer that exists but
	/// is unmodified.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsFormModified(int designerID)
	{
		TFlexFormDesigner.FormDesigner designer = TFlexMacroEditor.Instance.FormDesignerManager.GetDesigner(designerID);
		if (designer != null)
		{
			return designer.Modified;
		}
		return false;
	}

	/// <summary>
	/// Writes the flag only when the id resolves to a designer. An unknown id is silently ignored.
	/// </summary>
	internal static void SetFormModified(int designerID, [MarshalAs(UnmanagedType.U1)] bool flag)
	{
		TFlexFormDesigner.FormDesigner designer = TFlexMacroEditor.Instance.FormDesignerManager.GetDesigner(designerID);
		if (designer != null)
		{
			designer.Modified = flag;
		}
	}

	/// <summary>
	/// A null document returns false before the designer manager is touched. The designer id is
	/// read from the native document, and the command result comes from the designer. Both a
	/// missing designer and an unhandled command end in false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ProcessDesignerCommand(CFormDesignDocument* pDoc, DesignerCommands command)
	{
		if (pDoc == null)
		{
			return false;
		}
		TFlexFormDesigner.DesignerManager formDesignerManager = TFlexMacroEditor.Instance.FormDesignerManager;
		int formDesignId = GetDesignerId(pDoc);
		TFlexFormDesigner.FormDesigner designer = formDesignerManager.GetDesigner(formDesignId);
		if (designer != null)
		{
			return designer.ProcessFormDesignerCommand(command);
		}
		return false;
	}

	/// <summary>
	/// Returns the window handle of the designer's root component control, or null when the id
	/// matches no designer.
	/// </summary>
	internal static unsafe HWND__* GetFormRootComponentControl(int designerID)
	{
		TFlexFormDesigner.FormDesigner designer = TFlexMacroEditor.Instance.FormDesignerManager.GetDesigner(designerID);
		if (designer != null)
		{
			return designer.RootComponentControlHandle;
		}
		return null;
	}

	internal static unsafe std.SlotAo16* AddressOf(std.SlotAo16* _Val)
	{
		return _Val;
	}

	internal static unsafe c.dx* CastNode(std.SlotAf16* _Pr)
	{
		return (c.dx*)_Pr;
	}

	/// <summary>
	/// Reads the first pointer-sized field of the tree object and returns it as the head node
	/// pointer.
	/// </summary>
	internal static unsafe std.SlotAf16* GetHeadNode(std.SlotAc16* tree)
	{
		return *(std.SlotAf16**)tree;
	}

	/// <summary>
	/// Returns one of the two pointers, not a copied value. On a tie the left pointer wins. With
	/// *_Left = 3 and *_Right = 3, the test 3 &gt;= 3 holds and _Left is returned. With 5 and 2, 2
	/// &gt;= 5 fails and _Right is returned.
	/// </summary>
	internal static unsafe int* Min(int* _Left, int* _Right)
	{
		int* result;
		if (*_Right >= *_Left)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	/// <summary>
	/// Returns the left pointer on a tie as well. With 4 and 4 the test holds and _Left is
	/// returned. With 1 and 7 it fails and _Right is returned.
	/// </summary>
	internal static unsafe int* Max(int* _Left, int* _Right)
	{
		int* result;
		if (*_Left >= *_Right)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	/// <summary>
	/// Copies the current value of PiecewiseConstruct into PiecewiseConstructCopy. It reads
	/// PiecewiseConstruct at the moment of the call, so a later change to the source is not seen.
	/// </summary>
	internal static unsafe void InitializeStaticCopy()
	{
		PiecewiseConstructCopy = PiecewiseConstruct;
	}

	internal static unsafe std.ef* Forward(std.ef* _Arg)
	{
		return _Arg;
	}

	internal static unsafe MacroDebuggerCallback* AddressOf(MacroDebuggerCallback* _Val)
	{
		return _Val;
	}

	internal static unsafe std.ee* Forward(std.ee* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotAr16* Forward(std.SlotAr16* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The old slot content is read as a 64-bit integer, the new pointer is written over it with a
	/// plain store, and the old value is returned. For example, a slot holding A and a new value B
	/// leaves B in the slot and returns A. No Interlocked call is used.
	/// </summary>
	internal static unsafe TFMacroDebugger* Exchange(TFMacroDebugger** _Val, TFMacroDebugger** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (TFMacroDebugger*)previous;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Less(std.ec* comparer, ulong* _Left, ulong* _Right)
	{
		return *_Left < *_Right;
	}

	internal static unsafe TFMacroDebugger* Exchange(TFMacroDebugger** _Val, void** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (TFMacroDebugger*)previous;
	}

	internal static unsafe TFMacroDebugger** Forward(TFMacroDebugger** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchanges the two 64-bit slot contents through a temporary: if the slots hold P and Q, they
	/// end up holding Q and P.
	/// </summary>
	internal static unsafe void Swap(std._Ref_count_base** _Left, std._Ref_count_base** _Right)
	{
		long temp = (long)(*_Left);
		*(long*)_Left = (long)(*_Right);
		*(long*)_Right = temp;
	}

	internal static unsafe void Swap(MacroDebuggerCallback** _Left, MacroDebuggerCallback** _Right)
	{
		long temp = (long)(*_Left);
		*(long*)_Left = (long)(*_Right);
		*(long*)_Right = temp;
	}

	internal static unsafe std.db* Forward(std.db* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.db* Move(std.db* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotB32* AddressOf(std.SlotB32* _Val)
	{
		return _Val;
	}

	internal static unsafe char** AddressOf(char** _Val)
	{
		return _Val;
	}

	internal static unsafe char** Forward(char** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns 9223372036854775807, the largest signed 64-bit value.
	/// </summary>
	internal static long MaxLongValue()
	{
		return long.MaxValue;
	}

	/// <summary>
	/// Same tie rule as the int version: equal values return _Left.
	/// </summary>
	internal static unsafe ulong* Max(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		if (*_Left >= *_Right)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	/// <summary>
	/// Equal values return _Left, as in the int Min.
	/// </summary>
	internal static unsafe ulong* Min(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		if (*_Right >= *_Left)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal static unsafe std.SlotV24* AddressOf(std.SlotV24* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Same plain read-then-write swap as the other Exchange overloads. The new value is read
	/// through a void pointer, and the old one is returned as a byte pointer.
	/// </summary>
	internal static unsafe byte* Exchange(byte** _Val, void** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (byte*)previous;
	}

	internal static unsafe std.SlotH8* CastNode(std.SlotAj16* _Pr)
	{
		return (std.SlotH8*)_Pr;
	}

	internal static unsafe Module** Forward(Module** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Form** Forward(Form** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Reference** Forward(Reference** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ATL.CStringT* Forward(ATL.CStringT* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotX24* AddressOf(std.SlotX24* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotX24* Unfancy(std.SlotX24* _Val)
	{
		return _Val;
	}

	internal static unsafe Reference** Move(Reference** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotU24* AddressOf(std.SlotU24* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotU24* Unfancy(std.SlotU24* _Val)
	{
		return _Val;
	}

	internal static unsafe Form** Move(Form** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotW24* AddressOf(std.SlotW24* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotW24* Unfancy(std.SlotW24* _Val)
	{
		return _Val;
	}

	internal static unsafe Module** Move(Module** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Module*** Forward(Module*** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Form*** Forward(Form*** _Arg)
	{
		return _Arg;
	}

	internal static unsafe uint* Forward(uint* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotL48* Exchange(std.SlotL48** _Val, std.SlotL48** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (std.SlotL48*)previous;
	}

	internal static unsafe Reference** PassThrough(Reference** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Reference** Identity(Reference** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Form** PassThrough(Form** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Form** Identity(Form** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Module** PassThrough(Module** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Module** Identity(Module** _Arg)
	{
		return _Arg;
	}

	internal static unsafe CBreakpoint** Move(CBreakpoint** _Arg)
	{
		return _Arg;
	}

	internal static unsafe CBreakpoint** PassThrough(CBreakpoint** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotAq16* AddressOf(std.SlotAq16* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotAq16* Unfancy(std.SlotAq16* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotS16* AddressOf(std.SlotS16* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotS16* Unfancy(std.SlotS16* _Val)
	{
		return _Val;
	}

	internal static unsafe std.piecewise_construct_t* Forward(std.piecewise_construct_t* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotAt8* Forward(std.SlotAt8* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotAs8* Forward(std.SlotAs8* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotL48** Forward(std.SlotL48** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.eg* Forward(std.eg* _Arg)
	{
		return _Arg;
	}

	internal static unsafe Reference*** Forward(Reference*** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Form*** Move(Form*** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Module*** Move(Module*** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.ff* Forward(std.ff* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std._Zero_then_variadic_args_t* Forward(std._Zero_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotL48* Exchange(std.SlotL48** _Val, void** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (std.SlotL48*)previous;
	}

	/// <summary>
	/// Ordering is by the unsigned values themselves, so 4000000000 sorts above 1. The comparer
	/// argument is not read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Less(std.ff* comparer, uint* _Left, uint* _Right)
	{
		return *_Left < *_Right;
	}

	internal static unsafe Module** AddressOf(Module** _Val)
	{
		return _Val;
	}

	internal static unsafe Form** AddressOf(Form** _Val)
	{
		return _Val;
	}

	internal static unsafe Reference** AddressOf(Reference** _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotL48** AddressOf(std.SlotL48** _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotL48** Move(std.SlotL48** _Arg)
	{
		return _Arg;
	}

	internal static unsafe CBreakpoint** AddressOf(CBreakpoint** _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Swaps two single signed bytes through a temporary, with no pointer-size assumption.
	/// </summary>
	internal static unsafe void Swap(sbyte* _Left, sbyte* _Right)
	{
		sbyte temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	/// <summary>
	/// Forwards to GetDialogRuntimeClass and adds nothing of its own.
	/// </summary>
	internal static unsafe CRuntimeClass* GetRuntimeClass()
	{
		return GetDialogRuntimeClass();
	}

	/// <summary>
	/// The dialog pointer is not read. Every dialog gets the same map from
	/// GetProjectPropsDlgMessageMap.
	/// </summary>
	internal static unsafe AFX_MSGMAP* GetMessageMapForDialog(CProjectPropsDlg* dialog)
	{
		return GetProjectPropsDlgMessageMap();
	}

	/// <summary>
	/// Length and character pointer are read from the native string, and WideStringAssign copies
	/// that many characters into the target. The target pointer is returned so calls can be
	/// chained.
	/// </summary>
	internal static unsafe std.wstring* AssignNativeString(std.wstring* target, ATL.CStringT* str)
	{
		ulong length = (ulong)GetNativeStringLength((ATL.CSimpleStringT*)str);
		char* text = GetNativeStringChars((ATL.CSimpleStringT*)str);
		WideStringAssign(target, text, length);
		return target;
	}

	/// <summary>
	/// Converts the std.byte enumeration to its underlying byte value without any range check.
	/// </summary>
	internal static byte ToByteValue(std.@byte _Arg)
	{
		return (byte)_Arg;
	}

	internal static unsafe TFlex.GlobalMemoryPtr* Forward(TFlex.GlobalMemoryPtr* _Arg)
	{
		return _Arg;
	}

	internal static unsafe TreeNode** Forward(TreeNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Modules* Forward(Modules* _Arg)
	{
		return _Arg;
	}

	internal static unsafe References* Forward(References* _Arg)
	{
		return _Arg;
	}

	internal static unsafe Forms* Forward(Forms* _Arg)
	{
		return _Arg;
	}

	internal static unsafe Project** Forward(Project** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ScratchBlock16* Forward(ScratchBlock16* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same non-atomic read-then-write as the other Exchange overloads, typed for Form pointers.
	/// The previous Form pointer is returned so the caller can take ownership of it.
	/// </summary>
	internal static unsafe Form* Exchange(Form** _Val, Form** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (Form*)previous;
	}

	internal static unsafe Form* Exchange(Form** _Val, void** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (Form*)previous;
	}

	internal static unsafe Reference* Exchange(Reference** _Val, Reference** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (Reference*)previous;
	}

	internal static unsafe Reference* Exchange(Reference** _Val, void** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (Reference*)previous;
	}

	internal static unsafe Module* Exchange(Module** _Val, void** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (Module*)previous;
	}

	internal static unsafe tfaux.xml.Element* Exchange(tfaux.xml.Element** _Val, tfaux.xml.Element** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (tfaux.xml.Element*)previous;
	}

	internal static unsafe std.SlotP16* AddressOf(std.SlotP16* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotP16* Unfancy(std.SlotP16* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotQ16* AddressOf(std.SlotQ16* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotQ16* Unfancy(std.SlotQ16* _Val)
	{
		return _Val;
	}

	internal static unsafe TreeNode** AddressOf(TreeNode** _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotJ40** Forward(std.SlotJ40** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.@byte** Forward(std.@byte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Project** AddressOf(Project** _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotI40** Forward(std.SlotI40** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotI40* Exchange(std.SlotI40** _Val, std.SlotI40** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (std.SlotI40*)previous;
	}

	internal static unsafe std.SlotJ40* Exchange(std.SlotJ40** _Val, std.SlotJ40** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (std.SlotJ40*)previous;
	}

	internal static unsafe std.fv* Forward(std.fv* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.fw* Forward(std.fw* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ScratchBlock16* AddressOf(ScratchBlock16* _Val)
	{
		return _Val;
	}

	internal static unsafe tfaux.xml.Element* Forward(tfaux.xml.Element* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.wstring* Forward(std.wstring* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Dereferences both string pointers so their values can be passed to ReadElementAttribute,
	/// which expects them by value. The reader's bool result is passed through unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool InvokeElementReader(ScratchBlock16* _Obj, tfaux.xml.Element* _Arg1, std.wstring* name, std.wstring* value)
	{
		return ReadElementAttribute(_Obj, _Arg1, *name, *value);
	}

	internal static unsafe ScratchBlock16* Move(ScratchBlock16* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotI40* Exchange(std.SlotI40** _Val, void** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (std.SlotI40*)previous;
	}

	internal static unsafe std.SlotJ40* Exchange(std.SlotJ40** _Val, void** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (std.SlotJ40*)previous;
	}

	/// <summary>
	/// Orders by pointer address, not by any project content. Two different Project objects with
	/// identical data still compare as distinct.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Less(std.fv* comparer, Project** _Left, Project** _Right)
	{
		return *_Left < *_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Less(std.fw* comparer, TreeNode** _Left, TreeNode** _Right)
	{
		// Also compares addresses, so a tree keyed on TreeNode pointers is ordered by where the
		// nodes live in memory.
		return *_Left < *_Right;
	}

	internal static unsafe std.SlotJ40** AddressOf(std.SlotJ40** _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotI40** AddressOf(std.SlotI40** _Val)
	{
		return _Val;
	}

	internal static unsafe ScratchBlock16* PassThrough(ScratchBlock16* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotI40** Move(std.SlotI40** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotJ40** Move(std.SlotJ40** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns false unconditionally, marshalled as one byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AlwaysFalseNative()
	{
		return false;
	}

	/// <summary>
	/// Combines the bits of both bytes. For example, 0x01 and 0x04 give 0x05, and a value combined
	/// with itself is unchanged.
	/// </summary>
	internal static std.@byte BitOr(std.@byte _Left, std.@byte _Right)
	{
		return (std.@byte)((byte)_Left | (byte)_Right);
	}

	internal static unsafe std.SlotY24* AddressOf(std.SlotY24* _Val)
	{
		return _Val;
	}

	internal static unsafe ValueNode** Forward(ValueNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ValueNode** Move(ValueNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ValueNode** PassThrough(ValueNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ValueNode** AddressOf(ValueNode** _Val)
	{
		return _Val;
	}

	internal static unsafe ValueNode*** Forward(ValueNode*** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The body is empty, so no memory is released through this overload.
	/// </summary>
	internal static unsafe void delete(void* memory, void* place, f.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Stores the id returned by RegisterWindowMessageW for RegisteredMessageName in
	/// RegisteredMessageId. Windows returns the same id to every caller that registers the same
	/// name in a session.
	/// </summary>
	internal static unsafe void InitializeRegisteredMessage()
	{
		RegisteredMessageId = RegisterWindowMessageW(RegisteredMessageName);
	}

	/// <summary>
	/// Same copy as InitializeStaticCopy, but into PiecewiseConstructCopyAlt.
	/// </summary>
	internal static unsafe void InitializeStaticCopyAlt()
	{
		PiecewiseConstructCopyAlt = PiecewiseConstruct;
	}

	/// <summary>
	/// The old byte is treated as true when nonzero. The new byte is copied raw, so a stored value
	/// of 2 stays 2 in the slot rather than being normalised to 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Exchange(bool* _Val, bool* _New_val)
	{
		bool result = *(byte*)_Val != 0;
		*(byte*)_Val = *(byte*)_New_val;
		return result;
	}

	internal static unsafe c.ac* Forward(c.ac* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.gn* Forward(std.gn* _Arg)
	{
		return _Arg;
	}

	internal static unsafe c.x* Forward(c.x* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ATL.CStringT* AddressOf(ATL.CStringT* _Val)
	{
		return _Val;
	}

	internal static unsafe CTFlexProcessContext* Exchange(CTFlexProcessContext** _Val, CTFlexProcessContext** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (CTFlexProcessContext*)previous;
	}

	internal static unsafe CTFlexProcessContext* Exchange(CTFlexProcessContext** _Val, void** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (CTFlexProcessContext*)previous;
	}

	internal static unsafe CTFlexProcessContext** Forward(CTFlexProcessContext** _Arg)
	{
		return _Arg;
	}

	internal static unsafe MacroCompilerResults.Error** Forward(MacroCompilerResults.Error** _Arg)
	{
		return _Arg;
	}

	internal static unsafe MacroCompilerResults.Error* Forward(MacroCompilerResults.Error* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Thin wrapper over NativeFindChar with the character marshalled as a two-byte value.
	/// </summary>
	internal static unsafe char* FindNativeChar(char* _String, [MarshalAs(UnmanagedType.U2)] char _C)
	{
		return NativeFindChar(_String, _C);
	}

	/// <summary>
	/// Treats the first field of the key object as the registry handle. After closing it, the field
	/// is set to null, so a second call finds null and does nothing. The status returned by
	/// RegCloseKey is not checked.
	/// </summary>
	internal static unsafe void CloseRegistryKey(TFlex.RegistryKey* key)
	{
		HKEY__* handle = *(HKEY__**)key;
		if (handle != null)
		{
			RegCloseKey(handle);
			*(HKEY__**)key = null;
		}
	}

	/// <summary>
	/// The remoter is initialized on every call. A new TFlexMacroEditor is constructed only while
	/// Instance is null, and the constructed object is not stored by this method.
	/// </summary>
	internal static void OnInitTFlexMacroEditor()
	{
		TFlexMacroRemoterInitialize();
		if (TFlexMacroEditor.Instance == null)
		{
			new TFlexMacroEditor();
		}
	}

	/// <summary>
	/// Runs in the reverse order of OnInitTFlexMacroEditor: the editor instance is disposed first
	/// and the remoter is terminated afterwards. Instance is not cleared here.
	/// </summary>
	internal static void OnExitTFlexMacroEditor()
	{
		if (TFlexMacroEditor.Instance != null)
		{
			TFlexMacroEditor.Instance.Dispose();
		}
		TFlexMacroRemoterTerminate();
	}

	/// <summary>
	/// true selects DefaultProjectsMap and false selects ProjectsMap. TFlexMacroEditor.Instance
	/// must be non-null, or reading either map throws a NullReferenceException.
	/// </summary>
	internal static unsafe std.map* GetProjects([MarshalAs(UnmanagedType.U1)] bool fDefault)
	{
		std.map* result;
		if (fDefault)
		{
			result = TFlexMacroEditor.Instance.DefaultProjectsMap;
		}
		else
		{
			result = TFlexMacroEditor.Instance.ProjectsMap;
		}
		return result;
	}

	/// <summary>
	/// Reads the property grid handle from the designer manager. Like GetToolboxWindowHandle, it
	/// needs Instance to exist.
	/// </summary>
	internal static unsafe HWND__* GetPropertiesWindowHandle()
	{
		return TFlexMacroEditor.Instance.FormDesignerManager.PropertyGridHandle;
	}

	internal static unsafe HWND__* GetToolboxWindowHandle()
	{
		return TFlexMacroEditor.Instance.FormDesignerManager.ToolboxHandle;
	}

	/// <summary>
	/// Builds the iterator in place in the target memory by reinterpreting it as the type
	/// NodeIteratorConstruct expects, then returns the same target pointer.
	/// </summary>
	internal static unsafe std.SlotG8* AssignNativeObject(std.SlotG8* target, std.SlotK48* node, std.SlotR16* container)
	{
		NodeIteratorConstruct((std.SlotN8*)target, node, container);
		return target;
	}

	internal static unsafe std.SlotAp16* Forward(std.SlotAp16* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Identical to AssignNativeObject except for the static type of the target pointer.
	/// </summary>
	internal static unsafe std.SlotO8* AssignNativeObjectAlt(std.SlotO8* target, std.SlotK48* node, std.SlotR16* container)
	{
		NodeIteratorConstruct((std.SlotN8*)target, node, container);
		return target;
	}

	internal static unsafe std.SlotR16* AddressOf(std.SlotR16* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotK48* Exchange(std.SlotK48** _Val, std.SlotK48** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (std.SlotK48*)previous;
	}

	internal static unsafe std.gv* Forward(std.gv* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotR16* Unfancy(std.SlotR16* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Compares the unsigned 64-bit values. The comparer argument is not read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Less(std.gv* comparer, ulong* _Left, ulong* _Right)
	{
		return *_Left < *_Right;
	}

	/// <summary>
	/// Reinterprets the holder as the type NodeHolderDestroy accepts and destroys it. The holder
	/// memory itself is not freed here.
	/// </summary>
	internal static unsafe void DisposeNativeObject(std.SlotM16* holder)
	{
		NodeHolderDestroy((std.SlotA16*)holder);
	}

	internal static unsafe std.SlotK48** GetNativeObjectRef(std.SlotK48** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SlotK48* Exchange(std.SlotK48** _Val, void** _New_val)
	{
		long previous = (long)(*_Val);
		*(long*)_Val = (long)(*_New_val);
		return (std.SlotK48*)previous;
	}

	internal static unsafe std.SlotK48** AddressOf(std.SlotK48** _Val)
	{
		return _Val;
	}

	internal static unsafe std.SlotK48** Forward(std.SlotK48** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Throws a ModuleLoadExceptionHandlerException carrying both the primary exception and the one
	/// raised while cleaning up after it. Either may be null.
	/// </summary>
	internal static void ThrowNestedLoadFailure(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Always throws, so code after a call to it in the same path never runs.
	/// </summary>
	internal static void ThrowLoadFailure(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	/// <summary>
	/// Keeps the original failure as the inner exception of the ModuleLoadException.
	/// </summary>
	internal static void ThrowLoadFailure(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to the module uninitializer. RegisterUnloadEvents uses it to hook
	/// OnProcessUnload.
	/// </summary>
	internal static void RegisterUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// A value of 0 or 1 returns false, and every other value returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		switch (__scrt_native_dllmain_reason)
		{
			case 0u:
			case 1u:
				return false;
			default:
				return true;
		}
	}

	/// <summary>
	/// The cookie argument is not read, and the result is 0 on every call.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe int OnSecurityCookieSet(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldInitializeRuntime()
	{
		// Initialization is needed in two cases. In the first, HasPerProcessInitializers holds and
		// PerProcessInitialized is not yet set. In the second, HasNativeInitializers holds,
		// NativeInitialized is clear and native startup is still uninitialized.
		return (HasPerProcessInitializers() && !PerProcessInitialized) || (HasNativeInitializers() && !NativeInitialized && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
	}

	/// <summary>
	/// Reports the RuntimeInitialized flag and changes nothing.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInitialized()
	{
		return RuntimeInitialized;
	}

	/// <summary>
	/// Setting this to 0 makes OnProcessUnload skip its shutdown work until the count is raised
	/// again.
	/// </summary>
	internal static void ResetExitHandlerCount()
	{
		ExitHandlerCount = 0;
	}

	/// <summary>
	/// Re-arms the once-only gate in OnProcessUnload so the next unload event can run shutdown
	/// again.
	/// </summary>
	internal static void ResetShutdownStarted()
	{
		ShutdownStarted = 0;
	}

	internal static void ResetExitPending()
	{
		ExitPending = false;
	}

	internal static void ResetAppDomainProgress()
	{
		AppDomainProgress = Progress.NotStarted;
	}

	internal static void ResetInitProgress()
	{
		InitProgress = Progress.NotStarted;
	}

	internal static void ResetAppDomainUnloadProgress()
	{
		AppDomainUnloadProgress = Progress.NotStarted;
	}

	internal static void ResetUnloadProgress()
	{
		UnloadProgress = Progress.NotStarted;
	}

	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultDomain(LanguageSupport* support)
	{
		// The message is stored before InitializePerProcess runs, so any failure in it reports the
		// default-appdomain step.
		SetLoadErrorMessage((gcroot*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializePerProcess();
	}

	/// <summary>
	/// The error message is replaced first, so a failure while adding the handler reports the
	/// unload-event step rather than an earlier one.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void RegisterUnloadEvents(LanguageSupport* support)
	{
		SetLoadErrorMessage((gcroot*)support, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUninitializer(OnProcessUnload);
	}

	/// <summary>
	/// Runs the appdomain exit callback. Both OnProcessUnload and UnloadAfterFailedLoad call it
	/// after decrementing AppDomainCount.
	/// </summary>
	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// The cookie argument is not read, and the result is 0 on every path.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int UninitializeNativeStartup(void* cookie)
	{
		// The exit callback runs first. The cexit step, and the reset of the native startup state
		// to uninitialized, happen only if CExitPending was set, and CExitPending is cleared at
		// that point.
		_exit_callback();
		// Clearing PerProcessInitialized lets the first condition of ShouldInitializeRuntime hold
		// again on a later load.
		PerProcessInitialized = false;
		if (CExitPending)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			CExitPending = false;
		}
		// NativeInitialized is cleared unconditionally, so ShouldInitializeRuntime can succeed again
		// on its second condition.
		NativeInitialized = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[PrePrepareMethod]
	internal static void OnProcessUnload(object sender, EventArgs e)
	{
		// Both conditions must hold: a nonzero ExitHandlerCount, and this being the first caller
		// to flip ShutdownStarted from 0 to 1. Because && short-circuits, when the count is 0 the
		// flag is left at 0 and a later event can still claim it.
		if (ExitHandlerCount != 0 && Interlocked.Exchange(ref ShutdownStarted, 1) == 0)
		{
			// The decrement is taken before the callback runs, so the caller that brings
			// AppDomainCount to zero knows it is last even if the callback throws partway through.
			// Only that caller goes on to UninitializePerProcess.
			bool isLast = Interlocked.Decrement(ref AppDomainCount) == 0;
			RunAppExitCallback();
			if (isLast)
			{
				UninitializePerProcess();
			}
		}
	}

	/// <summary>
	/// Undoes the AppDomainCount increment made by InitializeNativeModule and runs the same exit
	/// steps as OnProcessUnload, but without the ExitHandlerCount and ShutdownStarted gate. Any
	/// failure during that cleanup becomes a nested load exception that carries the original error.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void UnloadAfterFailedLoad(LanguageSupport* support, Exception innerException)
	{
		try
		{
			bool isLast = Interlocked.Decrement(ref AppDomainCount) == 0;
			RunAppExitCallback();
			if (isLast)
			{
				UninitializePerProcess();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedLoadFailure(innerException, ex);
		}
		catch
		{
			ThrowNestedLoadFailure(innerException, null);
		}
	}

	/// <summary>
	/// Stores a new GCHandle in the support block and returns the same pointer. This must run
	/// before SetLoadErrorMessage or GetLoadErrorMessage is used on that block.
	/// </summary>
	[SecurityCritical]
	internal static unsafe LanguageSupport* AllocLoadHandle(LanguageSupport* support)
	{
		AllocHandle((gcroot*)support);
		return support;
	}

	/// <summary>
	/// Ends the block's handle lifetime. Message calls on the block after this fail, because the
	/// stored pointer is then zero.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void FreeLoadHandle(LanguageSupport* support)
	{
		FreeHandle((gcroot*)support);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void InitializeNativeModule(LanguageSupport* support)
	{
		bool incremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// The message is set before the work starts. Any failure inside RunLoadSteps then reports
			// this text unless a later step replaces it.
			SetLoadErrorMessage((gcroot*)support, "The C++ module failed to load.\n");
			// Placing the increment in the finally block of a constrained region means a thread
			// abort cannot land between the AppDomainCount increment and the flag that records it.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref AppDomainCount);
				// The catch blocks read this flag to decide whether the increment must be undone.
				// If the flag were set without the increment, or the reverse, the count in
				// AppDomainCount would drift.
				incremented = true;
			}
			RunLoadSteps(support);
		}
		catch (Exception ex)
		{
			// The increment is rolled back through UnloadAfterFailedLoad only when it actually
			// happened. The original exception is then rethrown as a ModuleLoadException carrying
			// the stored message.
			if (incremented)
			{
				UnloadAfterFailedLoad(support, ex);
			}
			// If UnloadAfterFailedLoad itself fails, it throws a nested exception and this line is
			// not reached. Otherwise the stored message, which may have been replaced by a later
			// step, becomes the ModuleLoadException text.
			ThrowLoadFailure(GetLoadErrorMessage((gcroot*)support), ex);
		}
		catch
		{
			if (incremented)
			{
				UnloadAfterFailedLoad(support, null);
			}
			ThrowLoadFailure(GetLoadErrorMessage((gcroot*)support), null);
		}
	}

	/// <summary>
	/// Rebuilds the GCHandle from the pointer stored in the block and casts its target to string. A
	/// zero pointer makes GCHandle.FromIntPtr throw, so the block must have been set up by
	/// AllocHandle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string GetLoadErrorMessage(gcroot* block)
	{
		GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)block);
		return (string)handle.Target;
	}

	/// <summary>
	/// Setting Target on the local GCHandle copy changes the shared handle, because a GCHandle
	/// value only wraps the handle pointer. The block is returned so calls can be chained.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe gcroot* SetLoadErrorMessage(gcroot* block, string message)
	{
		GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)block);
		handle.Target = message;
		return block;
	}

	/// <summary>
	/// Frees the handle and zeroes the stored pointer. A second FreeHandle or any message call on
	/// the block afterwards then fails in GCHandle.FromIntPtr.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeHandle(gcroot* block)
	{
		GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)block);
		handle.Free();
		*(IntPtr*)block = IntPtr.Zero;
	}

	/// <summary>
	/// Allocates a normal handle whose target is null and writes its pointer into the block,
	/// overwriting whatever the block held before.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe gcroot* AllocHandle(gcroot* block)
	{
		*(IntPtr*)block = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return block;
	}

	/// <summary>
	/// Returns the GCHandle boxed as a ValueType, or null when no cookie pointer is stored.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetCookieValue()
	{
		if (ManagedHandleCookie != null)
		{
			return GCHandle.FromIntPtr((IntPtr)ManagedHandleCookie);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void SetCookieValue(object value)
	{
		// The field is cleared before AllocCookieHandle stores the new value. No stale handle stays
		// visible while AllocCookieHandle runs.
		ManagedHandleCookie = null;
		AllocCookieHandle(value);
	}

	/// <summary>
	/// True exactly when GetLockObject returns a non-null object.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasCookie()
	{
		return GetLockObject() != null;
	}

	/// <summary>
	/// Starting from no lock object, a fresh object goes to SetCookieValue and LockDepth is reset
	/// to 0 and then raised to 1. Later calls that find the object only add 1, so two calls leave
	/// it at 2.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void IncrementLockDepth()
	{
		if (!HasCookie())
		{
			SetCookieValue(new object());
			LockDepth = 0;
		}
		LockDepth++;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void DecrementLockDepth()
	{
		// When the depth falls back to 0, FreeCookieHandle runs. Each decrement must pair with an
		// earlier increment, or the count drops below zero and FreeCookieHandle is skipped.
		LockDepth--;
		if (LockDepth == 0)
		{
			FreeCookieHandle();
		}
	}

	/// <summary>
	/// Monitor.Enter throws ArgumentNullException for a null object, so callers that cannot be sure
	/// the lock object exists should use TryEnterLock.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(GetLockObject());
	}

	/// <summary>
	/// Must pair with an earlier EnterLock on the same thread. Monitor.Exit throws
	/// SynchronizationLockException when the thread does not own the monitor.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	/// <summary>
	/// Enters the monitor only when a lock object exists and returns whether it did. With no object
	/// it returns false and takes no lock.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (HasCookie())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Exits only when a lock object exists, so it must match a successful TryEnterLock or
	/// EnterLock.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (HasCookie())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Raises the depth first, which may create the lock object, and then reports whether a lock
	/// object exists. Each true result must later be matched by one ReleaseLockDepth.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AcquireLockDepth()
	{
		IncrementLockDepth();
		return HasCookie();
	}

	/// <summary>
	/// Lowers the depth by one through DecrementLockDepth, which frees the cookie handle when the
	/// depth reaches 0.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLockDepth()
	{
		DecrementLockDepth();
	}

	/// <summary>
	/// With a lock object available, 256 bytes are allocated and their encoded address becomes both
	/// begin and end, giving an empty list with room for 32 entries of 8 bytes. The result is then
	/// 1. Without a lock object nothing is allocated and 0 is returned.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		int result = 0;
		if (AcquireLockDepth())
		{
			IntPtr memory = Marshal.AllocHGlobal(256);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(memory.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size_m = 32uL;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Performs the same allocation as _initatexit_m for the appdomain list, but returns 1 whether
	/// or not the lock object was available.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		if (AcquireLockDepth())
		{
			IntPtr memory = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(memory.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	/// <summary>
	/// Resolves the module that holds the ThisModule type. ResolveMethodPointer uses it to turn
	/// tokens into methods.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The incoming pointer value is not called: its low 32 bits are taken as a method token,
	/// resolved within this module, and replaced by the runtime function pointer of that method.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
