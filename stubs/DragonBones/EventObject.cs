// Small stand-in replacement of the DragonBones Unity runtime: the event handed to the listeners
// added with UnityArmatureComponent.AddDBEventListener.
namespace DragonBones
{
    /// <summary>An animation event.</summary>
    public class EventObject
    {
        /// <summary>Raised once an animation has played all its asked plays.</summary>
        public const string COMPLETE = "complete";

        /// <summary>Event type.</summary>
        public string type;
        /// <summary>State of the animation that raised it.</summary>
        public AnimationState animationState;
        /// <summary>Armature that raised it.</summary>
        public Armature armature;
    }
}
