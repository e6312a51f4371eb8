using System;

/// <summary>
/// The editor's managed side: its form designers and the two project maps that the native half
/// keeps, one for the default projects and one for the others.
/// </summary>
internal class TFlexMacroEditor : IDisposable
{
	internal static TFlexMacroEditor Instance { get; private set; }

	internal readonly TFlexFormDesigner.DesignerManager FormDesignerManager;

	internal readonly unsafe std.map* DefaultProjectsMap;

	internal readonly unsafe std.map* ProjectsMap;

	internal unsafe TFlexMacroEditor()
	{
		FormDesignerManager = new TFlexFormDesigner.DesignerManager();
		DefaultProjectsMap = NewProjectMap();
		ProjectsMap = NewProjectMap();
		Instance = this;
	}

	private static unsafe std.map* NewProjectMap()
	{
		// The maps live in native memory, where the native half reads them.
		return Module1.ProjectMapConstruct((std.map*)Module1.@new((ulong)sizeof(std.map)));
	}

	private static unsafe void DeleteProjectMap(std.map* map)
	{
		Module1.TreeDestroy((std._Tree*)map);
		Module1.delete(map, (ulong)sizeof(std.map));
	}

	public unsafe void Dispose()
	{
		// The designers go first, then the maps; a disposed editor is no longer the instance.
		FormDesignerManager.Dispose();
		DeleteProjectMap(DefaultProjectsMap);
		DeleteProjectMap(ProjectsMap);
		Instance = null;
	}
}
