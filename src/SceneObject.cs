/*
 * A grid cell object on a staggered layout: cells are 2 units square and odd rows are shifted half
 * a cell along x. It registers itself with MapInfo while enabled and can jump to its cell or move
 * there over several updatePos calls.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class SceneObject : MonoBehaviour
{
	public static SceneObject selectObject;

	private float _speed;

	private float GRID_WIDTH = 2;

	private float GRID_HEIGHT = 2;

	private Vector3 _targetPos = new Vector3(-999, -999, -999);

	public Vector2 _logicPos = new Vector2();

	void Start()
	{
		
	}
	
	void Update()
	{
	}

	void OnDestroy()
	{
	}

	void OnEnable()
	{
		MapInfo.instnce.addSceneObject(this);
	}

	void OnDisable()
	{
		MapInfo.instnce.removeSceneObject(this);
	}

	public void updatePos()
	{
		// positiveInfinity marks "no move pending"; it is set once the object arrives.
		if (!_targetPos.Equals(Vector3.positiveInfinity))
		{
			if (Vector3.Distance(transform.position, _targetPos) <= 0.01)
			{
				transform.position = _targetPos;
				_targetPos = Vector3.positiveInfinity;
				selectObject = null;
			}
			else
			{
				transform.position = Vector3.Lerp(transform.position, _targetPos, _speed);
			}
		}
	}

	public Vector2 calcLogicPos()
	{
		Vector2 pos = new Vector2();
		int logicX = 0;
		int logicZ = 0;
		float baseZ = 0;
		float newZ = calcPos(baseZ, transform.position.z, GRID_HEIGHT, out logicZ);
		// Abs is needed because -1 % 2 is -1 in C#, so negative odd rows also get the half-cell
		// shift.
		baseZ = (Mathf.Abs(logicZ) % 2) == 1 ? GRID_WIDTH * 0.5f : 0;
		float newX = calcPos(baseZ, transform.position.x, GRID_WIDTH, out logicX);
		newX += baseZ;

		pos.x = logicX;
		pos.y = logicZ;

		return pos;
	}

	public void setLogicPos(int posX, int posY, bool moveAni = false)
	{
		_logicPos.x = posX;
		_logicPos.y = posY;
		updateLogicPos(moveAni);
	}

	private void updateLogicPos(bool moveAni = false)
	{
		Vector3 temPos = new Vector3();
		// Cell (1,1) maps to x = 2 + 1 = 3, z = 2; cell (1,0) maps to x = 2, z = 0.
		temPos.z = GRID_HEIGHT * _logicPos.y;
		temPos.x = GRID_WIDTH * _logicPos.x;
		if (Mathf.Abs(_logicPos.y) % 2 == 1)
		{
			temPos.x += GRID_WIDTH * 0.5f;
		}
		if (moveAni)
		{
			_targetPos = temPos;
			// Used as Lerp's t, which Unity clamps to [0,1], so a move of 1 unit or more finishes
			// in one updatePos call.
			_speed = Vector3.Distance(transform.position, _targetPos) / 1.0f;
		}
		else
		{
			transform.position = temPos;
		}
	}

	/// <summary>
	/// Rounds to the nearest grid line: fpos 3.2 with width 2 gives floor 1, distances 1.2 and 0.8,
	/// so gridPos 2 and result 4. Ties go to the lower line.
	/// </summary>
	private float calcPos(float fBasePos, float fpos, float gridWidth, out int gridPos)
	{
		float z = Mathf.Floor(((fpos - fBasePos) / gridWidth));
		float offsetLeft = Mathf.Abs(z * gridWidth - (fpos - fBasePos));
		float offsetRight = ((z + 1) * gridWidth - (fpos - fBasePos));
		if (offsetLeft > offsetRight)
		{
			gridPos = (int)z + 1;
			z = (z + 1) * gridWidth;
		}
		else
		{
			gridPos = (int)z;
			z = z * gridWidth;
		}
		return z;
	}
}
