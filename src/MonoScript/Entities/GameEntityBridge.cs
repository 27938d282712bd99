/*
 * Plain holder of an entity's Unity-side state: position, height offset, facing direction, a
 * per-instance DynamicData, two GameObject references for graphics, and an untyped orgObject. No
 * logic runs on assignment; each accessor reads or writes its field directly.
 */
using UnityEngine;
using FairyGUI;
using Model;

//将Game逻辑里的Entity和C#中的Entity做一下粗略区分。
namespace MonoScript.Entities
{
    public class GameEntityBridge
    {
        private Vector3 _pos;
        private float _heightOffset;
        /// <summary>
        /// Starts facing right until faceDir is set.
        /// </summary>
        private EFaceDirection _faceDir = EFaceDirection.FaceRight;
        /// <summary>
        /// Created with each bridge and never replaced, since dynData has no setter, so instances
        /// never share dynamic data.
        /// </summary>
        private Common.DynamicData _dynData = new Common.DynamicData();

        private GameObject _graphicRoot;

        private GameObject _graphicGo;

        private object _orgObject;

        /// <summary>
        /// Read-only property; setPosition is the only way to change the position.
        /// </summary>
        public Vector3 position
        {
            get { return _pos; }
        }

        public void setPosition(Vector3 pos)
        {
            _pos = pos;
        }

        public Common.DynamicData dynData
        {
            get
            {
                return _dynData;
            }
        }

        public EFaceDirection faceDir
        {
            set
            {
                _faceDir = value;
            }
            get
            {
                return _faceDir;
            }
        }

        public float heightOffset
        {
            set
            {
                _heightOffset = value;
            }
            get
            {
                return _heightOffset;
            }
        }

        public GameObject graphicRoot
        {
            set
            {
                _graphicRoot = value;
            }
            get
            {
                return _graphicRoot;
            }
        }

        public GameObject meshGraphic
        {
            set
            {
                _graphicGo = value;
            }
            get
            {
                return _graphicGo;
            }
        }

        public object orgObject
        {
            set
            {
                _orgObject = value;
            }
            get
            {
                return _orgObject;
            }
        }
    }
}
