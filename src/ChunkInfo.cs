/*
 * Component that only stores an integer 3D coordinate on its GameObject.
 */
using UnityEngine;

class ChunkInfo : MonoBehaviour
{
	public Vector3Int coord;
}
