// A stand-in for the editor's native main frame (an MFC window, which can't run here). It does the
// main frame's part for one form and no more: it hosts the toolbox, the design view and the
// property grid by the handles that Module1 gives, and drives the designer through Module1's bridge
// with a native design document that holds the designer's id.
using System;
using System.Windows.Forms;

internal class HostWindow : System.Windows.Forms.Form
{
	private readonly int designerId;

	private readonly unsafe CFormDesignDocument* document;

	internal unsafe HostWindow(int designerId)
	{
		this.designerId = designerId;
		document = (CFormDesignDocument*)Module1.@new((ulong)sizeof(CFormDesignDocument));
		Module1.DesignDocumentSetDesignerId(document, designerId);
		Text = "Macro editor - form designer";
		Width = 1000;
		Height = 650;
		Control view = Control.FromHandle((IntPtr)Module1.GetFormRootComponentControl(designerId));
		view.Dock = DockStyle.Fill;
		Control properties = Control.FromHandle((IntPtr)Module1.GetPropertiesWindowHandle());
		properties.Dock = DockStyle.Right;
		properties.Width = 280;
		Control toolbox = Control.FromHandle((IntPtr)Module1.GetToolboxWindowHandle());
		toolbox.Dock = DockStyle.Left;
		toolbox.Width = 150;
		MenuStrip menu = new MenuStrip();
		ToolStripMenuItem edit = new ToolStripMenuItem("&Edit");
		edit.DropDownItems.Add("&Delete", null, delegate { Process(DesignerCommands.Delete); });
		edit.DropDownItems.Add("Select &All", null, delegate { Process(DesignerCommands.SelectAll); });
		menu.Items.Add(edit);
		// The fill goes in first, so that it takes what the docked windows leave.
		Controls.AddRange(new Control[] { view, properties, toolbox, menu });
		MainMenuStrip = menu;
	}

	private unsafe void Process(DesignerCommands command)
	{
		Module1.ProcessDesignerCommand(document, command);
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		Module1.ActivateDesigner(designerId);
	}

	protected override unsafe void OnFormClosed(FormClosedEventArgs e)
	{
		// The designer and its document go with the window.
		base.OnFormClosed(e);
		Module1.DestroyFormDesigner(designerId);
		Module1.delete(document, (ulong)sizeof(CFormDesignDocument));
	}
}
