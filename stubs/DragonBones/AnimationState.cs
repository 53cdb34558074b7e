// Small stand-in replacement of the DragonBones Unity runtime: the play state of one animation.
namespace DragonBones
{
    /// <summary>One play of a named animation, made by Animation.Play.</summary>
    public class AnimationState
    {
        internal AnimationState(string name, float totalTime, int playTimes)
        {
            this.name = name;
            this.totalTime = totalTime;
            this.playTimes = playTimes;
            isPlaying = true;
        }

        /// <summary>Name of the animation.</summary>
        public string name { get; }

        /// <summary>Length of one play, in seconds.</summary>
        public float totalTime { get; }

        /// <summary>Number of plays asked; 0 or less loops forever.</summary>
        public int playTimes { get; }

        /// <summary>Time into the current play, in seconds.</summary>
        public float currentTime { get; internal set; }

        /// <summary>Number of plays finished.</summary>
        public int currentPlayTimes { get; internal set; }

        /// <summary>
        /// Whether it is advancing (false once stopped or all its plays are done).
        /// </summary>
        public bool isPlaying { get; internal set; }
    }
}
