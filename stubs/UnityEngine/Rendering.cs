// Stand-in for UnityEngine's camera, sprites and animation components: nothing is drawn here; they
// keep what they are given, and the camera maps viewport points to the world as an orthographic one.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 9f / 16f;
        public Color backgroundColor;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            var p = transform.position;
            return new Vector3(p.x + (viewport.x - 0.5f) * 2 * orthographicSize * aspect,
                p.y + (viewport.y - 0.5f) * 2 * orthographicSize, p.z + viewport.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AnimationClip : ScriptableObject
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();

        public AnimationClip GetClip(string name) => clips.Find(c => c.name.EndsWith(name));

        public void Play()
        {
        }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer, float normalizedTime)
        {
        }

        public void SetBool(string name, bool value)
        {
        }
    }
}
