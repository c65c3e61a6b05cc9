// Stand-in for the Unity engine: cameras (plain orthographic ones looking along +z), renderers,
// materials, sprites, fonts, audio and the animator. No renderer and no sound: state only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0)), Vector3.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 pos)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            return transform.position + new Vector3((pos.x - Screen.width / 2f) * unitsPerPixel, (pos.y - Screen.height / 2f) * unitsPerPixel, pos.z);
        }
    }

    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] bool own;

        /// <summary>The renderer's own material: a copy of the shared one, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!own)
                {
                    shared = new Material { name = shared == null ? "Default" : shared.name + " (Instance)", color = shared == null ? Color.white : shared.color };
                    own = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                own = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        [NonSerialized] bool playing;

        /// <summary>
        /// Stays true until Stop is called, since no clip ever plays out; in Unity it turns false
        /// when a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { playing = true; }
    }

    public struct AnimatorStateInfo
    {
        /// <summary>
        /// Always 0 here; in Unity it grows as the current state plays.
        /// </summary>
        public float normalizedTime { get { return 0; } }
        /// <summary>With no controller, the current state matches no name.</summary>
        public bool IsName(string name) { return false; }
    }

    /// <summary>Keeps its parameters; there is no controller to play states.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// A trigger stays set for good, since no transition consumes it as one would in Unity.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        Sprite[] sprites;

        /// <summary>The stand-in's own: an atlas of the given sprites.</summary>
        public SpriteAtlas(params Sprite[] sprites)
        {
            this.sprites = sprites;
        }

        public Sprite GetSprite(string name)
        {
            // Returns the atlas's own sprite; Unity's GetSprite returns a clone of it.
            return sprites.FirstOrDefault(s => s.name == name);
        }
    }
}
