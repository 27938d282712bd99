/*
 * Runs one visual effect instance in a Unity scene. It loads a prefab asynchronously and
 * instantiates it under a root object, then plays it at a point, on a mounted entity, as a trail
 * between two entities, or as a projectile flying toward a target. Every play method goes through
 * playParticle, which starts the Spine animation sequence, sums its duration and moves the state
 * to Playing. update then advances time, stops single-play effects once that duration has passed,
 * eases the scale and moves the object according to the position type. init must come first, and a
 * play call made before the asset has loaded finds no object and leaves the effect stopped.
 */
using System;
using System.Diagnostics;
using MonoScript.Common;
using UnityEngine;

namespace MonoScript.Effect
{
    public class EffectObject
    {
        /// <summary>
        /// Lifecycle of one play: None after reset, Playing after playParticle, Pause and Playing
        /// through pause and resume, and Stop after stopParticle.
        /// </summary>
        enum EPlayState : int
        {
            None = 0,
            Start = 1,
            Playing = 2,
            Pause = 3,
            Stop = 4
        }

        private DynamicData _dynData = new DynamicData();

        /// <summary>
        /// Flips the sign of the x scale in onFaceChanged, relative to the facing direction.
        /// </summary>
        private bool _mirror = false;
        private bool _visible = true;
        private bool _dupShow = true;
        /// <summary>
        /// Scale actually applied to the object; updateParticleScale eases it toward the target
        /// _scale.
        /// </summary>
        private float _currentScale = 1.0f;
        private float _scale = 1.0f;

        /// <summary>
        /// Position in _animationSequence; onSpineAnimComplete advances it one entry at a time.
        /// </summary>
        private int _animationIndex = 0;
        private string[] _animationSequence;

        public uint Id;
        /// <summary>
        /// Copied from the mount entity only when the effect data has FollowPath set, otherwise
        /// Unset; onFaceChanged handles every value other than Right the same way.
        /// </summary>
        private MonoScript.Entities.EFaceDirection _face = MonoScript.Entities.EFaceDirection.Unset;
        protected EffectInfoBridge _effectData;

        /// <summary>
        /// Kept so destroy can unsubscribe from a load that has not finished yet.
        /// </summary>
        private UnityFS.UAsset _resAsset;
        private bool _loadState = false;

        /// <summary>
        /// Trail state: the last seen source and mount positions are compared each update to detect
        /// movement, and the offsets are added to them to get the trail's two ends.
        /// </summary>
        protected Vector3 _trailSrcPrevPos = new Vector3();
        protected Vector3 _trailSrcOffset = new Vector3();
        protected Vector3 _arrangeOffset = new Vector3();
        protected Vector3 _mountPosOffset = new Vector3();
        protected Vector3 _mountPrevPos = new Vector3();

        /// <summary>
        /// Written by the position property and applied once, on the next update, through
        /// _posDirty.
        /// </summary>
        protected Vector3 _position = new Vector3();
        /// <summary>
        /// Last graphic-space position given to setPosition; Bullet effects rotate along the step
        /// from it to the new position.
        /// </summary>
        protected Vector3 _prevPosition = new Vector3();

        /// <summary>
        /// Unit direction of bullet travel; it is multiplied by _shootSpeed and the frame time.
        /// </summary>
        private Vector3 _shootDir = new Vector3();

        protected float _timeScale = 1.0f;

        protected int _ownerId = -1;
        protected uint _soundId = 0;
        protected GameObject _effectObj;
        protected GameObject _root;

        protected TrailRenderer _trailRenderer;

        protected Entities.GameEntityBridge _trailSrcEntity;
        protected Entities.GameEntityBridge _mountEntity;

        protected Vector3 _trailTarget;

        protected bool _trailMoveFlag = false;
        protected bool _trailIgnorePositionChange = false;

        protected EffectPos _posType = EffectPos.Screen;
        protected bool _posDirty = false;
        protected bool _isActive = false;

        private float _playTime = 0f;
        private float _shootSpeed = 0f;
        private EPlayState _playState = EPlayState.None;

        protected Spine.AnimationState _aniState = null;
        protected Spine.Unity.SkeletonAnimation _spineComp;

        /// <summary>
        /// Prefab's own localScale captured at load; onFaceChanged multiplies it by the data scale
        /// and _currentScale.
        /// </summary>
        protected Vector3 _originalScale = Vector3.zero;

        /// <summary>
        /// Sum of the Spine animation lengths in the sequence; Single effects stop when _playTime
        /// reaches it.
        /// </summary>
        protected float _duration = 0.0f;

        /// <summary>
        /// Second visibility gate next to visible; the object is shown only while visible, dupShow
        /// and isActive are all true.
        /// </summary>
        public bool dupShow
        {
            get { return _dupShow; }
            set
            {
                if (_dupShow != value)
                {
                    _dupShow = value;
                    onVisibleChanged();
                }
            }
        }

        public bool visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    onVisibleChanged();
                }
            }
        }

        /// <summary>
        /// Recomputes activation from all three flags, so with visible true, dupShow false and
        /// isActive true the object stays hidden. Before the asset loads there is no object and
        /// nothing happens here.
        /// </summary>
        private void onVisibleChanged()
        {
            if (_effectObj != null)
            {
                _effectObj.SetActive(_visible && _dupShow && _isActive);
            }
        }

        /// <summary>
        /// Sets only the target; updateParticleScale eases _currentScale toward it over later
        /// updates.
        /// </summary>
        public float scale
        {
            get { return _scale; }
            set
            {
                if (_scale != value)
                {
                    _scale = value;
                }
            }
        }

        /// <summary>
        /// Bullet and BulletNoRot effects ignore this setter. Without a loaded object the value is
        /// only stored, and onAssetLoaded applies it through onFaceChanged.
        /// </summary>
        public bool mirror
        {
            get { return _mirror; }
            set
            {
                if (_posType == EffectPos.Bullet || _posType == EffectPos.BulletNoRot)
                {
                    return;
                }

                if (_mirror != value)
                {
                    _mirror = value;
                    if (_effectObj != null)
                    {
                        onFaceChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Resets the play state, then either starts an asynchronous load whose completion calls
        /// onAssetLoaded, or, when an object already exists from earlier use, marks it loaded
        /// without reloading. With null effect data nothing is loaded.
        /// </summary>
        public void init(uint instId, EffectInfoBridge effData, EffectPos posType,
            GameObject root)
        {
            Id = instId;

            _root = root;
            _effectData = effData;
            _posType = posType;

            _loadState = false;
            reset();
            {
                if (effData != null)
                {
                    if (null == _effectObj)
                    {
                        _resAsset = UnityFS.ResourceManager.LoadAsset(effData.EffectRes);
                        _resAsset.completed += onAssetLoaded;
                    }
                    else
                    {
                        _loadState = true;
                    }
                }
            }
        }

        /// <summary>
        /// Detaches and destroys the instantiated object, and removes the completion handler so a
        /// load that finishes later no longer calls onAssetLoaded.
        /// </summary>
        public void destroy()
        {
            if (null != _effectObj && null != _effectObj.transform)
            {
                _effectObj.transform.parent = null;
            }

            if (_effectObj != null)
            {
                UnityEngine.Object.Destroy(_effectObj);
                _effectObj = null;
            }

            if (_resAsset != null)
            {
                _resAsset.completed -= onAssetLoaded;
                _resAsset = null;
            }
        }

        /// <summary>
        /// Runs when the load finishes. A failed load is logged and leaves no object, so later play
        /// calls stop at once.
        /// </summary>
        private void onAssetLoaded(UnityFS.UAsset asset)
        {
            if (!_resAsset.isValid || !_resAsset.isLoaded)
            {
                //特效加载失败
                UnityEngine.Debug.LogError(string.Format("特效资源加载失败: {0}", asset.assetPath));
                return;
            }

            _effectObj = UnityEngine.Object.Instantiate(_resAsset.GetObject(null) as GameObject);
            _effectObj.transform.parent = _root.transform;
            _originalScale = _effectObj.transform.localScale;
            // Starts at the target scale, so there is no easing from 1 when the object appears.
            _currentScale = _scale;
            onFaceChanged();


            // Trail effects skip the Spine hookup, so they get no animation state and their
            // duration stays 0.
            if (_posType != EffectPos.Trail)
            {
                var spineComp = _effectObj.GetComponent<Spine.Unity.SkeletonAnimation>();
                if (null != spineComp && null != spineComp.state)
                {
                    _spineComp = spineComp;
                    _aniState = spineComp.AnimationState;
                    spineComp.state.Complete += onSpineAnimComplete;
                }
            }

            _loadState = true;

            // A stop that came in while loading is applied now, hiding the object that was just
            // created.
            if (_playState == EPlayState.Stop)
            {
                stopParticle();
            }
        }

        /// <summary>
        /// Converts the world position to graphic space before applying it. For Bullet effects the
        /// object also turns along the step from the previous position; with no object loaded the
        /// call does nothing.
        /// </summary>
        public void setPosition(Vector3 pos)
        {
            pos = Model.Utilities.worldPos2GraphicPos(pos);

            if (_effectObj != null)
            {
                _effectObj.transform.localPosition = pos;

                if (_posType == EffectPos.Bullet)
                {
                    rotateToFollowDir(_prevPosition, pos);
                }

                _prevPosition = pos;
            }
        }


        /// <summary>
        /// Only projectile types react; every other type returns without changing rotation.
        /// </summary>
        protected void setDirection(Vector3 sourcePos, Vector3 targetPos)
        {
            if (_posType != EffectPos.Bullet && _posType != EffectPos.BulletNoRot)
                return;

            rotateToFollowDir(sourcePos, targetPos);
        }

        /// <summary>
        /// Pause still runs the transform update, so mounted effects keep following their entity,
        /// but time does not advance. None and Stop do nothing.
        /// </summary>
        public void update(float elapsed)
        {
            if (_playState == EPlayState.Pause)
            {
                if (_effectObj != null)
                {
                    updateParticleTransform(elapsed);
                }

                return;
            }

            if (_playState == EPlayState.Playing)
            {
                _playTime += elapsed;

                // For example, with a duration of 1.7 and frames of 0.5, _playTime reaches 2.0 on
                // the fourth frame and the effect stops. A Single effect with duration 0 stops on
                // its first Playing update, while Loop effects are never stopped here.
                if (_effectData.PlayType == PlayType.Single)
                {
                    if (_playTime >= _duration)
                    {
                        stopParticle();
                        return;
                    }
                }

                updateParticleScale(elapsed);

                if (_effectObj != null)
                {
                    updateParticleTransform(elapsed);
                }
                if (_spineComp != null)
                {
                    // Re-applied every frame, which also restores the Spine speed after pause set
                    // it to 0.
                    _spineComp.timeScale = _timeScale;
                }
            }
        }

        /// <summary>
        /// Mathf.Lerp clamps its factor to 0..1. Going from 1 toward 2 with elapsed 0.1 gives 1.1,
        /// then 1.19, and easing ends once the gap is within 0.01. An elapsed value of 1 or more
        /// jumps straight to the target.
        /// </summary>
        protected void updateParticleScale(float elapsed)
        {
            if (_effectObj != null)
            {
                var delta = (_scale - _currentScale);
                if (delta > 0.01f || delta < -0.01f)
                {
                    _currentScale = UnityEngine.Mathf.Lerp(_currentScale, _scale, elapsed);
                    onFaceChanged();
                }
            }
        }

        /// <summary>
        /// Added to the mount position on each update in the mount path only; stopParticle clears
        /// it.
        /// </summary>
        public void SetArrangeOffset(Vector3 p)
        {
            _arrangeOffset = p;
        }

        /// <summary>
        /// Requires a loaded object and effect data. For example, an original x of 1, data Scale 2
        /// and current 1 give 2: facing Right without mirror yields -2, and other facings yield 2,
        /// with mirror reversing either sign.
        /// </summary>
        private void onFaceChanged()
        {
            var scale = _originalScale * _effectData.Scale * _currentScale;

            if (_face == MonoScript.Entities.EFaceDirection.Right)
            {
                scale.x = (_mirror ? 1f : -1f) * Mathf.Abs(scale.x);
            }
            else
            {
                scale.x = (_mirror ? -1f : 1f) * Mathf.Abs(scale.x);
            }

            _effectObj.transform.localScale = scale;
        }

        protected void updateParticleTransform(float elapsed)
        {
            // A pending explicit position wins for exactly one frame and skips the type-specific
            // movement for that frame.
            if (_posDirty)
            {
                _effectObj.transform.localPosition = _position;
                _posDirty = false;
                return;
            }

            if (_posType == EffectPos.BindMount || _posType == EffectPos.BindMountNoRot)
            {
                if (_mountEntity != null)
                {
                    // Mounted effects are placed on the entity every frame, so they follow it;
                    // facing is synced only when FollowPath is set.
                    _effectObj.transform.localPosition = _mountEntity.position + _mountPosOffset + _arrangeOffset;

                    if (checkFollow())
                    {
                        var face = _mountEntity.faceDir;

                        if (_face != face)
                        {
                            _face = face;
                            onFaceChanged();
                        }
                    }
                }
            }
            else if (_posType == EffectPos.Bullet || _posType == EffectPos.BulletNoRot)
            {
                if (_shootSpeed > 0.0f)
                {
                    var pos = _effectObj.transform.localPosition;
                    // For example, direction (1,0,0), speed 5 and elapsed 0.02 move the object 0.1
                    // units. A speed of 0 keeps it still.
                    pos += _shootDir * _shootSpeed * elapsed;
                    _effectObj.transform.localPosition = pos;
                }
            }
            else if (_posType == EffectPos.Trail)
            {
                // Second half of a two-step move: after the trail was cleared at the source,
                // moving to the target draws one segment between the two points.
                if (_trailMoveFlag && _trailRenderer != null)
                {
                    _trailRenderer.transform.localPosition = _trailTarget;
                    _trailMoveFlag = false;
                }

                // With the ignore flag set, the trail keeps its first segment and no longer reacts
                // to either entity moving.
                if (_trailIgnorePositionChange)
                    return;

                bool change = false;

                if (_trailSrcEntity != null && _trailSrcEntity.position != _trailSrcPrevPos)
                {
                    change = true;
                    _trailSrcPrevPos = _trailSrcEntity.position;
                }

                if (_mountEntity != null && _mountEntity.position != _mountPrevPos)
                {
                    change = true;
                    _mountPrevPos = _mountEntity.position;
                }

                // Either end moving restarts the trail from the source; the move to the target
                // happens on the next update.
                if (change)
                {
                    var srcPos = _trailSrcPrevPos + _trailSrcOffset;
                    var mountPos = _mountPrevPos + _mountPosOffset;

                    _trailRenderer.Clear();
                    _trailRenderer.transform.localPosition = srcPos;
                    _trailMoveFlag = true;
                    _trailTarget = mountPos;
                }
            }
        }



        /// <summary>
        /// Shared start for every play method. It does nothing without a loaded object, and a
        /// non-trail effect with an empty sequence logs a warning and returns with the state
        /// unchanged. In both cases the caller sees a non-Playing state and stops the effect.
        /// </summary>
        protected void playParticle()
        {
            if (_effectObj == null)
            {
                return;
            }
            _animationIndex = 0;
            _animationSequence = _effectData.Animation;

            if (_posType == EffectPos.Trail)
            {
                _effectObj.name = string.Format("Eff_C{0}_N{1}_U{2}_O{3}", _effectData.idHex, _effectData.EffectName, Id, _ownerId);
            }
            else
            {
                if (_animationSequence.Length == 0)
                {
                    UnityEngine.Debug.LogWarningFormat("特效没有可播放的动画序列 {0}", _effectData.idHex);
                    return;
                }
                _effectObj.name = string.Format("Eff_S{0}_C{1}_N{2}_U{3}_O{4}", _animationSequence[0], _effectData.idHex, _effectData.EffectName, Id, _ownerId);
            }

            // Resets rotation to the camera tilt; Bullet effects replace the z angle afterwards
            // through rotateToFollowDir.
            _effectObj.transform.localEulerAngles = new Vector3(Model.GlobalDefine.s_cameraRotation, 0, 0);
            // Only None and Stop can start. A repeated call while Playing logs an error but leaves
            // the state Playing, so callers still go on to reposition; a call while paused makes
            // the caller stop the effect.
            if (_playState == EPlayState.None || _playState == EPlayState.Stop)
            {
                _playTime = 0.0f;
                _isActive = true;
                _playState = EPlayState.Playing;
                _duration = 0f;
                // The duration is the sum of the sequence, for example 0.5 + 1.2 = 1.7; names that
                // are not found, or an object without Spine animations, add 0.
                for (int i = 0; _aniState != null && i < _animationSequence.Length; ++i)
                {
                    var animation = _aniState.Data.skeletonData.FindAnimation(_animationSequence[i]);
                    if (animation != null)
                    {
                        _duration += animation.Duration;
                    }
                }
                _playAnimationSequence();

                if (!string.IsNullOrEmpty(_effectData.Audio))
                {
                    _soundId = PluginUtility.playAudio(_effectData.Audio, true);
                }

                // _isActive is now true, so the object becomes visible unless visible or dupShow
                // is false.
                onVisibleChanged();
                _currentScale = _scale;
                onFaceChanged();
            }
            else
            {
                UnityEngine.Debug.LogError(string.Format("特效{0}播放异常, State:{1}", _effectObj.name, _playState));
            }
        }

        /// <summary>
        /// Moves to the next sequence entry when the current one finishes. The last entry never
        /// advances, and for Loop effects its repeated completions do nothing here.
        /// </summary>
        protected void onSpineAnimComplete(Spine.TrackEntry trackEntry)
        {
            if (_animationIndex < _animationSequence.Length - 1)
            {
                ++_animationIndex;
                _playAnimationSequence();
            }
        }

        /// <summary>
        /// Plays the entry at _animationIndex on track 0. An empty name or missing Spine state
        /// plays nothing.
        /// </summary>
        private void _playAnimationSequence()
        {
            if (_animationIndex >= _animationSequence.Length)
            {
                return;
            }
            var anim = _animationSequence[_animationIndex];

            if (_aniState != null && anim != string.Empty)
            {
                // Only the final entry loops, and only for Loop effects. For example, a Loop
                // sequence of three plays the first two once and repeats the third.
                var loop = _animationIndex == _animationSequence.Length - 1 &&
                    _effectData.PlayType == PlayType.Loop;

                try
                {
                    // Setup pose plus zero mixing makes the new animation replace the previous one
                    // without blending. Update(0) and LateUpdate then apply its first frame
                    // immediately instead of on the next engine update.
                    _spineComp.Skeleton.SetToSetupPose();

                    var trackEntry = _aniState.SetAnimation(0, anim, loop);
                    trackEntry.MixTime = 0.0f;
                    trackEntry.MixDuration = 0.0f;
                    trackEntry.MixBlend = Spine.MixBlend.Replace;

                    _spineComp.Update(0);
                    _spineComp.LateUpdate();
                }
                catch (System.Exception e)
                {
                    UnityEngine.Debug.LogErrorFormat("特效播放异常 {0} {1} {2} {3}",
                        _effectData.idHex, _effectData.EffectRes, anim, e);
                }
            }
        }

        private bool checkFollow()
        {
            return _effectData.FollowPath;
        }

        /// <summary>
        /// Plays attached to an entity. A null entity or a failed start stops the effect. The mount
        /// offset is computed once here, so its random part stays fixed while the effect follows
        /// the entity.
        /// </summary>
        public void playParticleOnMount(Entities.GameEntityBridge entity, Vector3 offset)
        {
            playParticle();
            if (_playState != EPlayState.Playing || entity == null)
            {
                stopParticle();
                return;
            }

            _mountEntity = entity;
            _face = checkFollow() && _mountEntity != null ? _mountEntity.faceDir : MonoScript.Entities.EFaceDirection.Unset;
            _mountPosOffset = calcMountLocalOffset(_mountEntity, offset);
            // The arrange offset is not added here; the first update adds it.
            _effectObj.transform.localPosition = _mountEntity.position + _mountPosOffset;
            onFaceChanged();
        }

        /// <summary>
        /// Combines the random offset from the data, the entity's height offset and the caller's
        /// offset, then rotates the sum by the entity mesh's local rotation. For example, (1,0,0)
        /// under a 180 degree turn about y becomes (-1,0,0). The entity must not be null.
        /// </summary>
        private Vector3 calcMountLocalOffset(Entities.GameEntityBridge entity, Vector3 offset)
        {
            Vector3 positionOffset = new Vector3();
            generateRandomOffset(_effectData.XOffset, _effectData.YOffset, _effectData.ZOffset,
                _effectData.Depth, out positionOffset);

            float heightOffset = effectOffsetOnPlayer(entity);
            positionOffset.y += heightOffset;

            positionOffset += offset;

            if (entity.meshGraphic != null)
            {
                Quaternion rotation = entity.meshGraphic.transform.localRotation;
                positionOffset = rotation * positionOffset;
            }

            return positionOffset;
        }

        /// <summary>
        /// With transformPos, the random offset is added in world space and the sum is converted to
        /// graphic space. Without it, pos is taken as already being in graphic space.
        /// </summary>
        public void playParticleAtPos(Vector3 pos, bool transformPos = true)
        {
            playParticle();
            if (_playState != EPlayState.Playing)
            {
                stopParticle();
                return;
            }

            Vector3 positionOffset = new Vector3();
            generateRandomOffset(_effectData.XOffset, _effectData.YOffset, _effectData.ZOffset,
                _effectData.Depth, out positionOffset);

            _effectObj.transform.localPosition = transformPos
                    ? Model.Utilities.worldPos2GraphicPos(pos + positionOffset)
                    : (pos + positionOffset);
        }

        /// <summary>
        /// The ignore flag is set after playTrail, so the first segment is still drawn before
        /// position changes are ignored.
        /// </summary>
        public void playTrailEx(Entities.GameEntityBridge srcEntity, Vector3 offset,
                              Entities.GameEntityBridge targetEntity, bool ignorePositionChange)
        {
            playTrail(srcEntity, offset, targetEntity);
            _trailIgnorePositionChange = ignorePositionChange;
        }

        /// <summary>
        /// Draws a trail from the source entity to the target entity; both must be non-null. The
        /// source offset is turned by the source mesh's rotation, and the target end gets a random
        /// and height offset but no caller offset. The first segment uses the same two-step move as
        /// update: clear, jump to the source, then move to the target next frame.
        /// </summary>
        public void playTrail(Entities.GameEntityBridge srcEntity, Vector3 offset,
            Entities.GameEntityBridge targetEntity)
        {
            playParticle();
            if (_playState != EPlayState.Playing)
            {
                stopParticle();
                return;
            }

            _trailSrcEntity = srcEntity;

            _trailSrcOffset = offset;
            if (_trailSrcEntity.meshGraphic != null)
            {
                Quaternion rotation = _trailSrcEntity.meshGraphic.transform.localRotation;
                _trailSrcOffset = rotation * offset;
            }

            _trailSrcPrevPos = _trailSrcEntity.position;

            var srcPos = _trailSrcEntity.position + _trailSrcOffset;

            _mountEntity = targetEntity;
            _face = checkFollow() && _mountEntity != null ? _mountEntity.faceDir : MonoScript.Entities.EFaceDirection.Unset;
            _mountPrevPos = _mountEntity.position;

            _mountPosOffset = calcMountLocalOffset(_mountEntity, Vector3.zero);

            var dstPos = _mountEntity.position + _mountPosOffset;
            // A TrailRenderer is added when the prefab has none, so every trail effect ends up
            // with one.
            _trailRenderer = _effectObj.GetComponent<TrailRenderer>();
            if (_trailRenderer == null)
            {
                _trailRenderer = _effectObj.AddComponent<TrailRenderer>();
            }

            _trailRenderer.widthMultiplier = _effectData.TrailWidth;

            _trailRenderer.Clear();
            _trailRenderer.transform.localPosition = srcPos;
            _trailMoveFlag = true;
            _trailTarget = dstPos;
        }

        [IFix.Core.IDTag(0)]
        public void shootTarget(Vector3 sourcePos, Vector3 targetPos, float shootSpeed)
        {
            // Both endpoints are converted to graphic space before the direction is taken. If they
            // are equal, Vector3.Normalize returns zero and the bullet does not move.
            sourcePos = Model.Utilities.worldPos2GraphicPos(sourcePos);
            targetPos = Model.Utilities.worldPos2GraphicPos(targetPos);

            _shootDir = Vector3.Normalize(targetPos - sourcePos);
            _shootSpeed = shootSpeed;

            playParticle();
            if (_playState != EPlayState.Playing)
            {
                stopParticle();
                return;
            }

            _effectObj.transform.localPosition = sourcePos;

            // Only Bullet effects turn toward the target; BulletNoRot keeps the camera-tilt
            // rotation set by playParticle.
            if (_posType == EffectPos.Bullet)
            {
                _prevPosition = sourcePos;
                rotateToFollowDir(sourcePos, targetPos);
            }
        }

        [IFix.Core.IDTag(1)]
        public void shootTarget(Vector3 sourcePos, Entities.GameEntityBridge targetEntity, float shootSpeed)
        {
            // The target is the entity position plus a mount offset with its random and height
            // parts. sourcePos is used as given and combined directly with the entity position,
            // without the conversion the other overload applies.
            Vector3 targetPos = targetEntity.position;
            targetPos += calcMountLocalOffset(targetEntity, Vector3.zero);

            _shootDir = Vector3.Normalize(targetPos - sourcePos);
            _shootSpeed = shootSpeed;

            playParticle();
            if (_playState != EPlayState.Playing)
            {
                stopParticle();
                return;
            }

            _effectObj.transform.localPosition = sourcePos;

            if (_posType == EffectPos.Bullet)
            {
                _prevPosition = sourcePos;
                rotateToFollowDir(sourcePos, targetPos);
            }
        }

        /// <summary>
        /// Returns the entity's base height offset plus the named height parameter chosen by
        /// PlayPos; other PlayPos values add nothing, and a null entity gives 0.
        /// </summary>
        private float effectOffsetOnPlayer(Entities.GameEntityBridge entity)
        {
            float offset = 0.0f;
            if (entity != null)
            {
                offset = entity.heightOffset;

                if (_effectData.PlayPos == PlayerPosType.HurtHeight)
                {
                    offset += entity.dynData.floatParams.getParam("AttackedHeight");
                }
                else if (_effectData.PlayPos == PlayerPosType.TextHeight)
                {
                    offset += entity.dynData.floatParams.getParam("TextHeight");
                }
                else if (_effectData.PlayPos == PlayerPosType.BloodHeight)
                {
                    offset += entity.dynData.floatParams.getParam("BloodHeight");
                }
                else if (_effectData.PlayPos == PlayerPosType.BuffHeight)
                {
                    offset += entity.dynData.floatParams.getParam("BuffHeight");
                }
            }

            return offset;
        }

        /// <summary>
        /// Each axis gets a random value within its parameter's min and max, or 0 when that
        /// parameter is null. A nonzero depth pushes the offset along the main camera's forward
        /// axis; for example, depth 2 with forward (0,0,1) adds 2 to z.
        /// </summary>
        private void generateRandomOffset(RandParam rndX, RandParam rndY, RandParam rndZ,
                                          float depth, out Vector3 pos)
        {
            pos = Vector3.zero;

            if (rndX != null)
            {
                pos.x = UnityEngine.Random.Range(rndX.ParamMin, rndX.ParamMax);
            }
            if (rndY != null)
            {
                pos.y = UnityEngine.Random.Range(rndY.ParamMin, rndY.ParamMax);
            }
            if (rndZ != null)
            {
                pos.z = UnityEngine.Random.Range(rndZ.ParamMin, rndZ.ParamMax);
            }

            if (depth != 0.0f)
            {
                UnityEngine.Debug.LogWarningFormat("特效偏移 {0}", depth);
                pos = pos + UnityEngine.Camera.main.transform.forward * depth;
            }
        }

        /// <summary>
        /// Measures the direction on screen, so the angle matches what the player sees.
        /// Vector3.Angle gives 0 to 180 without a sign, so a downward screen direction is negated:
        /// (0,-1) gives 90, which becomes -90. The x angle stays at the camera tilt.
        /// </summary>
        public void rotateToFollowDir(Vector3 worldFrom, Vector3 worldTo)
        {
            var screenFrom = Camera.main.WorldToScreenPoint(worldFrom);
            var screenTo = Camera.main.WorldToScreenPoint(worldTo);

            var dir = Vector3.Normalize(screenTo - screenFrom);
            var angle = Vector3.Angle(dir, Vector3.right);

            if (dir.y < 0.0f)
            {
                angle = -angle;
            }

            _effectObj.transform.localEulerAngles = new Vector3(Model.GlobalDefine.s_cameraRotation, 0, angle);
        }

        /// <summary>
        /// Restores defaults for a new play, including a target and current scale of 1. Mount and
        /// trail references are left for the play methods and stopParticle to replace.
        /// </summary>
        private void reset()
        {
            _isActive = true;
            _visible = true;
            _dupShow = true;
            _posDirty = false;

            _playTime = 0.0f;
            _mirror = false;
            _timeScale = 1.0f;

            _scale = _currentScale = 1.0f;

            _playState = EPlayState.None;
        }

        /// <summary>
        /// Clears the mount and facing, clears any trail and hides the object. The object is kept,
        /// and playParticle accepts the Stop state, so the instance can be played again.
        /// </summary>
        public void stopParticle()
        {
            _playState = EPlayState.Stop;
            _arrangeOffset = Vector3.zero;

            _mountEntity = null;
            _face = MonoScript.Entities.EFaceDirection.Unset;

            if (_posType == EffectPos.Trail && _trailRenderer != null)
            {
                _trailRenderer.Clear();
            }

            _isActive = false;
            onVisibleChanged();
        }

        private bool checkLoadState()
        {
            return _loadState;
        }

        public bool isActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    onVisibleChanged();
                }
            }
        }

        /// <summary>
        /// The setter only flags the value; the next Playing or Paused update applies it once,
        /// overriding the type-specific movement for that frame.
        /// </summary>
        public Vector3 position
        {
            get { return _position; }
            set
            {
                _position = value;
                _posDirty = true;
            }
        }

        public EffectInfoBridge effectData
        {
            get { return _effectData; }
        }

        /// <summary>
        /// Applied to the Spine component on each Playing update. _playTime still advances by the
        /// raw elapsed time, so the Single stop time does not change with it.
        /// </summary>
        public float timeScale
        {
            get { return _timeScale; }
            set
            {
                _timeScale = value;
            }
        }

        public int ownerId
        {
            get { return _ownerId; }
            set
            {
                _ownerId = value;
            }
        }

        /// <summary>
        /// Freezes the Spine animation with timeScale 0; the transform keeps following through
        /// update.
        /// </summary>
        public void pause()
        {
            _playState = EPlayState.Pause;

            if (_spineComp != null)
            {
                _spineComp.timeScale = 0.0f;
            }
        }

        /// <summary>
        /// Only changes the state; the Spine speed comes back from _timeScale on the next Playing
        /// update.
        /// </summary>
        public void resume()
        {
            _playState = EPlayState.Playing;
        }
    }
}
