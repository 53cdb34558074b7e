// Small stand-in replacement of the DragonBones Unity runtime: the Unity kind of slot.
namespace DragonBones
{
    /// <summary>The slot of an armature displayed by a UnityArmatureComponent.</summary>
    public class UnitySlot : Slot
    {
        internal UnitySlot(string name) : base(name)
        {
        }
    }
}
