/*
 * Keeps a priority-ordered list of input-policy changes and writes the policy of the
 * highest-priority one to CharacterManager.Instance.ActiveInputHandlingPolicy, falling back to a
 * default policy when the list is empty. As a unit controller task, Start and Stop both clear the
 * list and restore the default, and Update removes changes that are flagged as time-limited once
 * their EndTime has been reached. ApplyChange stamps the start time, adds the change, re-sorts by
 * descending priority and recomputes the active change. Cancelling removes entries and recomputes.
 * ActiveChangeUpdated listeners are called after every recompute.
 */
using System;
using System.Collections.Generic;

using SollaRix.Client.Character.InputHandling;

using UnityEngine;

namespace SollaRix.Client.Character.Tasking
{
    public sealed class CharacterControlsManager:IUnitControllerTask
    {
        private readonly List<CharacterControlsChange> _changes=new List<CharacterControlsChange>();
        private CharacterControlsChange _activeChange;
        private IInputHandlingPolicy _defaultInputHandlingPolicy=InputHandlingPolicy.RaidStart;
        public Action<CharacterControlsManager> ActiveChangeUpdated;

        #region TASK ---- METHODS

        void IUnitControllerTask.Start(UnitController unitController)
        {
            _changes.Clear();
            _activeChange=null;
            CharacterManager.Instance.ActiveInputHandlingPolicy=_defaultInputHandlingPolicy;
        }
        void IUnitControllerTask.Update(UnitController unitController)
        {
            float unityTime=Time.time;
            // The loop walks backwards so RemoveAt does not shift entries that have not been
            // checked yet. Each removal recomputes the active change, so listeners can be called
            // several times in one frame.
            for(int i=_changes.Count-1,minIndex=0;i>=minIndex;i--)
            {
                CharacterControlsChange change=_changes[i];
                if(change.OperationTimeLimited && unityTime>=change.EndTime)
                {
                    _changes.RemoveAt(i);
                    UpdateActiveChange();
                }
            }
        }
        void IUnitControllerTask.Stop(UnitController unitController)
        {
            _changes.Clear();
            _activeChange=null;
            CharacterManager.Instance.ActiveInputHandlingPolicy=_defaultInputHandlingPolicy;
        }

        #endregion

        #region PROPERTY ---- ACCESS

        public IInputHandlingPolicy DefaultInputHandlingPolicy
        {
            get{return _defaultInputHandlingPolicy;}
            set
            {
                // Assigning the same instance again does nothing. A new default reaches
                // CharacterManager at once only while no change is active; otherwise the active
                // change's policy keeps precedence until the list empties.
                if(ReferenceEquals(_defaultInputHandlingPolicy,value))return;
                _defaultInputHandlingPolicy=value;
                if(_activeChange==null)
                {
                    CharacterManager.Instance.ActiveInputHandlingPolicy=_defaultInputHandlingPolicy;
                }
            }
        }
        public CharacterControlsChange ActiveChange
        {
            get{return _activeChange;}
        }
        public CharacterControlsChange NextChange
        {
            // This is the second entry in priority order, or null when fewer than two changes are
            // held.
            get{return _changes.Count>=2? _changes[1] : null;}
        }

        #endregion

        #region METHODS ---- ACCESS

        public CharacterControlsChange ApplyChange(IInputHandlingPolicy policy,float operationTime=float.NaN,int priority=0)
        {
            if(policy==null)throw new ArgumentNullException("policy");
            return ApplyChange(new CharacterControlsChange(){OperationTime=operationTime,Policy=policy,Priority=priority});
        }
        /// <summary>
        /// This does the same as ApplyChange but takes priority before operation time, so a
        /// priority can be passed positionally while the time keeps its NaN default.
        /// </summary>
        public CharacterControlsChange ApplyChange0(IInputHandlingPolicy policy,int priority=0,float operationTime=float.NaN)
        {
            if(policy==null)throw new ArgumentNullException("policy");
            return ApplyChange(new CharacterControlsChange(){OperationTime=operationTime,Policy=policy,Priority=priority});
        }
        public CharacterControlsChange ApplyChange(CharacterControlsChange change)
        {
            if(change==null)throw new ArgumentNullException("change");

            // StartTime is taken from Unity's Time.time, the same clock Update compares against
            // EndTime.
            change.StartTime=Time.time;
            _changes.Add(change);
            // List.Sort is not stable, so among changes with equal priority, which one ends up
            // first is not guaranteed.
            _changes.Sort(PriorityComparison);
            UpdateActiveChange();

            return change;
        }
        public CharacterControlsChange IgnoreInput(float ignoreTime=float.NaN,int priority=0)
        {
            // This applies the RaidStart policy, the same one used as the initial default.
            return ApplyChange(InputHandlingPolicy.RaidStart,ignoreTime,priority);
        }
        public CharacterControlsChange InvertInput(float invertTime=float.NaN,int priority=0)
        {
            return ApplyChange(InputHandlingPolicy.InvertInput,invertTime,priority);
        }
        public bool CancelChange(CharacterControlsChange changeToCancel)
        {
            if(changeToCancel==null)throw new ArgumentNullException("changeToCancel");

            // Matching is by reference, and only the first match is removed. It returns false when
            // the change is not held, for example after it has already expired.
            for(int i=0,count=_changes.Count;i<count;i++)
            {
                CharacterControlsChange change=_changes[i];
                if(!ReferenceEquals(change,changeToCancel))continue;
                CancelChange(i);
                return true;
            }

            return false;
        }
        public void CancelAllChanges()
        {
            // Entries are removed without recomputing each time. The single UpdateActiveChange
            // afterwards sees an empty list, restores the default and raises ActiveChangeUpdated
            // once.
            for(int i=_changes.Count-1;i>=0;i--)
            {
                CancelChange(i,false);
            }
            UpdateActiveChange();
            _changes.Clear();
            CharacterManager.Instance.ActiveInputHandlingPolicy=_defaultInputHandlingPolicy;
        }

        #endregion

        #region METHODS

        private void CancelChange(int index,bool updateActiveChange=true)
        {
            if(index<0 || index>_changes.Count)throw new IndexOutOfRangeException();
            _changes.RemoveAt(index);
            // Only callers passing true re-sort and recompute; CancelAllChanges passes false and
            // recomputes once at the end.
            if(updateActiveChange)
            {
                _changes.Sort(PriorityComparison);
                UpdateActiveChange();
            }
        }
        private void UpdateActiveChange()
        {
            // After sorting, index 0 holds the highest priority. The event is raised even when the
            // active change did not actually change.
            if(_changes.Count>0)
            {
                _activeChange=_changes[0];
                CharacterManager.Instance.ActiveInputHandlingPolicy=_activeChange.Policy;
            }
            else
            {
                _activeChange=null;
                CharacterManager.Instance.ActiveInputHandlingPolicy=_defaultInputHandlingPolicy;
            }
            OnActiveChangeUpdated(this);
        }
        private static int PriorityComparison(CharacterControlsChange c1,CharacterControlsChange c2)
        {
            // The arguments are compared in reverse to give descending order; for example,
            // priorities 0 and 5 sort as 5, then 0.
            return c2.Priority.CompareTo(c1.Priority);
        }
        private void OnActiveChangeUpdated(CharacterControlsManager obj)
        {
            // The delegate is copied to a local so the null check and the call use the same value.
            Action<CharacterControlsManager> action=ActiveChangeUpdated;
            if(action!=null)action(obj);
        }

        #endregion
    }
}
