// Small stand-in replacement of the DragonBones Unity runtime: the armature component, which here
// only plays named placeholder animations for their lengths and raises their events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    /// <summary>
    /// An armature on a GameObject. The animation names and lengths are placeholder data set by
    /// the scene builder; the current animation advances in Update on scaled time, so it only runs
    /// while the object is active and the component enabled.
    /// </summary>
    public class UnityArmatureComponent : MonoBehaviour
    {
        /// <summary>Names of the armature's animations.</summary>
        public string[] animationNameList;
        /// <summary>
        /// Length in seconds of each animation, parallel to animationNameList (1 s when missing).
        /// </summary>
        public float[] animationLengthList;

        // Runtime state, made on first access. It is not serialized, and a copy that does not
        // belong to this component (a clone's field copied from its original) is replaced.
        [NonSerialized]
        private Armature _armature;

        /// <summary>The armature played by this component.</summary>
        public Armature armature
        {
            get
            {
                if (_armature == null || !ReferenceEquals(_armature.proxy, this))
                {
                    _armature = new Armature(this);
                }
                return _armature;
            }
        }

        /// <summary>The armature's animation player.</summary>
        public Animation animation
        {
            get { return armature.animation; }
        }

        /// <summary>Adds a listener for events of that type (EventObject.COMPLETE).</summary>
        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            var listeners = armature.listeners;
            if (!listeners.TryGetValue(type, out var list))
            {
                list = new List<ListenerDelegate<EventObject>>();
                listeners[type] = list;
            }
            list.Add(listener);
        }

        /// <summary>Removes a listener added for that type (one registration of it).</summary>
        public void RemoveDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (armature.listeners.TryGetValue(type, out var list))
            {
                list.Remove(listener);
            }
        }

        /// <summary>
        /// Length in seconds of the named animation: 1 s when it is not listed, has no length or a
        /// length that is not positive.
        /// </summary>
        internal float GetAnimationLength(string name)
        {
            int index = animationNameList == null ? -1 : Array.IndexOf(animationNameList, name);
            if (index >= 0 && animationLengthList != null && index < animationLengthList.Length
                && animationLengthList[index] > 0f)
            {
                return animationLengthList[index];
            }
            return 1f;
        }

        /// <summary>
        /// Calls the listeners of the event's type, on a copy of the list so that they may add or
        /// remove listeners, or play again, from inside the call.
        /// </summary>
        internal void DispatchDBEvent(EventObject eventObject)
        {
            if (armature.listeners.TryGetValue(eventObject.type, out var list))
            {
                foreach (var listener in list.ToArray())
                {
                    listener(eventObject.type, eventObject);
                }
            }
        }

        private void Update()
        {
            animation.AdvanceTime(Time.deltaTime);
        }
    }
}
