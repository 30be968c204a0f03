// Stand-in for DragonBones' Unity armature: no skeleton is drawn; it keeps the name of the
// animation it plays, its speed, and whether a finite play has completed (after one second of
// animation time per play, i.e. seconds x timeScale).
using UnityEngine;

namespace DragonBones
{
    public class Animation
    {
        float played;
        int playTimes;

        public float timeScale = 1;
        public string lastAnimationName { get; private set; }
        public bool isCompleted => playTimes > 0 && played >= playTimes;

        /// <summary>playTimes of 0 or less loops.</summary>
        public void Play(string animationName, int playTimes = -1)
        {
            lastAnimationName = animationName;
            this.playTimes = playTimes;
            played = 0;
        }

        internal void Advance(float seconds) => played += seconds * timeScale;
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public Animation animation { get; } = new Animation();

        void Update() => animation.Advance(Time.deltaTime);
    }
}
