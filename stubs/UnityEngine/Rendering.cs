// Stand-in for the Unity engine, which is not on this machine: nothing is drawn; the camera
// projects points, particle systems keep their colour and whether they play, text meshes their text.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A perspective camera with a 60 degree vertical field of view.
    /// </summary>
    public class Camera : Behaviour
    {
        static readonly float focal = Screen.height / 2f / MathF.Tan(MathF.PI / 6f);

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        /// <summary>Pixels from the bottom left, and z the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            return new Vector3(Screen.width / 2f + p.x * focal / p.z, Screen.height / 2f + p.y * focal / p.z, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, (transform.rotation *
            new Vector3((position.x - Screen.width / 2f) / focal, (position.y - Screen.height / 2f) / focal, 1f)).normalized);
    }

    /// <summary>
    /// A particle system; it plays from the start.
    /// </summary>
    public class ParticleSystem : Component
    {
        MinMaxGradient startColor;

        public float time;

        public bool isPlaying { get; private set; } = true;

        public MainModule main => new MainModule(this);

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        /// <summary>No particles are simulated here, so there are none to remove.</summary>
        public void Clear()
        {
        }

        /// <summary>
        /// The main settings, written through to the system.
        /// </summary>
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
        }

        /// <summary>
        /// A colour setting; here always one colour.
        /// </summary>
        public struct MinMaxGradient
        {
            public Color color;

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
        }
    }

    /// <summary>
    /// Text shown in the world.
    /// </summary>
    public class TextMesh : Component
    {
        public string text;
    }
}
