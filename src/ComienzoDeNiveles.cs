using UnityEngine;

/// <summary>
/// The build index of level 1, from the inspector to a static that LevelButton reads.
/// </summary>
public class ComienzoDeNiveles : MonoBehaviour
{
	public int numeroLevel1;
	public static int numeroLevel1S;

	void Awake()
	{
		numeroLevel1S = numeroLevel1;
	}
}
