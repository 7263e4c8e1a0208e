/// <summary>
/// Saved data: every PlayerPrefs key of the project starts with GetKeyProject().
/// </summary>
public static class SaveManager
{
	public static string GetKeyProject()
	{
		return "TornadoArena_";
	}
}
