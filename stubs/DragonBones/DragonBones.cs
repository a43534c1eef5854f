// Stand-in for the DragonBones plug-in: an armature component whose animation can be played (nothing is drawn headless).
namespace DragonBones
{
    public class UnityArmatureComponent : UnityEngine.MonoBehaviour
    {
        public Armature armature = new Armature();
    }

    public class Armature
    {
        public Animation animation = new Animation();
    }

    public class Animation
    {
        /// <summary>playTimes -1 loops; nothing is drawn headless.</summary>
        public void Play(string animationName, int playTimes = -1) { }
    }
}
