/*
 * Pools and drives effect objects. Each play method takes an inactive pooled object from
 * getEffect, or creates and pools a new one. It sets the owner and id, initialises the object with
 * a position mode and the shared root, starts it and adds it to _activeEffects. update advances
 * active effects and drops finished ones. When a dropped or newly mounted effect is a looping
 * buff-height effect of type 2 with an owner, Rearrange spreads that owner's such effects side by
 * side. The owner-based methods stop, pause, resume, show or hide active effects that match an
 * owner id.
 */
using System;
using System.Collections.Generic;
using MonoScript.Entities;
using MonoScript.Framework.Common;
using UnityEngine;

namespace MonoScript.Effect
{
	public class EffectManagerMono
	{
		/// <summary>
		/// Keyed by EffectName; every object created is kept here, active or not, so an object can
		/// sit in both this pool and _activeEffects.
		/// </summary>
		private Dictionary<string, List<EffectObject>> _effectPool = new Dictionary<string, List<EffectObject>>();

		private List<EffectObject> _activeEffects = new List<EffectObject>();

		/// <summary>
		/// Scratch list reused by each Rearrange call to hold the effects that get a slot.
		/// </summary>
		private List<EffectObject> _arrangelist = new List<EffectObject>();

		/// <summary>
		/// Counter for generated ids; stopAll resets it to zero.
		/// </summary>
		private static uint s_effectId = 0u;

		private static uint s_flushReservedNum = 20u;

		public GameObject root;

		public void destroy()
		{
			this._effectPool.Clear();
			this._activeEffects.Clear();
		}

		public void update(float fElapsed)
		{
			EffectObject effectObject = null;
			int count = this._activeEffects.Count;
			int index = 0;
			// The index advances only when nothing was removed; for [A finished, B], A is removed
			// and B, now at index 0, is examined next.
			while (index < count)
			{
				effectObject = this._activeEffects[index];
				if (!effectObject.isActive)
				{
					this._activeEffects.RemoveAt(index);
					count = this._activeEffects.Count;
					// Rearranging after removal lets the owner's remaining effects close the gap.
					if (effectObject.ownerId >= 0 && EffectManagerMono.IsRearrangable(effectObject))
					{
						this.Rearrange(effectObject.ownerId);
					}
				}
				else
				{
					index++;
					effectObject.update(fElapsed);
				}
			}
		}

		public void flushEffectsPool()
		{
			foreach (List<EffectObject> current in this._effectPool.Values)
			{
				// Keeps only the last object for each name and destroys the earlier ones without
				// checking whether they are active.
				while (current.Count > 1)
				{
					current[0].destroy();
					current.RemoveAt(0);
				}
			}
		}

		public EffectObject playParticleOnMount(EffectInfoBridge effData, GameEntityBridge gameEntity = null, int ownerId = -1, int id = -1)
		{
			return this.playParticleOnMountOffset(effData, Vector3.zero, gameEntity, ownerId, id);
		}

		public EffectObject playParticleOnMountOffset(EffectInfoBridge effData, Vector3 offset, GameEntityBridge gameEntity = null, int ownerId = -1, int id = -1)
		{
			// Every negative id is rejected with an error log, so only ids ≥ 0 reach the code
			// below.
			if (id < 0)
			{
				Debug.LogErrorFormat("必须指定有效id", new object[]
				{
					id
				});
				return null;
			}
			EffectObject effect = this.getEffect(effData);
			if (effect != null)
			{
				// FollowPath selects the following mount mode; otherwise the effect sits at the
				// root position.
				EffectPos pos = effData.FollowPath ? EffectPos.FollowPos : EffectPos.RootPos;
				effect.ownerId = ownerId;
				uint effectId = (uint)id;
				if (id == -1)
				{
					effectId = (EffectManagerMono.s_effectId += 1u);
				}
				effect.init(effectId, effData, pos, this.root);
				effect.playParticleOnMount(gameEntity, offset);
				this._activeEffects.Add(effect);
				// Rearranged right after being added, so the new effect takes part in the slot
				// layout.
				if (ownerId >= 0 && EffectManagerMono.IsRearrangable(effect))
				{
					this.Rearrange(ownerId);
				}
			}
			return effect;
		}

		public EffectObject playEffectAtPos(EffectInfoBridge effectData, Vector3 worldPostion, int ownerId = -1, bool transformPos = true, int id = -1)
		{
			if (id < 0)
			{
				Debug.LogErrorFormat("必须指定有效id", new object[]
				{
					id
				});
				return null;
			}
			EffectObject effect = this.getEffect(effectData);
			if (effect != null)
			{
				// World-position effects are never rearranged here, even when they have an owner.
				EffectPos pos = EffectPos.WorldPos;
				effect.ownerId = ownerId;
				uint effectId = (uint)id;
				if (id == -1)
				{
					effectId = (EffectManagerMono.s_effectId += 1u);
				}
				effect.init(effectId, effectData, pos, this.root);
				effect.playParticleAtPos(worldPostion, transformPos);
				this._activeEffects.Add(effect);
			}
			return effect;
		}

		public EffectObject shootEffect2Target(EffectInfoBridge effectData, Vector3 sourcePos, Vector3 targetPos, float flySpeed = 0f, int ownerId = -1, int id = -1)
		{
			if (id < 0)
			{
				Debug.LogErrorFormat("必须指定有效id", new object[]
				{
					id
				});
				return null;
			}
			EffectObject effect = this.getEffect(effectData);
			if (effect != null)
			{
				// FollowPath selects the following shoot mode; otherwise the effect flies straight
				// to the target.
				EffectPos pos = effectData.FollowPath ? EffectPos.ShootFollow : EffectPos.ShootTarget;
				effect.ownerId = ownerId;
				uint effectId = (uint)id;
				if (id == -1)
				{
					effectId = (EffectManagerMono.s_effectId += 1u);
				}
				effect.init(effectId, effectData, pos, this.root);
				effect.shootTarget(sourcePos, targetPos, flySpeed);
				this._activeEffects.Add(effect);
			}
			return effect;
		}

		public EffectObject playTrailEffect(EffectInfoBridge effectData, GameEntityBridge srcEntity, Vector3 offset, GameEntityBridge targetEntity, int id = -1)
		{
			if (id < 0)
			{
				Debug.LogErrorFormat("必须指定有效id", new object[]
				{
					id
				});
				return null;
			}
			EffectObject effect = this.getEffect(effectData);
			if (effect != null)
			{
				// Trail effects have no owner, so a pooled object drops the one it had.
				EffectPos pos = EffectPos.Trail;
				effect.ownerId = -1;
				uint effectId = (uint)id;
				if (id == -1)
				{
					effectId = (EffectManagerMono.s_effectId += 1u);
				}
				effect.init(effectId, effectData, pos, this.root);
				effect.playTrail(srcEntity, offset, targetEntity);
				this._activeEffects.Add(effect);
			}
			return effect;
		}

		public EffectObject playTrailEffectEx(EffectInfoBridge effectData, GameEntityBridge srcEntity, Vector3 offset, GameEntityBridge targetEntity, int id = -1)
		{
			if (id < 0)
			{
				Debug.LogErrorFormat("必须指定有效id", new object[]
				{
					id
				});
				return null;
			}
			EffectObject effect = this.getEffect(effectData);
			if (effect != null)
			{
				EffectPos pos = EffectPos.Trail;
				effect.ownerId = -1;
				uint effectId = (uint)id;
				if (id == -1)
				{
					effectId = (EffectManagerMono.s_effectId += 1u);
				}
				effect.init(effectId, effectData, pos, this.root);
				effect.playTrailEx(srcEntity, offset, targetEntity, true);
				this._activeEffects.Add(effect);
			}
			return effect;
		}

		/// <summary>
		/// Reuse requires an inactive pooled object with the same name whose Animation is the very
		/// same array instance; a different array under the same name creates another pooled
		/// object.
		/// </summary>
		private EffectObject getEffect(EffectInfoBridge effData)
		{
			if (effData == null)
			{
				return null;
			}
			if (!this._effectPool.ContainsKey(effData.EffectName))
			{
				return this.createEffect(effData);
			}
			List<EffectObject> list = this._effectPool[effData.EffectName];
			EffectObject effectObject = null;
			for (int i = 0; i < list.Count; i++)
			{
				EffectObject pooled = list[i];
				if (!pooled.isActive)
				{
					if (pooled.effectData != null && pooled.effectData.Animation == effData.Animation)
					{
						effectObject = pooled;
						break;
					}
				}
			}
			if (effectObject == null)
			{
				effectObject = this.createEffect(effData);
			}
			return effectObject;
		}

		private EffectObject createEffect(EffectInfoBridge effData)
		{
			// The new object joins the pool at once, so later lookups for this name can find it
			// once it becomes inactive.
			EffectObject effectObject = new EffectObject();
			if (!this._effectPool.ContainsKey(effData.EffectName))
			{
				this._effectPool.Add(effData.EffectName, new List<EffectObject>());
			}
			this._effectPool[effData.EffectName].Add(effectObject);
			return effectObject;
		}

		public void stopAll(bool flushPool = false)
		{
			for (int i = 0; i < this._activeEffects.Count; i++)
			{
				this._activeEffects[i].stopParticle();
			}
			if (flushPool)
			{
				this.flushEffectsPool();
			}
			EffectManagerMono.s_effectId = 0u;
		}

		/// <summary>
		/// An owner id of -1 matches trail effects and every effect played without an owner.
		/// </summary>
		public void stopEffectsByOwnerId(int ownerId)
		{
			for (int i = 0; i < this._activeEffects.Count; i++)
			{
				EffectObject effectObject = this._activeEffects[i];
				if (effectObject.ownerId == ownerId)
				{
					if (effectObject.isActive)
					{
						effectObject.stopParticle();
					}
				}
			}
		}

		public void pauseEffectsByOwnerId(int ownerId)
		{
			for (int i = 0; i < this._activeEffects.Count; i++)
			{
				EffectObject effectObject = this._activeEffects[i];
				if (effectObject.ownerId == ownerId)
				{
					if (effectObject.isActive)
					{
						effectObject.pause();
					}
				}
			}
		}

		public void resumeEffectsByOwnerId(int ownerId)
		{
			for (int i = 0; i < this._activeEffects.Count; i++)
			{
				EffectObject effectObject = this._activeEffects[i];
				if (effectObject.ownerId == ownerId)
				{
					if (effectObject.isActive)
					{
						effectObject.resume();
					}
				}
			}
		}

		public void showEffectsByOwnerId(int ownerId)
		{
			for (int i = 0; i < this._activeEffects.Count; i++)
			{
				EffectObject effectObject = this._activeEffects[i];
				if (effectObject.ownerId == ownerId)
				{
					if (effectObject.isActive)
					{
						effectObject.visible = true;
					}
				}
			}
		}

		public void hideEffectsByOwnerId(int ownerId)
		{
			for (int i = 0; i < this._activeEffects.Count; i++)
			{
				EffectObject effectObject = this._activeEffects[i];
				if (effectObject.ownerId == ownerId)
				{
					if (effectObject.isActive)
					{
						effectObject.visible = false;
					}
				}
			}
		}

		/// <summary>
		/// Requires effectData to be set; only looping buff-height effects of type 2 qualify.
		/// </summary>
		public static bool IsRearrangable(EffectObject eff)
		{
			EffectInfoBridge effectData = eff.effectData;
			return effectData.PlayPos == PlayerPosType.BuffHeight && effectData.PlayType == PlayType.Loop && effectData.EffectType == 2;
		}

		/// <summary>
		/// Both null, or the same instance, counts as equal; a null and an empty array also count
		/// as equal, since both lengths are 0.
		/// </summary>
		private bool ArrayEquals(string[] a, string[] b)
		{
			if (a != b)
			{
				int lengthA = (a != null) ? a.Length : 0;
				int lengthB = (b != null) ? b.Length : 0;
				if (lengthA != lengthB)
				{
					return false;
				}
				for (int i = 0; i < lengthA; i++)
				{
					if (a[i] != b[i])
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns whether the effect got a slot. At most 3 slots exist, and an effect whose name
		/// and animation match a slotted effect that is already shown is refused.
		/// </summary>
		private bool AddEffectOnce(List<EffectObject> list, EffectObject eff)
		{
			if (list.Count >= 3)
			{
				return false;
			}
			for (int i = list.Count, j = 0; j < i; j++)
			{
				EffectObject effectObject = list[j];
				if (effectObject.effectData.EffectName == eff.effectData.EffectName && effectObject.dupShow)
				{
					if (this.ArrayEquals(effectObject.effectData.Animation, eff.effectData.Animation))
					{
						return false;
					}
				}
			}
			list.Add(eff);
			return true;
		}

		/// <summary>
		/// Walks the active list from newest to oldest. Effects with BuffShow 0 are always shown at
		/// zero offset and take no slot. Other qualifying effects compete for slots, and effects
		/// that do not qualify are simply marked shown.
		/// </summary>
		public void Rearrange(int ownerId)
		{
			this._arrangelist.Clear();
			float spacing = 0.35f;
			int count = this._activeEffects.Count;
			List<EffectObject> list = this._arrangelist;
			for (int i = count - 1; i >= 0; i--)
			{
				EffectObject effectObject = this._activeEffects[i];
				if (effectObject.ownerId == ownerId)
				{
					if (effectObject.isActive)
					{
						if (EffectManagerMono.IsRearrangable(effectObject))
						{
							if (effectObject.effectData.BuffShow == 0)
							{
								effectObject.dupShow = true;
								effectObject.SetArrangeOffset(Vector3.zero);
							}
							else
							{
								effectObject.dupShow = this.AddEffectOnce(list, effectObject);
							}
						}
						else
						{
							effectObject.dupShow = true;
						}
					}
				}
			}
			count = list.Count;
			for (int i = 0; i < count; i++)
			{
				EffectObject effectObject = list[i];
				// With 3 slotted effects and spacing 0.35, i=0 gets x=0.35, i=1 gets 0 and i=2
				// gets -0.35. The list is newest-first, so the newest effect lands rightmost, and
				// a single effect sits at 0.
				int slot = count - i - 1;
				effectObject.SetArrangeOffset(new Vector3(slot * spacing - (count - 1) * spacing * 0.5f, 0f, 0f));
			}
		}

		public EffectObject getActiveEffWithId(int id)
		{
			// Returns the first active effect with that id, or null.
			return this._activeEffects.Find((EffectObject eff) => eff.Id == id);
		}
	}
}
