using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rider and quad skins, on the main camera. Rider skin 12 and quad skin 9 are the exclusive ones.
/// </summary>
public class Colors_Textures : MonoBehaviour
{
	public List<Texture> Tex_Player = new List<Texture>();
	public List<Texture> Col_ATV = new List<Texture>();
}
