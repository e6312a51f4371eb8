namespace TFlexFormDesigner
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;

	/// <summary>
	/// Keeps the editor's form designers by id, and the two windows that serve the active one: the
	/// property grid, which shows and edits its selection, and the toolbox, which adds controls to
	/// its form.
	/// </summary>
	internal class DesignerManager : IDisposable
	{
		private readonly Dictionary<int, FormDesigner> designers = new Dictionary<int, FormDesigner>();

		private readonly PropertyGrid propertyGrid = new PropertyGrid();

		private readonly ListBox toolbox = new ListBox();

		private int nextId;

		private FormDesigner activeDesigner;

		internal DesignerManager()
		{
			toolbox.DisplayMember = "Name";
			toolbox.Items.AddRange(new object[] { typeof(Label), typeof(TextBox), typeof(Button), typeof(CheckBox), typeof(ComboBox), typeof(ListBox) });
			toolbox.DoubleClick += OnToolboxDoubleClick;
		}

		internal unsafe HWND__* PropertyGridHandle
		{
			get { return (HWND__*)propertyGrid.Handle; }
		}

		internal unsafe HWND__* ToolboxHandle
		{
			get { return (HWND__*)toolbox.Handle; }
		}

		/// <summary>
		/// Gives the designer the next id.
		/// </summary>
		internal int Register(FormDesigner designer)
		{
			designers.Add(nextId, designer);
			return nextId++;
		}

		internal void Unregister(FormDesigner designer)
		{
			designers.Remove(designer.Id);
			if (activeDesigner == designer)
			{
				SetActiveDesigner(null);
			}
		}

		/// <summary>
		/// The designer with this id, or null.
		/// </summary>
		internal FormDesigner GetDesigner(int id)
		{
			FormDesigner designer;
			designers.TryGetValue(id, out designer);
			return designer;
		}

		/// <summary>
		/// Makes the designer the active one, or clears the active designer with null.
		/// </summary>
		internal void SetActiveDesigner(FormDesigner designer)
		{
			if (activeDesigner != null)
			{
				activeDesigner.Selection.SelectionChanged -= OnSelectionChanged;
			}
			activeDesigner = designer;
			if (designer != null)
			{
				designer.Selection.SelectionChanged += OnSelectionChanged;
			}
			OnSelectionChanged(this, EventArgs.Empty);
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// The grid shows the active designer's selection, and shows nothing without one.
			object[] selection = new object[0];
			if (activeDesigner != null)
			{
				ICollection components = activeDesigner.Selection.GetSelectedComponents();
				selection = new object[components.Count];
				components.CopyTo(selection, 0);
			}
			propertyGrid.SelectedObjects = selection;
		}

		private void OnToolboxDoubleClick(object sender, EventArgs e)
		{
			if (activeDesigner != null && toolbox.SelectedItem != null)
			{
				activeDesigner.AddControl((Type)toolbox.SelectedItem);
			}
		}

		public void Dispose()
		{
			// Each designer unregisters itself as it is disposed.
			foreach (FormDesigner designer in new List<FormDesigner>(designers.Values))
			{
				designer.Dispose();
			}
			propertyGrid.Dispose();
			toolbox.Dispose();
		}
	}
}
