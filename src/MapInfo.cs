/*
 * Builds a grid of SceneObjects from a prefab and keeps a registry of the live ones. The registry
 * fills itself: each SceneObject adds itself in OnEnable and removes itself in OnDisable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class MapInfo : MonoBehaviour
{
	public GameObject chunkPref;

	public List<SceneObject> _lstSceneObjs = new List<SceneObject>();

	private static MapInfo _instnce;
	/// <summary>
	/// Lazy accessor: it finds a GameObject named "MapInfo", or creates one, and adds the component
	/// if that object lacks it. Awake also assigns the field, so a scene copy wins once it wakes.
	/// </summary>
	public static MapInfo instnce
	{
		get
		{
			if (null == _instnce)
			{
				GameObject prefab = GameObject.Find("MapInfo");
				if (null == prefab)
				{
					prefab = new GameObject();
					prefab.name = "MapInfo";
				}

				MapInfo comRes = prefab.GetComponent<MapInfo>();
				if (null == comRes)
				{
					comRes = prefab.AddComponent<MapInfo>();
				}
				_instnce = comRes;
			}
			return _instnce;
		}
	}

	void Awake()
	{
		_instnce = this;
	}

	void Update()
	{
	}

	/// <summary>
	/// Creates width × height objects and gives each its grid cell; for width 2 and height 3, cells
	/// (0,0)…(1,2). A null prefab or a prefab lacking SceneObject yields no objects.
	/// </summary>
	public void createMap(int width, int height)
	{
		destroyAllObjects();
		for (int nPosX = 0; nPosX < width; nPosX++)
		{
			for (int nPosY = 0; nPosY < height; nPosY++)
			{
				SceneObject sceObj = createSceneObject();
				if (null != sceObj)
				{
					sceObj.setLogicPos(nPosX, nPosY);
				}
			}
		}
	}

	public SceneObject getObjectByLogicPos(int posX, int posY)
	{
		// Linear scan; the stored position is a float Vector2 compared with ints, so it only
		// matches whole-number cells.
		foreach (SceneObject sceObj in _lstSceneObjs)
		{
			if (sceObj._logicPos.x == posX && sceObj._logicPos.y == posY)
			{
				return sceObj;
			}
		}
		return null;
	}

	public void destroyAllObjects()
	{
		// Clears only the registry list; the GameObjects themselves are not destroyed here.
		while (_lstSceneObjs.Count > 0)
		{
			_lstSceneObjs.RemoveAt(0);
		}
	}

	public void addSceneObject(SceneObject sceObj)
	{
		if (null == sceObj)
		{
			return;
		}
		if (!_lstSceneObjs.Contains(sceObj))
		{
			_lstSceneObjs.Add(sceObj);
		}
	}

	public void removeSceneObject(SceneObject sceObj)
	{
		if (null == sceObj)
		{
			return;
		}
		if (_lstSceneObjs.Contains(sceObj))
		{
			_lstSceneObjs.Remove(sceObj);
		}
	}

	public SceneObject createSceneObject()
	{
		SceneObject sceObj = null;
		if (null != chunkPref)
		{
			sceObj = Instantiate(chunkPref).GetComponent<SceneObject>();
		}
		return sceObj;
	}
}
