// Stand-in for the Unity engine, only what the game's scripts use: animations, renderers and
// their materials, textures, particles and cameras. Nothing is drawn; the state is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public float length;
    }

    /// <summary>
    /// Keeps each clip's state; playing is the renderer's part and is not modelled.
    /// </summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name))
                    states[name] = new AnimationState();
                return states[name];
            }
        }

        public void Play(string animation)
        {
        }

        public void CrossFade(string animation)
        {
        }

        public void CrossFade(string animation, float fadeLength)
        {
        }

        public void Stop(string name)
        {
        }
    }

    public class Texture : Object
    {
    }

    public class Shader : Object
    {
        static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (!shaders.ContainsKey(name))
                shaders[name] = new Shader { name = name };
            return shaders[name];
        }
    }

    public class Material : Object
    {
        public Shader shader;
    }

    public class Renderer : Behaviour
    {
        public Material[] materials = new Material[0];
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>
        /// The first enabled camera of an active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return System.Array.Find(FindObjectsOfType<Camera>(), c => c.enabled && c.tag == "MainCamera"); }
        }
    }
}
