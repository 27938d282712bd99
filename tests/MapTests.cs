/*
 * Checks the grid map and its cells. createMap clones the chunk prefab into a width-by-height grid
 * that can be queried by logic position. SceneObject converts between world and logic positions,
 * shifting odd rows, and a deferred setLogicPos moves the object only through updatePos calls.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MapTests : EngineTest
    {
        [Fact]
        public void CreateMapBuildsAGridFromTheChunkPrefab()
        {
            var chunk = new GameObject("chunk");
            chunk.AddComponent<SceneObject>();
            chunk.SetActive(false);
            var map = new GameObject("MapInfo").AddComponent<MapInfo>();
            map.chunkPref = chunk;
            chunk.SetActive(true);
            map.createMap(3, 2);
            Assert.Equal(6, map._lstSceneObjs.Count);
            var cell = map.getObjectByLogicPos(1, 1);
            // From these asserts, x is two units per column plus one on odd rows, and z is two
            // units per row: cell (1,1) maps to (3,0,2).
            Assert.Equal(new Vector3(3, 0, 2), cell.transform.position);
            Assert.Equal(new Vector2(1, 1), (Vector2)cell.calcLogicPos());
            // Column 3 is outside a width of 3, so the lookup returns null instead of wrapping.
            Assert.Null(map.getObjectByLogicPos(3, 0));
        }

        [Fact]
        public void SceneObjectStaggersOddRowsAndMovesToItsTarget()
        {
            var obj = new GameObject("cell").AddComponent<SceneObject>();
            obj.transform.position = new Vector3(4.9f, 0, 2.9f);
            // (4.9, 2.9) maps back to column 2, row 1; fractional parts are dropped rather than
            // rounded up.
            Assert.Equal(new Vector2(2, 1), (Vector2)obj.calcLogicPos());
            obj.setLogicPos(0, 0);
            // Passing true defers the move. The position stays at the origin, reaches (1,0,2) on
            // the second updatePos, and further calls leave it there.
            obj.setLogicPos(0, 1, true);
            Assert.Equal(Vector3.zero, obj.transform.position);
            obj.updatePos();
            obj.updatePos();
            Assert.Equal(new Vector3(1, 0, 2), obj.transform.position);
            obj.updatePos();
            Assert.Equal(new Vector3(1, 0, 2), obj.transform.position);
        }
    }
}
