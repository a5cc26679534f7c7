// Stand-in for the Unity engine: resources, the camera, colliders and rays, audio, renderers,
// the log and quitting.
using System;
using System.Buffers.Binary;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; internal set; }

        public int height { get; internal set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/ beside the program: a .png gives a Texture of the picture's size, a
        /// .prefab a blank GameObject template outside the scene; anything else null.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".png"))
            {
                byte[] png = File.ReadAllBytes(file + ".png");
                return new Texture { name = name, width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
            }
            return File.Exists(file + ".prefab") ? new GameObject(name, false) : null;
        }
    }

    public class Camera : Behaviour
    {
        private Matrix4x4? projection;

        public float fieldOfView { get; set; } = 60;

        public float near { get; set; } = 0.3f;

        public float far { get; set; } = 1000;

        /// <summary>The first active camera.</summary>
        public static Camera main
        {
            get
            {
                // Takes the first camera found, whatever its tag, while Unity's Camera.main takes
                // the first enabled camera tagged MainCamera.
                Camera[] cameras = (Camera[])FindObjectsOfType(typeof(Camera));
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        public static Camera mainCamera
        {
            get { return main; }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Matrix4x4 projectionMatrix
        {
            get { return projection ?? Matrix4x4.Perspective(fieldOfView, aspect, near, far); }
            set { projection = value; }
        }

        /// <summary>A ray from the camera through a screen point (pixels, y up).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 direction = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
            // The ray starts at the camera's own position, unlike Unity, where it starts on the
            // near clip plane.
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    public class Collider : Component
    {
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        public override Bounds bounds
        {
            // This is an axis-aligned box at the transform's position that ignores its rotation
            // and scale, unlike Unity, whose bounds enclose the rotated, scaled collider in world
            // space.
            get { return new Bounds(transform.position, size); }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            contacts = new ContactPoint[] { new ContactPoint { otherCollider = other } };
        }

        public ContactPoint[] contacts { get; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, distance);
        }

        /// <summary>The nearest collider that the ray enters; a ray that starts inside a box misses it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float nearest = distance;
            foreach (Collider collider in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
            {
                float enter = Enter(collider.bounds, ray);
                if (enter > 0 && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Where the ray enters the box, or 0 where it does not.</summary>
        private static float Enter(Bounds box, Ray ray)
        {
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { box.min.x, box.min.y, box.min.z };
            float[] max = { box.max.x, box.max.y, box.max.z };
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(direction[axis]) < 1e-9f)
                {
                    if (origin[axis] < min[axis] || origin[axis] > max[axis])
                    {
                        return 0;
                    }
                    continue;
                }
                float t1 = (min[axis] - origin[axis]) / direction[axis];
                float t2 = (max[axis] - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near > 0 ? near : 0;
        }
    }

    public class AudioSource : Behaviour
    {
        public float maxDistance = 500;

        public bool isPlaying { get; private set; }

        public void Play(ulong delay)
        {
            // The delay is ignored and playback counts as started at once, while Unity waits that
            // many samples.
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // This only raises a flag and logs it, so the process goes on until the host's loop
            // stops at the flag.
            Host.Quitting = true;
            Host.Log.WriteLine("Application.Quit");
        }
    }
}
