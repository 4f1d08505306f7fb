// Stand-in for Unity's rendering and animation components: Camera (an orthographic projection, no
// drawing), Canvas, RenderMode, Renderer, SkinnedMeshRenderer, SpriteRenderer and Animator (integer
// parameters, and the state machine behaviours it calls when a state machine is entered).

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first camera of the scene.</summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        private float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

        /// <summary>Pixels from the screen's bottom left; z is the depth from the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit + c.x, (position.y - Screen.height / 2f) / PixelsPerUnit + c.y, c.z + position.z);
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float scaleFactor = 1;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones;
        public Mesh sharedMesh;
        public Material[] sharedMaterials;

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new Material[] { value }; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Behaviour
    {
        private readonly System.Collections.Generic.Dictionary<int, int> integers = new System.Collections.Generic.Dictionary<int, int>();

        /// <summary>The behaviours of the animator's controller.</summary>
        public StateMachineBehaviour[] behaviours;

        /// <summary>The same hash for a name in every run.</summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char ch in name)
                hash = (hash ^ ch) * 16777619;
            return (int)hash;
        }

        public void SetInteger(int id, int value) { integers[id] = value; }

        public int GetInteger(int id) { int value; integers.TryGetValue(id, out value); return value; }

        /// <summary>Enters the named state machine, as the controller does when a transition leads into it.</summary>
        public void EnterStateMachine(string stateMachine)
        {
            foreach (StateMachineBehaviour behaviour in behaviours)
                behaviour.OnStateMachineEnter(this, StringToHash(stateMachine));
        }
    }
}
