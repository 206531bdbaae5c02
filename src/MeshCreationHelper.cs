/*
 * Builds a standalone mesh from one submesh. Only the vertices its triangles use are copied, along
 * with their UVs and colors, and the triangle indices are renumbered to match.
 */
using System.Collections.Generic;
using UnityEngine;
public static class MeshCreationHelper
{
	public static Mesh CreateMesh(Mesh oldMesh, int subIndex)
	{
		Mesh newMesh = new Mesh();
		List<int> triangles = new List<int>();
		triangles.AddRange(oldMesh.GetTriangles(subIndex));
		List<Vector3> verts = new List<Vector3>();
		List<Vector2> UVs = new List<Vector2>();
		List<Color32> colors = new List<Color32>();
		Dictionary<int, int> triangleMap = new Dictionary<int, int>();
		int index = 0;
		// New indices follow the original vertex order: a submesh using vertices 4, 7 and 9 gets
		// 0, 1 and 2. The uv and colors32 arrays must be as long as vertices.
		for (int i = 0; i < oldMesh.vertices.Length; i++)
		{
			if (triangles.Contains(i))
			{
				verts.Add(oldMesh.vertices[i]);
				UVs.Add(oldMesh.uv[i]);
				colors.Add(oldMesh.colors32[i]);
				triangleMap.Add(i, index);
				index++;
			}
		}
		int[] tris = new int[triangles.Count];
		for (int i = 0; i < tris.Length; i++)
		{
			tris[i] = triangleMap[triangles[i]];
		}
		newMesh.vertices = verts.ToArray();
		newMesh.uv = UVs.ToArray();
		newMesh.triangles = tris;
		newMesh.colors32 = colors.ToArray();
		newMesh.RecalculateBounds();
		newMesh.RecalculateNormals();

		return newMesh;
	}
}
