/*
 * Holds the effects currently running on one unit controller, drives them every frame, and keeps a
 * list of effect types that may not be applied. Apply activates an effect against the controller
 * captured in Start and stores it once, subscribing to its Elapsed event so the effect drops
 * itself from the list; Discard interrupts and removes it. Update runs Start lazily if no
 * controller is held, then updates each effect, logging any exception so the remaining effects
 * still run that frame. Stop only forgets the controller, so stored effects survive and are
 * activated again by the next Start. Generic helpers find, test, enumerate, create or discard
 * effects by type.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Extensions;

using UnityEngine;

using Object=UnityEngine.Object;

namespace SollaRix.Client.Character.Tasking.Effects
{
    public sealed class UnitEffectsManager:IUnitControllerTask
    {
        private UnitController _unitController;
        private readonly List<IUnitEffect> _effects=new List<IUnitEffect>();
        private readonly List<Type> _blockedEffects=new List<Type>();

        /// <summary>
        /// Raised when Apply stores a new effect, after activating it.
        /// </summary>
        public event Action<IUnitEffect> Applied;

        #region TASK ---- METHODS

        void IUnitControllerTask.Start(UnitController unitController)
        {
            _unitController=unitController;
            // Every stored effect is activated again, which covers effects kept across a Stop and
            // Start.
            for(int i=0,count=_effects.Count;i<count;i++)
            {
                _effects[i].Activate(unitController);
            }
        }
        void IUnitControllerTask.Update(UnitController unitController)
        {
            if(_unitController==null)
            {
                ((IUnitControllerTask)this).Start(unitController);
            }
            // Count is read on every pass, so an effect removed during the loop does not push the
            // index past the end.
            for(int i=0;i<_effects.Count;i++)
            {
                IUnitEffect effect=_effects[i];
                try
                {
                    effect.Update(_unitController);
                }
                catch(Exception e)
                {
                    Debug.LogException(e,unitController);
                }
            }
        }
        void IUnitControllerTask.Stop(UnitController unitController)
        {
            _unitController=null;
        }

        #endregion

        #region METHODS

        public void Apply(IUnitEffect effect)
        {
            // A blocked type is ignored silently. Without a controller (before Start or after
            // Stop) the effect is neither activated nor stored.
            if(isBlocked(effect))
            {
                return;
            }
            if(effect==null)throw new ArgumentNullException("effect");
            if(_unitController==null) return;

            // Activate runs even for an instance that is already stored, so re-applying it
            // activates it again without adding a duplicate or a second Elapsed subscription.
            effect.Activate(_unitController);
            if(!_effects.Contains(effect))
            {
                _effects.Add(effect);
                effect.Elapsed+=EffectOnElapsed;
                Applied.SafeInvoke(effect);
            }
        }
        public bool Discard(IUnitEffect effect)
        {
            // With no controller this returns false even if the effect is in the list, and nothing
            // is interrupted.
            if(_unitController==null)return false;
            for(int i=0,count=_effects.Count;i<count;i++)
            {
                IUnitEffect unitEffect=_effects[i];
                if(!ReferenceEquals(unitEffect,effect))continue;
                unitEffect.Interrupt(_unitController);
                _effects.RemoveAt(i);
                return true;
            }
            return false;
        }

        public void Block<TEffect>(bool discard)
            where TEffect:IUnitEffect
        {
            // The same type can be added more than once. Release removes one occurrence per call,
            // so a type blocked twice stays blocked until it is released twice.
            _blockedEffects.Add(typeof(TEffect));
            if(discard) this.Discard<TEffect>();
        }
        public bool isBlocked(IUnitEffect effect)
        {
            foreach (Type type in _blockedEffects)
            {
                // Matching is on the exact runtime type, so subclasses of a blocked type are still
                // accepted.
                if (type==effect.GetType())
                {
                    return true;
                }
            }
            return false;
        }
        public void Release<TEffect>()
            where TEffect : IUnitEffect
        {
            _blockedEffects.Remove(typeof(TEffect));
        }

        public void Discard<TEffect>()
            where TEffect:IUnitEffect
        {
            int i=0;
            // The index advances only when an entry is skipped or Discard fails. A successful
            // Discard removes the entry at i, moving the next one into i; the increment after a
            // failure (no controller) keeps the loop from repeating forever.
            while(i<_effects.Count)
            {
                IUnitEffect effect=_effects[i];
                if(!(effect is TEffect))
                {
                    i++; continue;
                }
                if(!Discard(effect))i++;
            }
        }
        public void DiscardAll()
        {
            // The list is copied first because Discard removes entries from it. The final Clear
            // empties the list even when Discard returned false for lack of a controller, in which
            // case no effect was interrupted.
            IUnitEffect[] effects=_effects.ToArray();
            for(int i=0,count=effects.Length;i<count;i++)
            {
                IUnitEffect effect=effects[i];
                Discard(effect);
            }
            _effects.Clear();
        }

        public TEffect Find<TEffect>(Predicate<TEffect> filter=null)
            where TEffect:IUnitEffect
        {
            // Effects are searched in insertion order and the first match is returned, or
            // default(TEffect) (null for reference types) if none matches.
            for(int i=0,count=_effects.Count;i<count;i++)
            {
                IUnitEffect effect=_effects[i];
                if(!(effect is TEffect))continue;
                TEffect typedEffect=(TEffect)effect;
                if(filter!=null && !filter(typedEffect))continue;                
                return typedEffect;
            }
            return default(TEffect);
        }
        public bool Have<TEffect>()
            where TEffect:IUnitEffect
        {
            for(int i=0,count=_effects.Count;i<count;i++)
            {
                if(_effects[i] is TEffect)
                {
                    return true;
                }
            }
            return false;
        }
        public bool Any<TEffect>(Predicate<TEffect> filter=null)
            where TEffect:IUnitEffect
        {
            if(filter==null)
            {
                // With no filter this is true if any effect of type TEffect exists.
                return Have<TEffect>();
            }

            for(int i=0,count=_effects.Count;i<count;i++)
            {
                IUnitEffect effect=_effects[i];
                if(!(effect is TEffect))continue;
                TEffect typedEffect=(TEffect)effect;
                if(filter(typedEffect))
                {
                    return true;
                }
            }
            return false;
        }
        public TEffect Create<TEffect>(bool singleton=true)
            where TEffect:class,IUnitEffect,new()
        {
            // With singleton set, every existing TEffect is discarded first. The new instance is
            // neither activated nor stored until it is passed to Apply.
            if(singleton)
            {
                this.Discard<TEffect>();
            }
            return new TEffect();
        }
        public IEnumerable<TEffect> Enumerate<TEffect>(Predicate<TEffect> filter=null)
            where TEffect:IUnitEffect
        {
            // This is an iterator, so the type test and the filter run lazily while the caller
            // enumerates, not when Enumerate is called.
            if(filter==null)
            {
                filter=AnyWillGo;
            }
            for(int i=0,count=_effects.Count;i<count;i++)
            {
                IUnitEffect effect=_effects[i];
                if(!(effect is TEffect && filter((TEffect)effect)))
                {
                    continue;
                }
                yield return (TEffect)effect;
            }
        }

        #endregion

        #region MEMBER ---- EVENT HANDLERS

        private void EffectOnElapsed(IUnitEffect unitEffect)
        {
            // An elapsed effect leaves the list without Interrupt being called, unlike Discard.
            _effects.Remove(unitEffect);
        }
        private static bool AnyWillGo<TEffect>(TEffect effect)
        {
            return true;
        }

        #endregion


        public Mechanics.TrapEffects.General.ElectroshockerEffect AddElectroshockerEffect(float damage, float fadeIn, float fadeOut)
        {
            // Create discards any existing electroshocker effect first. The float damage is
            // truncated by the int cast, so 7.9 becomes 7. If the type is blocked or no controller
            // is held, the returned effect is not stored.
            Mechanics.TrapEffects.General.ElectroshockerEffect currentElectroshockerEffect
                = Create<Mechanics.TrapEffects.General.ElectroshockerEffect>();
            currentElectroshockerEffect.Damage = (int)damage;
            currentElectroshockerEffect.EffectFadeInDuration = fadeIn;
            currentElectroshockerEffect.EffectFadeOutDuration = fadeOut;
            Apply(currentElectroshockerEffect);

            return currentElectroshockerEffect;
        }
    }
}
