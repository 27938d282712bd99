/*
 * Drives EffectManagerMono with a Spine effect written as resource files in the constructor: a
 * skeleton with a 0.5-second start animation and a 1-second loop animation, and a prefab whose
 * SkeletonAnimation points at it. Plays go through the manager's play methods, and Loaded makes
 * sure each play ends up active before any check. Tests then move the entity, call update with
 * chosen time steps or run engine frames. They read the private _effectObj to check position,
 * scale, Spine track and visibility. The last test checks BankObject against the AkSoundEngine
 * bank table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MonoScript.Effect;
using MonoScript.Entities;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EffectTests : ResourceTest
    {
        /// <summary>
        /// The manager's root collects the effect objects; the pool test counts its children.
        /// </summary>
        private readonly EffectManagerMono _manager = new EffectManagerMono { root = new GameObject("effects") };
        private readonly GameEntityBridge _entity = new GameEntityBridge();

        public EffectTests()
        {
            new GameObject("camera").AddComponent<Camera>();
            Write("Assets/fx/fire.json", "{\"skeleton\":{},\"bones\":[{\"name\":\"root\"}],\"animations\":{" +
                "\"start\":{\"bones\":{\"root\":{\"rotate\":[{\"time\":0},{\"time\":0.5,\"angle\":30}]}}}," +
                "\"loop\":{\"slots\":{\"a\":{\"color\":[{\"time\":0.25},{\"time\":1}]}}}}}");
            Write("Assets/fx/fire.prefab", "fire\n  +Spine.Unity.SkeletonAnimation skeletonJson=Assets/fx/fire.json\n");
            // Entity at x 2 with height offset 1 and a BuffHeight of 0.5. The expected positions
            // below are built from these numbers.
            _entity.setPosition(new Vector3(2, 0, 0));
            _entity.heightOffset = 1;
            _entity.dynData.floatParams.setParam("BuffHeight", 0.5f);
        }

        private static EffectInfoBridge Info(PlayType playType = PlayType.Single, bool follow = false, string name = "fire", string[] animation = null)
        {
            // By default an entry plays start then loop once, unfollowed, at scale 1. Tests that
            // need a separate pooled object pass a different name.
            return new EffectInfoBridge { EffectName = name, EffectRes = "Assets/fx/fire.prefab", Animation = animation ?? new[] { "start", "loop" }, Scale = 1, PlayType = playType, FollowPath = follow };
        }

        /// <summary>Plays; a play made while the prefab still loads ends stopped, so it plays again on the loaded object from the pool.</summary>
        private EffectObject Loaded(EffectInfoBridge info, Func<EffectObject> play)
        {
            var effect = play();
            if (!effect.isActive)
            {
                Assert.True(Until(() => Obj(effect) != null));
                // The game updates the manager each frame, which drops the stopped play from its list.
                _manager.update(0);
                Assert.Same(effect, play());
            }
            Assert.True(effect.isActive);
            return effect;
        }

        private static GameObject Obj(EffectObject effect)
        {
            return (GameObject)typeof(EffectObject).GetField("_effectObj", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effect);
        }

        private static void Near(Vector3 expected, Vector3 actual)
        {
            // Compares within a distance of 0.001, so float rounding in the position math does not
            // fail the check.
            Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");
        }

        [Fact]
        public void PlayOnAMountFollowsItAndStopsAfterTheSequence()
        {
            var info = Info(follow: true);
            info.PlayPos = PlayerPosType.BuffHeight;
            // The expected (2, 1.5, 1) matches the entity's x 2, a height of heightOffset 1 plus
            // BuffHeight 0.5, and the offset's z 1. The x scale starts negative and turns positive
            // once faceDir becomes Left.
            var effect = Loaded(info, () => _manager.playParticleOnMountOffset(info, new Vector3(0, 0, 1), _entity, 1, 10));
            var go = Obj(effect);
            Near(new Vector3(2, 1.5f, 1), go.transform.localPosition);
            Assert.True(go.transform.localScale.x < 0);
            var spine = go.GetComponent<SkeletonAnimation>();
            Assert.Equal("start", spine.state.GetCurrent(0).Animation.Name);

            _entity.setPosition(new Vector3(5, 0, 0));
            _entity.faceDir = EFaceDirection.Left;
            // After one update the effect is expected at the entity's new x 5, with the same
            // height and z.
            _manager.update(0.1f);
            Near(new Vector3(5, 1.5f, 1), go.transform.localPosition);
            Assert.True(go.transform.localScale.x > 0);

            // Sixteen frames finish the 0.5-second start animation, so loop plays next. It does
            // not repeat, which is what the test expects for the Single play type.
            EngineLoop.Run(16);
            Assert.Equal("loop", spine.state.GetCurrent(0).Animation.Name);
            Assert.False(spine.state.GetCurrent(0).Loop);
            // Summing the update steps since the play, 0.1 + 1.35 = 1.45 falls short of the 1.5
            // seconds of start plus loop, so the effect is still active. Another 0.06 reaches
            // 1.51, and the effect should stop with its object deactivated.
            _manager.update(1.35f);
            Assert.True(effect.isActive);
            _manager.update(0.06f);
            Assert.False(effect.isActive);
            Assert.False(go.activeSelf);

            var still = Info(follow: false, name: "still");
            var rooted = Loaded(still, () => _manager.playParticleOnMount(still, _entity, 1, 11));
            _entity.faceDir = EFaceDirection.Right;
            _entity.setPosition(new Vector3(6, 0, 0));
            _manager.update(0.1f);
            // The unfollowed effect, played with no offset and no BuffHeight play position, is
            // expected at the entity's new x 6 with height 1.
            Near(new Vector3(6, 1, 0), Obj(rooted).transform.localPosition);
            Assert.True(Obj(rooted).transform.localScale.x > 0);
        }

        [Fact]
        public void LoopEffectLoopsOnlyItsLastEntry()
        {
            var info = Info(PlayType.Loop);
            var effect = Loaded(info, () => _manager.playParticleOnMount(info, _entity, 1, 1));
            var spine = Obj(effect).GetComponent<SkeletonAnimation>();
            // While start plays the entry does not repeat. After 16 frames only the last entry,
            // loop, is expected to repeat, and the effect should still be active on loop after 60
            // more frames and a 10-second update.
            Assert.False(spine.state.GetCurrent(0).Loop);
            EngineLoop.Run(16);
            Assert.True(spine.state.GetCurrent(0).Loop);
            EngineLoop.Run(60);
            _manager.update(10);
            Assert.True(effect.isActive);
            Assert.Equal("loop", spine.state.GetCurrent(0).Animation.Name);
        }

        [Fact]
        public void PlayAtAPositionShootAndTrail()
        {
            var info = Info(PlayType.Loop);
            var atPos = Loaded(info, () => _manager.playEffectAtPos(info, new Vector3(1, 2, 3), -1, true, 1));
            // Position plays are placed through worldPos2GraphicPos. A scale set afterwards is
            // expected in the transform after the next update.
            Near(Model.Utilities.worldPos2GraphicPos(new Vector3(1, 2, 3)), Obj(atPos).transform.localPosition);
            atPos.scale = 2;
            _manager.update(1);
            Assert.Equal(2, Obj(atPos).transform.localScale.y);
            // Played again from the pool, it shows at the scale it starts with.
            atPos.stopParticle();
            _manager.update(0);
            Assert.Same(atPos, _manager.playEffectAtPos(info, new Vector3(1, 2, 3), -1, true, 1));
            Assert.Equal(1, Obj(atPos).transform.localScale.y);

            var shot = Info(PlayType.Loop, follow: true, name: "shot");
            var bullet = Loaded(shot, () => _manager.shootEffect2Target(shot, Vector3.zero, new Vector3(0, -4, 0), 2, -1, 2));
            _manager.update(0.5f);
            // After an update of 0.5 the bullet is expected one unit from the origin toward the
            // target, split evenly between y and z at 0.7071 each, and turned to 270 degrees. The
            // straight play, without FollowPath, keeps rotation 0.
            Near(new Vector3(0, -0.7071f, -0.7071f), Obj(bullet).transform.localPosition);
            Assert.Equal(270, Obj(bullet).transform.localEulerAngles.z, 2);

            var straight = Info(PlayType.Loop, name: "straight");
            var noTurn = Loaded(straight, () => _manager.shootEffect2Target(straight, Vector3.zero, new Vector3(0, -4, 0), 2, -1, 3));
            Assert.Equal(0, Obj(noTurn).transform.localEulerAngles.z, 2);

            var trailInfo = Info(PlayType.Loop, name: "trail");
            trailInfo.TrailWidth = 0.3f;
            _entity.meshGraphic = new GameObject("mesh");
            var target = new GameEntityBridge();
            target.setPosition(new Vector3(4, 0, 0));
            var trail = Loaded(trailInfo, () => _manager.playTrailEffect(trailInfo, _entity, new Vector3(0, 1, 0), target, 4));
            var renderer = Obj(trail).GetComponent<TrailRenderer>();
            Assert.Equal(0.3f, renderer.widthMultiplier);
            // The trail starts at the owner's x 2 plus the offset's y 1. It should reach the
            // target's (4, 0, 0) after one 0.1 update and follow the target to x 7 within two more
            // updates.
            Near(new Vector3(2, 1, 0), renderer.transform.localPosition);
            _manager.update(0.1f);
            Near(new Vector3(4, 0, 0), renderer.transform.localPosition);
            target.setPosition(new Vector3(7, 0, 0));
            _manager.update(0.1f);
            _manager.update(0.1f);
            Near(new Vector3(7, 0, 0), renderer.transform.localPosition);

            // Played for owner 9 and then as a trail again, the pooled object has no owner.
            trail.stopParticle();
            _manager.update(0);
            Assert.Same(trail, _manager.playEffectAtPos(trailInfo, Vector3.zero, 9, true, 5));
            trail.stopParticle();
            _manager.update(0);
            Assert.Same(trail, _manager.playTrailEffect(trailInfo, _entity, new Vector3(0, 1, 0), target, 6));
            _manager.stopEffectsByOwnerId(9);
            Assert.True(trail.isActive);
        }

        [Fact]
        public void TwoPlaysOfOneEntryOneAfterTheOtherBothShow()
        {
            var info = Info();
            var first = Loaded(info, () => _manager.playParticleOnMount(info, _entity, 1, 1));
            // The prefab has loaded, so the second copy shows at once beside the first.
            var second = _manager.playParticleOnMount(info, _entity, 1, 2);
            Assert.True(second.isActive);
            Assert.True(Obj(first).activeSelf && Obj(second).activeSelf);
        }

        [Fact]
        public void PoolReusesStoppedEffectsAndRefusesNegativeIds()
        {
            var info = Info();
            var effect = Loaded(info, () => _manager.playParticleOnMount(info, _entity, 1, 1));
            var other = _manager.playParticleOnMount(info, _entity, 1, 2);
            Assert.NotSame(effect, other);
            // copy has an Animation array equal to info's but separate. The test expects copy not
            // to take the stopped effect while info itself does, after which the new id 4 finds
            // it.
            var copy = Info(animation: info.Animation.ToArray());
            effect.stopParticle();
            Assert.NotSame(effect, _manager.playParticleOnMount(copy, _entity, 1, 3));
            Assert.Same(effect, _manager.playParticleOnMount(info, _entity, 1, 4));
            Assert.Same(effect, _manager.getActiveEffWithId(4));
            // Both play methods are expected to refuse a negative id with null.
            Assert.Null(_manager.playParticleOnMount(info, _entity, 1, -1));
            Assert.Null(_manager.playEffectAtPos(info, Vector3.zero, 1, true, -1));

            // After a flush the root is expected to drop to a single child and stay there for five
            // more frames.
            _manager.flushEffectsPool();
            Assert.True(Until(() => _manager.root.transform.childCount == 1));
            EngineLoop.Run(5);
            Assert.Equal(1, _manager.root.transform.childCount);
        }

        [Fact]
        public void EffectsByOwnerAndBuffLayout()
        {
            // Buff entries play in loop at BuffHeight, with EffectType 2 and BuffShow 1 by
            // default.
            EffectInfoBridge Buff(string name, string[] animation, int buffShow = 1)
            {
                var b = Info(PlayType.Loop, name: name, animation: animation);
                b.PlayPos = PlayerPosType.BuffHeight;
                b.EffectType = 2;
                b.BuffShow = buffShow;
                return b;
            }
            // Runs one small update so the layout is applied. It then returns the x offsets of the
            // shown effects from the entity's x 2, rounded to 0.001 and sorted.
            float[] Offsets(IEnumerable<EffectObject> list)
            {
                _manager.update(0.01f);
                return list.Where(e => e.dupShow).Select(e => (float)Math.Round(Obj(e).transform.localPosition.x - 2, 3)).OrderBy(x => x).ToArray();
            }
            var shared = new[] { "loop" };
            var a = Buff("a", shared);
            var effects = new List<EffectObject> { Loaded(a, () => _manager.playParticleOnMount(a, _entity, 7, 20)) };
            var b = Buff("b", new[] { "start" });
            effects.Add(Loaded(b, () => _manager.playParticleOnMount(b, _entity, 7, 21)));
            // twin has the same name and the same animation array as a. The test expects the
            // earlier a to be hidden and not counted as shown, leaving b and twin at ±0.175, half
            // of the 0.35 spacing.
            var twin = Buff("a", shared);
            effects.Add(Loaded(twin, () => _manager.playParticleOnMount(twin, _entity, 7, 22)));
            Assert.False(effects[0].dupShow);
            Assert.False(Obj(effects[0]).activeSelf);
            Assert.Equal(new[] { -0.175f, 0.175f }, Offsets(effects));

            foreach (var name in new[] { "c", "d" })
            {
                var more = Buff(name, new[] { "start", "loop" });
                effects.Add(Loaded(more, () => _manager.playParticleOnMount(more, _entity, 7, 23 + effects.Count)));
            }
            // With five plays only the last three are expected to show, laid out at -0.35, 0 and
            // 0.35 around the entity.
            Assert.Equal(new[] { false, false, true, true, true }, effects.Select(e => e.dupShow));
            Assert.Equal(new[] { -0.35f, 0f, 0.35f }, Offsets(effects));

            var spine = Obj(effects[3]).GetComponent<SkeletonAnimation>();
            // Pausing owner 7 should freeze the Spine track time over five frames. After resuming
            // and one update, the time should move again.
            _manager.pauseEffectsByOwnerId(7);
            float time = spine.state.GetCurrent(0).TrackTime;
            EngineLoop.Run(5);
            Assert.Equal(time, spine.state.GetCurrent(0).TrackTime);
            _manager.resumeEffectsByOwnerId(7);
            _manager.update(0.01f);
            EngineLoop.Run(5);
            Assert.True(spine.state.GetCurrent(0).TrackTime > time);

            // Hide and show act on the objects' active state. Stopping owner 7 ends all five
            // plays, hidden ones included.
            _manager.hideEffectsByOwnerId(7);
            Assert.False(Obj(effects[3]).activeSelf);
            _manager.showEffectsByOwnerId(7);
            Assert.True(Obj(effects[3]).activeSelf);
            _manager.stopEffectsByOwnerId(7);
            Assert.All(effects, e => Assert.False(e.isActive));
        }

        [Fact]
        public void WwiseBankGetsAnAlignedCopyAndIsFreedOnlyWhenUnloaded()
        {
            var data = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
            var bank = new BankObject();
            // initBankData is expected to register a copy of the data at a 16-byte aligned
            // address. destroy should clear _memObj and unload that bank.
            bank.initBankData(data);
            var (memory, copy) = AkSoundEngine.banks.Values.Last();
            Assert.Equal(0, memory.ToInt64() % 16);
            Assert.Equal(data, copy);
            var memObj = typeof(BankObject).GetField("_memObj", BindingFlags.NonPublic | BindingFlags.Instance);
            bank.destroy();
            Assert.Null(memObj.GetValue(bank));
            Assert.DoesNotContain(AkSoundEngine.banks.Values, b => b.memory == memory);

            var empty = new BankObject();
            // For an empty buffer, _memObj is expected to still be set after destroy.
            empty.initBankData(new byte[0]);
            empty.destroy();
            Assert.NotNull(memObj.GetValue(empty));

            // A bank object dropped without destroy unloads its bank before its memory goes.
            IntPtr dropped = LoadAndDrop(data);
            // Collecting and then waiting for finalizers runs the dropped BankObject's finalizer
            // before the check. The table is read under its own lock because finalizers run on a
            // separate thread.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            lock (AkSoundEngine.banks)
            {
                Assert.DoesNotContain(AkSoundEngine.banks.Values, b => b.memory == dropped);
            }
        }

        /// <summary>
        /// NoInlining keeps the BankObject inside this method's own frame, so the test method holds
        /// no reference to it when the collection runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IntPtr LoadAndDrop(byte[] data)
        {
            new BankObject().initBankData(data);
            return AkSoundEngine.banks.Values.Last().memory;
        }
    }
}
