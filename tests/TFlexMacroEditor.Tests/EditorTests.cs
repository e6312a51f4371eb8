/*
 * Tests drive the editor through Module1's bridge functions, the way the native half would. Each
 * test starts a fresh editor and a designer for a new form. It also gets a native design document
 * that holds the designer's id, and that designer is made active. The property grid and toolbox
 * are reached only through their window handles. Dispose ends the editor and frees the document.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using TFlexFormDesigner;
using Xunit;

public unsafe class EditorTests : IDisposable
{
	private readonly FormDesigner designer;

	private readonly System.Windows.Forms.Form form;

	private readonly CFormDesignDocument* document;

	public EditorTests()
	{
		Module1.OnInitTFlexMacroEditor();
		designer = new FormDesigner(TFlexMacroEditor.Instance.FormDesignerManager);
		// A new design selects its form.
		form = (System.Windows.Forms.Form)designer.Selection.PrimarySelection;
		// The document lives in native memory from Module1.@new and is freed in Dispose with the
		// same size.
		document = (CFormDesignDocument*)Module1.@new((ulong)sizeof(CFormDesignDocument));
		Module1.DesignDocumentSetDesignerId(document, designer.Id);
		Module1.ActivateDesigner(designer.Id);
	}

	public void Dispose()
	{
		Module1.OnExitTFlexMacroEditor();
		Module1.delete(document, (ulong)sizeof(CFormDesignDocument));
	}

	private static PropertyGrid Grid
	{
		get { return (PropertyGrid)Control.FromHandle((IntPtr)Module1.GetPropertiesWindowHandle()); }
	}

	[Fact]
	public void ToolboxDoubleClickAddsTheControlAndMarksTheFormModified()
	{
		ListBox toolbox = (ListBox)Control.FromHandle((IntPtr)Module1.GetToolboxWindowHandle());
		toolbox.SelectedItem = typeof(Button);
		// OnDoubleClick is protected, so reflection raises the toolbox's DoubleClick as a user's
		// double-click would; DesignerManager then adds the selected type to the active form.
		typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(toolbox, new object[] { EventArgs.Empty });
		Button button = Assert.IsType<Button>(Assert.Single(form.Controls));
		Assert.Same(button, Grid.SelectedObject);
		Assert.True(Module1.IsFormModified(designer.Id));
		Module1.SetFormModified(designer.Id, false);
		Assert.False(Module1.IsFormModified(designer.Id));
		// An edit of a property, as the grid makes it, is a change too.
		TypeDescriptor.GetProperties(button)["Text"].SetValue(button, "OK");
		Assert.True(Module1.IsFormModified(designer.Id));
		// A new control goes below the ones there, a tall one too.
		designer.AddControl(typeof(ListBox));
		designer.AddControl(typeof(Label));
		// Controls are in the order added: button, listbox, label, so index 2 is the label placed
		// after the listbox.
		Assert.True(form.Controls[2].Top > form.Controls[1].Bottom);
	}

	[Fact]
	public void SelectAllAndDeleteLeaveTheFormAlone()
	{
		designer.AddControl(typeof(Label));
		designer.AddControl(typeof(TextBox));
		Assert.True(Module1.ProcessDesignerCommand(document, DesignerCommands.SelectAll));
		Assert.Equal(2, designer.Selection.SelectionCount);
		Assert.False(designer.Selection.GetComponentSelected(form));
		Assert.True(Module1.ProcessDesignerCommand(document, DesignerCommands.Delete));
		Assert.Empty(form.Controls);
		// Only the form is selected now, so there is nothing to delete.
		Assert.False(Module1.ProcessDesignerCommand(document, DesignerCommands.Delete));
		// A null document is answered with false rather than carried out.
		Assert.False(Module1.ProcessDesignerCommand(null, DesignerCommands.Delete));
	}

	[Fact]
	public void NegativeIdClearsTheActiveDesigner()
	{
		Assert.Same(form, Grid.SelectedObject);
		// An id of -1 leaves no active designer, so the grid is given an empty selection.
		Module1.ActivateDesigner(-1);
		Assert.Null(Grid.SelectedObject);
	}

	[Fact]
	public void DestroyedDesignerIsUnknown()
	{
		Module1.SetFormModified(designer.Id, true);
		// After the destroy, every lookup by the old id fails: the modified flag reads false
		// though it was set, there is no control handle, and commands answer false.
		Module1.DestroyFormDesigner(designer.Id);
		Assert.False(Module1.IsFormModified(designer.Id));
		Assert.True(Module1.GetFormRootComponentControl(designer.Id) == null);
		Assert.False(Module1.ProcessDesignerCommand(document, DesignerCommands.SelectAll));
		Assert.Null(Grid.SelectedObject);
	}

	[Fact]
	public void EditorKeepsTwoProjectMapsUntilItsExit()
	{
		std.map* defaults = Module1.GetProjects(true);
		std.map* projects = Module1.GetProjects(false);
		Assert.True(defaults != null && projects != null && defaults != projects);
		Assert.True(Module1.GetHeadNode((std.SlotAc16*)defaults) != null);
		// Dispose still calls OnExitTFlexMacroEditor again after this test's own call.
		Module1.OnExitTFlexMacroEditor();
		Assert.Null(TFlexMacroEditor.Instance);
	}
}
