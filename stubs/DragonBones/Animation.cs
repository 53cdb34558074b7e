// Small stand-in replacement of the DragonBones Unity runtime: the animation player, which plays
// one named animation at a time for its placeholder length and raises its completion events.
using System.Collections.Generic;

namespace DragonBones
{
    /// <summary>Plays the animations of an armature, one at a time.</summary>
    public class Animation
    {
        private readonly Armature _armature;

        internal Animation(Armature armature)
        {
            _armature = armature;
        }

        /// <summary>Speed of play; 1 is normal speed.</summary>
        public float timeScale = 1f;

        /// <summary>
        /// The state of the animation played last (still set after it completes or is stopped).
        /// </summary>
        public AnimationState lastAnimationState { get; private set; }

        /// <summary>Names of the armature's animations.</summary>
        public List<string> animationNames
        {
            get
            {
                var names = _armature.proxy.animationNameList;
                return names == null ? new List<string>() : new List<string>(names);
            }
        }

        /// <summary>
        /// Plays the named animation from its start in place of the current one (which raises no
        /// event). playTimes &lt;= 0 loops forever; n &gt; 0 plays it n times, then stops it and
        /// raises EventObject.COMPLETE. A name not listed plays for 1 s.
        /// </summary>
        public AnimationState Play(string animationName, int playTimes = -1)
        {
            lastAnimationState = new AnimationState(animationName,
                _armature.proxy.GetAnimationLength(animationName), playTimes);
            return lastAnimationState;
        }

        /// <summary>Stops the current animation without raising an event.</summary>
        public void Stop()
        {
            if (lastAnimationState != null)
            {
                lastAnimationState.isPlaying = false;
            }
        }

        /// <summary>
        /// Advances the playing animation by passedTime times timeScale; after its last play it
        /// stops and raises COMPLETE.
        /// </summary>
        internal void AdvanceTime(float passedTime)
        {
            var state = lastAnimationState;
            if (state == null || !state.isPlaying)
            {
                return;
            }
            state.currentTime += passedTime * timeScale;
            while (state.currentTime >= state.totalTime && state.isPlaying && state == lastAnimationState)
            {
                state.currentTime -= state.totalTime;
                state.currentPlayTimes++;
                bool done = state.playTimes > 0 && state.currentPlayTimes >= state.playTimes;
                if (done)
                {
                    state.currentTime = state.totalTime;
                    state.isPlaying = false;
                }
                if (done)
                {
                    Dispatch(EventObject.COMPLETE, state);
                }
            }
        }

        private void Dispatch(string type, AnimationState state)
        {
            _armature.proxy.DispatchDBEvent(new EventObject
            {
                type = type,
                animationState = state,
                armature = _armature
            });
        }
    }
}
