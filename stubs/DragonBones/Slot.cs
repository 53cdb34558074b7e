// Small stand-in replacement of the DragonBones Unity runtime: a slot of an armature.
namespace DragonBones
{
    /// <summary>A named slot of an armature, showing one of its displays.</summary>
    public abstract class Slot
    {
        protected Slot(string name)
        {
            this.name = name;
        }

        /// <summary>Name of the slot.</summary>
        public string name { get; }

        /// <summary>Index of the display shown (the placeholder keeps the number only).</summary>
        public int displayIndex { get; set; }
    }
}
