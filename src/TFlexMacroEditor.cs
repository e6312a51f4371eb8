using System;

/// <summary>
/// The editor's managed side: its form designers and the two project maps that the native half
/// keeps, one for the default projects and one for the others.
/// </summary>
internal class TFlexMacroEditor : IDisposable
{
	internal static TFlexMacroEditor Instance { get; private set; }

	internal readonly TFlexFormDesigner.DesignerManager FormDesignerManager;

	internal readonly unsafe std.SlotAe16* DefaultProjectsMap;

	internal readonly unsafe std.SlotAe16* ProjectsMap;

	internal unsafe TFlexMacroEditor()
	{
		FormDesignerManager = new TFlexFormDesigner.DesignerManager();
		DefaultProjectsMap = NewProjectMap();
		ProjectsMap = NewProjectMap();
		Instance = this;
	}

	private static unsafe std.SlotAe16* NewProjectMap()
	{
		// The maps live in native memory, where the native half reads them.
		return Module1.ProjectMapConstruct((std.SlotAe16*)Module1.@new((ulong)sizeof(std.SlotAe16)));
	}

	private static unsafe void DeleteProjectMap(std.SlotAe16* map)
	{
		Module1.TreeDestroy((std.SlotC16*)map);
		Module1.delete(map, (ulong)sizeof(std.SlotAe16));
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
