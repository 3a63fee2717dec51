// Stand-in for Unity's light, particle, animation, camera and text asset types: plain state, nothing is rendered.

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animation : Behaviour
    {
        public string lastPlayedClip { get; private set; }

        public bool Play(string animationName)
        {
            lastPlayedClip = animationName;
            // Always true here, even for a name with no clip, where Unity returns false.
            return true;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
