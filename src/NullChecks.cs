/// <summary>
/// Null checks that also see a destroyed engine object as null.
/// </summary>
public static class NullChecks
{
	public static bool isNotNull(object obj)
	{
		if (obj is UnityEngine.Object uo) return uo != null;
		return obj != null;
	}
}
