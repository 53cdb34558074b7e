// Small stand-in replacement of the DragonBones Unity runtime: the clock type named by
// IAnimatable. Here each UnityArmatureComponent advances itself in its own Update.
namespace DragonBones
{
    /// <summary>
    /// Clock that advances animatable objects; unused by this stand-in's armatures.
    /// </summary>
    public class WorldClock
    {
    }
}
