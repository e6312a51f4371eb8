namespace TFlexFormDesigner
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms;

	/// <summary>
	/// Designs a new form on a design surface. It registers with its manager, which gives it its id,
	/// and notes every change to the form in Modified.
	/// </summary>
	internal class FormDesigner : IDisposable
	{
		private readonly DesignerManager manager;

		private readonly DesignSurface surface = new DesignSurface(typeof(Form));

		private readonly IDesignerHost host;

		internal readonly ISelectionService Selection;

		internal readonly int Id;

		internal bool Modified;

		internal FormDesigner(DesignerManager manager)
		{
			this.manager = manager;
			host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			Selection = (ISelectionService)surface.GetService(typeof(ISelectionService));
			// The surface has loaded the form by now, so only later changes count.
			IComponentChangeService changes = (IComponentChangeService)surface.GetService(typeof(IComponentChangeService));
			changes.ComponentChanged += delegate { Modified = true; };
			changes.ComponentAdded += delegate { Modified = true; };
			changes.ComponentRemoved += delegate { Modified = true; };
			changes.ComponentRename += delegate { Modified = true; };
			Id = manager.Register(this);
		}

		internal unsafe HWND__* RootComponentControlHandle
		{
			get { return (HWND__*)((Control)surface.View).Handle; }
		}

		internal void SetActive()
		{
			manager.SetActiveDesigner(this);
		}

		/// <summary>
		/// Puts a new control of this type on the form, below the ones there, and selects it.
		/// </summary>
		internal void AddControl(Type type)
		{
			// The name is the type's, in camel case, with the first number that no component has.
			Form form = (Form)host.RootComponent;
			string prefix = char.ToLower(type.Name[0]) + type.Name.Substring(1);
			int number = 1;
			while (host.Container.Components[prefix + number] != null)
			{
				number++;
			}
			string name = prefix + number;
			Control control = (Control)host.CreateComponent(type, name);
			control.Text = name;
			// It goes below the lowest control there, tall or moved, so that it covers none.
			int top = 8;
			foreach (Control existing in form.Controls)
			{
				top = Math.Max(top, existing.Bottom + 8);
			}
			control.Top = top;
			control.Left = 8;
			form.Controls.Add(control);
			Selection.SetSelectedComponents(new object[] { control }, SelectionTypes.Replace);
		}

		/// <summary>
		/// Carries out the command, and answers whether it did.
		/// </summary>
		internal bool ProcessFormDesignerCommand(DesignerCommands command)
		{
			switch (command)
			{
				case DesignerCommands.Delete:
					// The form itself is never deleted; with nothing else selected there is nothing to do.
					ArrayList selected = new ArrayList(Selection.GetSelectedComponents());
					selected.Remove(host.RootComponent);
					if (selected.Count == 0)
					{
						return false;
					}
					foreach (IComponent component in selected)
					{
						host.DestroyComponent(component);
					}
					Selection.SetSelectedComponents(new object[] { host.RootComponent }, SelectionTypes.Replace);
					return true;
				case DesignerCommands.SelectAll:
					ArrayList components = new ArrayList(host.Container.Components);
					components.Remove(host.RootComponent);
					Selection.SetSelectedComponents(components, SelectionTypes.Replace);
					return true;
				default:
					return false;
			}
		}

		public void Dispose()
		{
			manager.Unregister(this);
			surface.Dispose();
		}
	}
}
