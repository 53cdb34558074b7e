// Small stand-in replacement of the DragonBones Unity runtime: the armature, holding the
// animation player, the slots and the event listeners of one UnityArmatureComponent.
using System.Collections.Generic;

namespace DragonBones
{
    /// <summary>The skeleton played by a UnityArmatureComponent.</summary>
    public class Armature
    {
        private readonly Dictionary<string, Slot> _slots = new Dictionary<string, Slot>();

        /// <summary>Listeners of the component, by event type.</summary>
        internal readonly Dictionary<string, List<ListenerDelegate<EventObject>>> listeners =
            new Dictionary<string, List<ListenerDelegate<EventObject>>>();

        internal Armature(UnityArmatureComponent proxy)
        {
            this.proxy = proxy;
            animation = new Animation(this);
        }

        /// <summary>The component that displays this armature and dispatches its events.</summary>
        public UnityArmatureComponent proxy { get; }

        /// <summary>The animation player.</summary>
        public Animation animation { get; }

        /// <summary>
        /// The slot of that name, made on first request (placeholder armatures have no slot data).
        /// </summary>
        public Slot GetSlot(string name)
        {
            if (!_slots.TryGetValue(name, out var slot))
            {
                slot = new UnitySlot(name);
                _slots[name] = slot;
            }
            return slot;
        }
    }
}
