// Stand-in for the Unity engine: the device (location, gyroscope, touches, mouse, screen) whose
// values the host sets for each frame, and the frame's time.
namespace UnityEngine
{
    public struct LocationInfo
    {
        public float latitude;
        public float longitude;
    }

    public enum LocationServiceStatus
    {
        Stopped,
        Initializing,
        Running
    }

    public class LocationService
    {
        private LocationInfo data;
        private bool started;
        private bool hasFix;

        public bool isEnabledByUser { get; set; }

        /// <summary>Stopped until Start, then Initializing until the host has fed a fix.</summary>
        public LocationServiceStatus status
        {
            get { return !started ? LocationServiceStatus.Stopped : hasFix ? LocationServiceStatus.Running : LocationServiceStatus.Initializing; }
        }

        /// <summary>The host feeds the fixes into lastData.</summary>
        public LocationInfo lastData
        {
            get { return data; }
            set
            {
                data = value;
                hasFix = true;
            }
        }

        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            // The accuracy and distance arguments are ignored.
            started = true;
        }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }

        public Quaternion attitude { get; set; } = Quaternion.identity;
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static LocationService location { get; set; } = new LocationService();

        public static Gyroscope gyro { get; set; } = new Gyroscope();

        public static Touch[] touches { get; set; } = new Touch[0];

        public static Vector3 mousePosition { get; set; }

        internal static bool mouseButtonDown;

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseButtonDown;
        }
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable here, with a 480 by 800 default, while Unity's Screen.width and
        /// height are read-only.
        /// </summary>
        public static int width { get; set; } = 480;

        public static int height { get; set; } = 800;

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        public static float deltaTime
        {
            // This is a fixed 0.02 seconds every frame, where Unity gives the real time since the
            // last frame.
            get { return 0.02f; }
        }

        public static float timeScale
        {
            get { return 1; }
        }
    }
}
