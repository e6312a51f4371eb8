/*
 * Tests Module1's native-interop helpers through xUnit: severity-filtered logging to the file
 * named by TFLOG_FILE, conversion between ATL.CStringT, std.wstring and .NET strings, character
 * search, attribute matching on an XML element, registry key closing, node ownership and dialog
 * records. NativeString and WideString pin managed text and build native strings from it. Tests
 * release each CStringT they build with StringDestroy.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Layouts;
using Xunit;

public unsafe class NativeTests
{
	/// <summary>
	/// The length is passed explicitly, so text with an embedded NUL such as "a\0b" yields three
	/// characters, not one.
	/// </summary>
	private static ATL.CStringT NativeString(string text)
	{
		ATL.CStringT str;
		fixed (char* chars = text)
		{
			Module1.StringConstruct(&str, chars, text.Length);
		}
		return str;
	}

	private static std.wstring WideString(string text)
	{
		// Starts zeroed, so WideStringAssign is handed an empty string rather than uninitialized
		// memory.
		std.wstring str = default(std.wstring);
		fixed (char* chars = text)
		{
			Module1.WideStringAssign(&str, chars, (ulong)text.Length);
		}
		return str;
	}

	[Fact]
	public void TFLogWritesMessageAndExceptionWhenTheSeverityIsOn()
	{
		string path = Path.GetTempFileName();
		Environment.SetEnvironmentVariable("TFLOG_FILE", path);
		try
		{
			Module1.TFLog(TFLogSeverity.Error, new Exception("X"), "Load failed");
			// Debug is below the default level, Warning.
			Module1.TFLog(TFLogSeverity.Debug, new Exception("Y"), "Hidden");
			// The line has the form "Severity: message: exception"; the Debug call leaves no
			// second line.
			Assert.Equal(new[] { "Error: Load failed: System.Exception: X" }, File.ReadAllLines(path));
		}
		finally
		{
			// Clearing the variable keeps later TFLog calls from writing to the file deleted next.
			Environment.SetEnvironmentVariable("TFLOG_FILE", null);
			File.Delete(path);
		}
	}

	[Fact]
	public void ReadNativeStringGivesTheText()
	{
		ATL.CStringT text = NativeString("Макрос 1");
		ATL.CStringT empty = NativeString("");
		Assert.Equal("Макрос 1", Module1.ReadNativeString(&text));
		Assert.Equal("", Module1.ReadNativeString(&empty));
		Module1.StringDestroy(&text);
		Module1.StringDestroy(&empty);
	}

	[Fact]
	public void AssignNativeStringCopiesEmbeddedNul()
	{
		ATL.CStringT source = NativeString("a\0b");
		// The target starts as the 8-character "old text", so a length of 3 shows that the
		// assignment replaced it rather than appending to it.
		std.wstring target = WideString("old text");
		Module1.AssignNativeString(&target, &source);
		Assert.Equal(3uL, Module1.WideStringLength(&target));
		Assert.Equal("a\0b", new string(Module1.WideStringChars(&target), 0, 3));
		Module1.StringDestroy(&source);
	}

	[Fact]
	public void FindNativeCharFindsTheFirstMatch()
	{
		fixed (char* text = "hello")
		{
			// The first 'l' in "hello" is at index 2, not 3.
			Assert.True(Module1.FindNativeChar(text, 'l') == text + 2);
			Assert.True(Module1.FindNativeChar(text, 'z') == null);
		}
	}

	[Fact]
	public void InvokeElementReaderMatchesTheAttributesText()
	{
		ScratchBlock16 reader;
		std.wstring name = WideString("name");
		std.wstring form = WideString("Form1");
		std.wstring other = WideString("Form2");
		std.wstring missing = WideString("kind");
		// The element stand-in's layout: a pointer to name/text pairs, closed by an empty name.
		fixed (char* attributes = "id\07\0name\0Form1\0\0")
		{
			char* element = attributes;
			// The element's first field is the pointer to the pairs id=7 and name=Form1; "kind" is
			// absent, and Form2 differs from the stored text.
			tfaux.xml.Element* e = (tfaux.xml.Element*)&element;
			Assert.True(Module1.InvokeElementReader(&reader, e, &name, &form));
			Assert.False(Module1.InvokeElementReader(&reader, e, &name, &other));
			Assert.False(Module1.InvokeElementReader(&reader, e, &missing, &form));
		}
	}

	[Fact]
	public void CloseRegistryKeyClosesOnce()
	{
		HKEY__* handle;
		fixed (char* subKey = "Software")
		{
			// HKEY_CURRENT_USER as the Windows headers give it: a LONG, sign-extended to 64 bits.
			Assert.Equal(0, Module1.RegOpenKeyExW((HKEY__*)unchecked((int)0x80000001), subKey, 0, 0x20019, &handle));
		}
		TFlex.RegistryKey key;
		*(long*)&key = (long)handle;
		Module1.CloseRegistryKey(&key);
		Assert.Equal(0L, *(long*)&key);
		// The handle is closed: the registry no longer knows it.
		Assert.Equal(6, Module1.RegCloseKey(handle));
		// A second close on the zeroed key does nothing and leaves it zero.
		Module1.CloseRegistryKey(&key);
		Assert.Equal(0L, *(long*)&key);
	}

	[Fact]
	public void NativeObjectsHoldAndFreeTheirNode()
	{
		// The raw node is later handed to the holder, whose disposal frees it; the iterator and
		// alternate objects only point at it.
		std.SlotK48* node = (std.SlotK48*)Module1.@new((ulong)sizeof(std.SlotK48));
		std.SlotG8 iterator;
		std.SlotO8 alternate;
		Module1.AssignNativeObject(&iterator, node, null);
		Module1.AssignNativeObjectAlt(&alternate, node, null);
		Assert.True(*(std.SlotK48**)&iterator == node && *(std.SlotK48**)&alternate == node);
		// A holder's first 8 bytes are its node, which disposal frees.
		std.SlotM16 holder;
		*(std.SlotK48**)&holder = node;
		Module1.DisposeNativeObject(&holder);
		Assert.True(*(std.SlotK48**)&holder == null);
	}

	[Fact]
	public void DialogRecordsAreTheNativeOnes()
	{
		// The runtime class record begins with a pointer to its ANSI class name.
		Assert.Equal("CDialog", Marshal.PtrToStringAnsi(*(IntPtr*)Module1.GetRuntimeClass()));
		AFX_MSGMAP* map = Module1.GetMessageMapForDialog(null);
		Assert.True(map != null && map == Module1.GetMessageMapForDialog(null));
	}
}
