/*
 * Holds one shared camera rotation constant, 45, fixed at type initialization.
 */
using UnityEngine;

namespace Model
{
    public class GlobalDefine
    {
        public static readonly float s_cameraRotation = 45.0f;
    }
}
