// Stand-in for iTween's path component: named paths of nodes placed in a scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void Awake() { paths[pathName.ToLower()] = this; }

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (paths.TryGetValue(requestedName.ToLower(), out path) && path) return path.nodes.ToArray();
		Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
