using UnityEngine;

/// <summary>
/// Level streaming checks, handed on to Application's.
/// </summary>
public static class WebGLLevelStreaming
{
	public static bool CanStreamedLevelBeLoaded(int level)
	{
		return Application.CanStreamedLevelBeLoaded(level);
	}

	public static float GetStreamProgressForLevel(int level)
	{
		return Application.GetStreamProgressForLevel(level);
	}
}
