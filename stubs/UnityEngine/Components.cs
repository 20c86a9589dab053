// Stand-in for the Unity engine: camera, animator, audio, text and art, as the scripts call them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The camera on the object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.objects.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>(); }
        }
    }

    /// <summary>Keeps the parameters set; the clip that a trigger starts may send an animation event.</summary>
    public class Animator : Behaviour
    {
        /// <summary>Every parameter set so far; a trigger stays set, as no state machine takes it back.</summary>
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        private readonly Dictionary<string, (string method, float delay)> clipEvents = new Dictionary<string, (string, float)>();

        /// <summary>The clip that the trigger starts calls the method on this object's scripts after the delay, as the scene sets it.</summary>
        public void SetClipEvent(string trigger, string methodName, float delay)
        {
            clipEvents[trigger] = (methodName, delay);
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            if (clipEvents.TryGetValue(name, out (string method, float delay) e))
            {
                Engine.Schedule(e.delay, gameObject, () => SendMessage(e.method));
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Sounds a clip by writing its name to the console.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            System.Console.WriteLine("sound: " + clip.name);
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class Sprite : Object
    {
    }
}
