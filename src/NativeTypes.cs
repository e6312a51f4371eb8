using System.Runtime.InteropServices;

// The native half's types, as the managed half sees them: opaque blocks of the native size, which
// the managed code only passes on by pointer. The digits that end a name give its size in bytes.

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotA16 { }

	/// <summary>
	/// A wide string, passed by value to ReadElementAttribute, so it carries the native stand-in's
	/// layout: the characters and their count.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct wstring
	{
		internal System.IntPtr Chars;

		internal ulong Length;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotAb16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotAc16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct map { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotAf16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotAi16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotAj16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotAo16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotAp16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotAq16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotAr16 { }

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct SlotAs8 { }

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct SlotAt8 { }

	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct SlotB32 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct _Tree { }

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct SlotF8 { }

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct SlotG8 { }

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct SlotH8 { }

	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct SlotI40 { }

	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct SlotJ40 { }

	[StructLayout(LayoutKind.Sequential, Size = 48)]
	internal struct SlotK48 { }

	[StructLayout(LayoutKind.Sequential, Size = 48)]
	internal struct SlotL48 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotM16 { }

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct SlotN8 { }

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct SlotO8 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotP16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotQ16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotR16 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotS16 { }

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct SlotT24 { }

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct SlotU24 { }

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct SlotV24 { }

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct SlotW24 { }

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct SlotX24 { }

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct SlotY24 { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SlotZ16 { }

	internal struct da { }

	internal struct db { }

	internal struct ec { }

	internal struct ee { }

	internal struct ef { }

	internal struct eg { }

	internal struct ff { }

	internal struct fv { }

	internal struct fw { }

	internal struct gn { }

	internal struct gv { }

	internal struct exception { }

	internal struct logic_error { }

	internal struct length_error { }

	internal struct _Ref_count_base { }

	internal struct _Zero_then_variadic_args_t { }

	internal struct piecewise_construct_t { }

	internal enum @byte : byte { }
}

namespace ATL
{
	/// <summary>
	/// A native string: one pointer to its characters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CStringT { }

	/// <summary>
	/// The base layout of a native string, which the string functions take.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CSimpleStringT { }

	internal struct CAtlComModule { }

	internal struct CAtlReleaseManagedClassFactories { }
}

namespace c
{
	internal struct ac { }

	internal struct dx { }

	internal struct x { }
}

namespace f
{
	internal struct __clr_placement_new_t { }
}

namespace tfaux.xml
{
	internal struct Element { }
}

namespace TFlex
{
	internal struct GlobalMemoryPtr { }

	/// <summary>
	/// A registry key: its first 8 bytes hold the native handle.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct RegistryKey { }
}

namespace Layouts
{
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct ScratchBlock16 { }
}

/// <summary>
/// A managed object's root in native memory: its 8 bytes hold a GCHandle.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct gcroot { }

internal struct AFX_CLASSINIT { }

internal struct AFX_MSGMAP { }

internal struct CBreakpoint { }

internal struct CChooseMacroDlg { }

internal struct CComboBox { }

internal struct CDataExchange { }

internal struct CDialog { }

internal struct CEdit { }

internal struct CFormCodeDocument { }

/// <summary>
/// A form's design document: the native stand-in keeps the designer id in its first 4 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CFormDesignDocument { }

internal struct CFormDocumentBase { }

internal struct CMacroDocFrame { }

internal struct CMainFrame { }

internal struct CProjectPropsDlg { }

internal struct CProjectsTree { }

internal struct CRuntimeClass { }

internal struct CTFlexProcessContext { }

internal struct CWnd { }

internal struct CXTPDockingPaneManager { }

internal struct DefaultProject { }

internal struct Forms { }

internal struct Modules { }

internal struct Module { }

internal struct Project { }

internal struct Reference { }

internal struct References { }

internal struct TreeNode { }

internal struct ValueNode { }

internal struct TFlexMacroEditorApp { }

internal struct TFMacroDebugger { }

internal struct MacroDebuggerCallback { }

internal struct HWND__ { }

internal struct HKEY__ { }

internal struct _EXCEPTION_POINTERS { }

internal struct _s__ThrowInfo { }

internal struct Form
{
	internal struct ByteArray { }
}

internal struct MacroCompilerResults
{
	internal struct Error { }
}

/// <summary>
/// The log's severities, lowest first.
/// </summary>
internal enum TFLogSeverity
{
	Debug,
	Info,
	Warning,
	Error
}

internal enum LanguageType { }

/// <summary>
/// The commands that the native half sends to a form designer.
/// </summary>
internal enum DesignerCommands
{
	Delete,
	SelectAll
}
