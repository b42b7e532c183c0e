// Stand-in for Unity's animation (Animator, AnimatorStateInfo, AnimationClip), written from the scripts' calls.
// Nothing is animated: an Animator remembers the state it was told to play and reports it finished. Not Unity's code.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public AnimationClip() { }
        // Seconds; clips are made by the host, which sets it.
        public float length { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        // Always at (or past) the end: animations finish at once here.
        public float normalizedTime => 1f;
        public float length => 0f;
        public bool IsName(string name) => name == stateName;
    }

    public class Animator : Behaviour
    {
        internal string stateName = "";

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime) => this.stateName = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { stateName = stateName };
    }
}
