/*
 * Maps a world position to a drawing position and gives the persistent data path.
 */
using UnityEngine;

namespace Model
{
    public class Utilities
    {
        public Utilities()
        {
        }

        public static Vector3 worldPos2GraphicPos(Vector3 worlPos)
        {
            // The height is rotated about X by the camera pitch and added to the ground point.
            // With pitch 90, (2,3,5) becomes (2,0,5)+(0,0,3)=(2,0,8).
            Vector3 heightOffset = new Vector3(0, worlPos.y, 0);
            Quaternion q = Quaternion.Euler(GlobalDefine.s_cameraRotation, 0, 0);
            heightOffset = q * heightOffset;
            worlPos.y = 0;
            return worlPos + heightOffset;
        } 

        public static string getDataPath()
        {
            return Application.persistentDataPath;
        }
    }
}
