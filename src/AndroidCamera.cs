/*
 * Runs a location-driven first-person camera for a Unity scene on a phone, with gyroscope look, a
 * map view, tap-to-inspect info panels and simple peer networking. Awake wraps the camera in two
 * parent objects and turns on the gyroscope. Start starts the location service, builds the two
 * projection matrices and sky boxes, and loads the XML asset catalogue. Each frame, Update turns
 * the GPS fix from getCameraPos into world x and z, eases the camera toward it, and rotates it
 * from the gyroscope. OnGUI draws the options menu and the message panels, and sends taps on
 * unnamed scene objects to parseXML, which fills the text and picture that the panel shows.
 */
using System;

[System.Serializable]
public class AndroidCamera : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public static  bool gyroBool;

    private  UnityEngine.Gyroscope gyro;

    /// <summary>
    /// Set in Awake to (0, 0, 1, 0), a half turn about z, and multiplied on the right of each
    /// gyroscope attitude before the result becomes the camera's local rotation.
    /// </summary>
    private  UnityEngine.Quaternion quatMult;

    private  UnityEngine.Quaternion quatMap;

    private  bool locationBool;

    /// <summary>
    /// Last projected GPS position in metres: x is world x and y is world z, as Update writes them.
    /// </summary>
    private  UnityEngine.Vector2 cameraPos;

    private  int ind;

    public  UnityEngine.GUIStyle style;

    private  object txt;

    private  bool useCalibration;

    /// <summary>
    /// Degree offsets added to longitude (x) and latitude (y) before projection; zero until
    /// calibrate switches calibration on.
    /// </summary>
    private  UnityEngine.Vector2 calibrateVal;

    /// <summary>
    /// Projection origin in degrees, longitude in x and latitude in y; a fix at exactly this point
    /// maps to world x = 0 and z = 0.
    /// </summary>
    private  UnityEngine.Vector2 conversionCoord;

    private  object cons_comm;

    private  bool show_menu;

    private  bool map_view;

    /// <summary>
    /// Camera height in map view; the position icon is drawn 20 below it, at 1480 with the default
    /// of 1500.
    /// </summary>
    private  float mv_altitude;

    /// <summary>
    /// Marker for the player's position. Outside map view it is parked at y = -200, and in map view
    /// it follows the GPS position.
    /// </summary>
    public  UnityEngine.Transform icon_3d;

    /// <summary>
    /// Saved from the camera in Start so that the "FPS view" button can restore it after map view
    /// has replaced the projection.
    /// </summary>
    private  UnityEngine.Matrix4x4 mat_perspective;

    private  UnityEngine.Matrix4x4 mat_ortho;

    private  UnityEngine.Camera cam;

    private  UnityEngine.Vector3 startPos;

    private  UnityEngine.Vector3 targetPos;

    private  bool init;

    /// <summary>
    /// Lerp progress from startPos to targetPos, from 0 to 1. It advances by a fixed step per
    /// frame, not per second.
    /// </summary>
    private  float perc;

    /// <summary>
    /// Current eased position. It becomes the new startPos when the target moves, so a moving
    /// target never makes the camera jump.
    /// </summary>
    private  UnityEngine.Vector3 lrpPos;

    public  UnityEngine.Texture reticle;

    private  bool isDay;

    private  UnityEngine.GameObject daySkyBox;

    private  UnityEngine.GameObject nightSkyBox;

    private  UnityEngine.GameObject sunLight;

    private  bool showStandingManMSG;

    private  bool showArtefactMSG;

    private  bool showMsg;

    private  UnityEngine.Vector2 scrollPosition;

    private  UnityEngine.Vector2 scrollPosition2;

    private  UnityEngine.Texture msgPic;

    private  string descToShow;

    public  UnityEngine.TextAsset XMLFile;

    /// <summary>
    /// Seconds between frame-rate samples. 0.5 gives two averaged readings per second.
    /// </summary>
    public  float updateInterval;

    private  float frameRate;

    private  float accum;

    private  int frames;

    private  float timeleft;

    /// <summary>
    /// Eye height that getCameraPos chooses as a side effect, 2.7 on the walkable surface or 20
    /// elsewhere; Update reads it only after calling getCameraPos.
    /// </summary>
    private  float cameraPosY;

    /// <summary>
    /// Toggled in the menu. When set, Update eases toward the gyroscope rotation and steps the
    /// easing rate by 5 degrees, instead of copying the rotation each frame.
    /// </summary>
    private  bool correctCameraGyro;

    /// <summary>
    /// Toggled in the menu. When cleared, getCameraPos skips its downward raycast and always keeps
    /// eye height at 2.7.
    /// </summary>
    private  bool useNavMesh;

    /// <summary>
    /// Holds the catalogue that parseXML searches. It is filled once in Start from XMLFile.
    /// </summary>
    public  System.Xml.XmlDocument xml;

    public  string remoteIP;

    public  int remotePort;

    public  int listenPort;

    public  bool useNAT;

    public  string yourIP;

    public  string yourPort;

    public AndroidCamera()
    {
        // Field defaults. For the public fields, values set in the Inspector replace these when
        // Unity loads the component.
        updateInterval = 0.5f;
        xml = new System.Xml.XmlDocument();
        remoteIP = "127.0.0.1";
        remotePort = 25000;
        listenPort = 25000;
        yourIP = string.Empty;
        yourPort = string.Empty;
    }

    public virtual void OnNetworkLoadedLevel()
    {
        // Spawns the networked "Player" prefab at the camera's pose in group 0. Both
        // OnConnectedToServer and the "Start Server" button trigger this through SendMessage, so
        // each peer creates one avatar of its own.
        UnityEngine.Network.Instantiate(UnityEngine.Resources.Load("Player"), transform.position, transform.rotation, 0);
    }

    public virtual void OnPlayerDisconnected(UnityEngine.NetworkPlayer player)
    {
        // Runs on the server when a client leaves. It network-destroys each "Player(Clone)" owned
        // by that client and clears its buffered RPCs, then removes any remaining RPCs and objects
        // of the player, so late joiners do not replay them.
        int index = 0;
        UnityEngine.GameObject[] objects = (UnityEngine.GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject));
        while (index < objects.Length)
        {
            if (objects[index].name == "Player(Clone)" && objects[index].networkView.owner == player)
            {
                UnityEngine.Network.RemoveRPCs(objects[index].networkView.viewID);
                UnityEngine.Network.Destroy(objects[index].networkView.viewID);
            }
            ++index;
        }
        UnityEngine.Network.RemoveRPCs(player);
        UnityEngine.Network.DestroyPlayerObjects(player);
    }

    public virtual void OnConnectedToServer()
    {
        // Broadcasts OnNetworkLoadedLevel to every GameObject in the scene with
        // DontRequireReceiver, so objects without the method are skipped without error and this
        // component spawns its avatar.
        int index = 0;
        UnityEngine.GameObject[] objects = (UnityEngine.GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject));
        while (index < objects.Length)
        {
            objects[index].SendMessage("OnNetworkLoadedLevel", UnityEngine.SendMessageOptions.DontRequireReceiver);
            ++index;
        }
    }

    public virtual void Start()
    {
        // Location is only started when the user has it enabled. When it is not, locationBool
        // stays false and Update keeps the camera at its fixed point.
        locationBool = UnityEngine.Input.location.isEnabledByUser;
        if (locationBool)
        {
            // Asks for the finest accuracy and update distance, so a fix arrives for very small
            // moves.
            UnityEngine.Input.location.Start(0.0001f, 0.0001f);
            conversionCoord.x = 20.88951f;
            conversionCoord.y = 37.775047f;
            calibrateVal.x = 0;
            calibrateVal.y = 0;
        }
        ind = -1;
        useCalibration = false;
        show_menu = false;
        map_view = false;
        mv_altitude = 1500;
        cam = UnityEngine.Camera.main;
        mat_perspective = cam.projectionMatrix;
        int halfSize = 850;
        // The orthographic box spans 1700 units vertically, -850 to 850, and 1700 times the aspect
        // horizontally. On a 16:9 screen that is about 3022 units wide.
        mat_ortho = UnityEngine.Matrix4x4.Ortho(-halfSize * cam.aspect, halfSize * cam.aspect, -halfSize, halfSize, cam.near, cam.far);
        init = false;
        perc = 0;
        UnityEngine.Vector3 skyPosition = default(UnityEngine.Vector3);
        UnityEngine.Quaternion skyRotation = UnityEngine.Quaternion.identity;
        skyPosition.x = 862.0623f;
        skyPosition.y = 0;
        skyPosition.z = 821.9686f;
        // Both sky boxes share one position and rotation. Exactly one is active at a time, chosen
        // here and switched again each frame in Update.
        daySkyBox = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("skyDay"), skyPosition, skyRotation);
        nightSkyBox = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("skyNight"), skyPosition, skyRotation);
        sunLight = UnityEngine.GameObject.Find("sunLight");
        // Day covers hours 6 to 20 inclusive, so 20:59 counts as day and 21:00 as night. Update
        // uses the same bounds.
        isDay = System.DateTime.Now.Hour >= 6 && System.DateTime.Now.Hour <= 20;
        if (isDay)
        {
            daySkyBox.SetActiveRecursively(true);
            nightSkyBox.SetActiveRecursively(false);
        }
        else
        {
            daySkyBox.SetActiveRecursively(false);
            nightSkyBox.SetActiveRecursively(true);
        }
        scrollPosition = UnityEngine.Vector2.zero;
        scrollPosition2 = UnityEngine.Vector2.zero;
        showMsg = false;
        showStandingManMSG = false;
        showArtefactMSG = false;
        // The catalogue is parsed once here. LoadXml throws on malformed text, which would stop
        // Start before the later fields are set.
        xml.LoadXml(XMLFile.text);
        style.wordWrap = true;
        // Starts the first frame-rate sample window.
        timeleft = updateInterval;
        correctCameraGyro = false;
        useNavMesh = true;
    }

    /// <summary>
    /// Unclamped linear interpolation, v1 + s(v2 - v1) per component. For example, v1 = (0, 0, 0),
    /// v2 = (10, 2, 4) and s = 0.25 give (2.5, 0.5, 1). s = 0 returns v1, s = 1 returns v2, and
    /// values outside 0..1 extrapolate.
    /// </summary>
    public virtual UnityEngine.Vector3 D3DXVec3Lerp(UnityEngine.Vector3 v1, UnityEngine.Vector3 v2, float s)
    {
        UnityEngine.Vector3 result = default(UnityEngine.Vector3);
        result.x = v1.x + s * (v2.x - v1.x);
        result.y = v1.y + s * (v2.y - v1.y);
        result.z = v1.z + s * (v2.z - v1.z);
        return result;
    }

    public virtual void Awake()
    {
        // Inserts two new parents between the camera and its old parent: camGrandParent, then
        // camParent, then the camera. Update writes the gyroscope rotation to the camera's local
        // rotation, so the fixed rotation of camParent turns the device frame into the world
        // frame.
        UnityEngine.Transform originalParent = transform.parent;
        UnityEngine.GameObject camParent = new UnityEngine.GameObject("camParent");
        camParent.transform.position = transform.position;
        transform.parent = camParent.transform;
        UnityEngine.GameObject camGrandParent = new UnityEngine.GameObject("camGrandParent");
        camGrandParent.transform.position = transform.position;
        camParent.transform.parent = camGrandParent.transform;
        camGrandParent.transform.parent = originalParent;
        gyroBool = UnityEngine.SystemInfo.supportsGyroscope;
        if (gyroBool)
        {
            gyro = UnityEngine.Input.gyro;
            gyro.enabled = true;
            // Device-to-world alignment applied once on the parent. Together with quatMult on the
            // child, it makes the attitude reading line up with the scene's axes.
            camParent.transform.eulerAngles = new UnityEngine.Vector3(90, 180, 0);
            quatMult = new UnityEngine.Quaternion(0, 0, 1, 0);
            // The screen does not sleep while the gyroscope drives the view.
            UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
        }
    }

    public virtual void OnGUI()
    {
        // These styles are the skin's own objects, so setting the font changes it for every
        // control that uses the skin. It is set again on each OnGUI call.
        UnityEngine.GUIStyle boxStyle = UnityEngine.GUI.skin.box;
        boxStyle.font = style.font;
        UnityEngine.GUIStyle buttonStyle = UnityEngine.GUI.skin.button;
        buttonStyle.font = style.font;
        UnityEngine.GUIStyle textFieldStyle = UnityEngine.GUI.skin.textField;
        textFieldStyle.font = style.font;
        UnityEngine.GUIStyle toggleStyle = UnityEngine.GUI.skin.toggle;
        toggleStyle.font = style.font;
        UnityEngine.Ray ray = default(UnityEngine.Ray);
        UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
        string ipAddress;
        string port;
        int parsedPort;
        float scale;
        UnityEngine.Rect lastRect;
        int touchIndex;
        UnityEngine.Touch touch;
        UnityEngine.Vector2 touchPoint;
        UnityEngine.Vector2 scrollDelta;
        // Unity can call OnGUI several times per frame, once per GUI event. The menu, the panels
        // and the tap handling below therefore all run again on each event.
        if (show_menu)
        {
            UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height));
            UnityEngine.GUILayout.BeginHorizontal(UnityEngine.GUILayout.Width(UnityEngine.Screen.width), UnityEngine.GUILayout.Height(UnityEngine.Screen.height));
            UnityEngine.GUILayout.FlexibleSpace();
            UnityEngine.GUILayout.FlexibleSpace();
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.BeginHorizontal(UnityEngine.GUILayout.Width(UnityEngine.Screen.width), UnityEngine.GUILayout.Height(UnityEngine.Screen.height));
            UnityEngine.GUILayout.FlexibleSpace();
            // Full-screen scroll view whose vertical scrollbar always shows, so a long menu stays
            // reachable on small screens.
            scrollPosition2 = UnityEngine.GUILayout.BeginScrollView(scrollPosition2, false, true, UnityEngine.GUILayout.Width(UnityEngine.Screen.width), UnityEngine.GUILayout.Height(UnityEngine.Screen.height));
            // Only the label changes with the state. Both buttons call calibrate, which switches
            // calibration on or off.
            if (useCalibration)
            {
                if (UnityEngine.GUILayout.Button("Reset", buttonStyle, UnityEngine.GUILayout.ExpandWidth(true)))
                {
                    calibrate();
                }
            }
            else
            {
                if (UnityEngine.GUILayout.Button("Calibrate", buttonStyle, UnityEngine.GUILayout.ExpandWidth(true)))
                {
                    calibrate();
                }
            }
            useNavMesh = UnityEngine.GUILayout.Toggle(useNavMesh, "Use a navigation mesh", toggleStyle, UnityEngine.GUILayout.ExpandWidth(true));
            if (map_view)
            {
                if (UnityEngine.GUILayout.Button("FPS view", buttonStyle, UnityEngine.GUILayout.ExpandWidth(true)))
                {
                    map_view = false;
                    // Swapping the projection matrix switches between perspective and
                    // orthographic. Update moves the camera to mv_altitude and aims it down while
                    // map_view is set.
                    cam.projectionMatrix = mat_perspective;
                }
            }
            else
            {
                if (UnityEngine.GUILayout.Button("Map view", buttonStyle, UnityEngine.GUILayout.ExpandWidth(true)))
                {
                    map_view = true;
                    cam.projectionMatrix = mat_ortho;
                }
            }
            // The connect controls show only while disconnected, and the disconnect controls only
            // while a client or server is running.
            if (UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected)
            {
                if (UnityEngine.GUILayout.Button("Connect", buttonStyle, UnityEngine.GUILayout.ExpandWidth(true)))
                {
                    UnityEngine.Network.useNat = useNAT;
                    UnityEngine.Network.Connect(remoteIP, remotePort);
                }
                if (UnityEngine.GUILayout.Button("Start Server", buttonStyle, UnityEngine.GUILayout.ExpandWidth(true)))
                {
                    UnityEngine.Network.useNat = useNAT;
                    // Accepts up to 32 connections on listenPort. The broadcast that follows
                    // spawns the host's own avatar, as OnConnectedToServer does on a client.
                    UnityEngine.Network.InitializeServer(32, listenPort);
                    int index = 0;
                    UnityEngine.GameObject[] objects = (UnityEngine.GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject));
                    while (index < objects.Length)
                    {
                        objects[index].SendMessage("OnNetworkLoadedLevel", UnityEngine.SendMessageOptions.DontRequireReceiver);
                        ++index;
                    }
                }
                remoteIP = UnityEngine.GUILayout.TextField(remoteIP, textFieldStyle, UnityEngine.GUILayout.ExpandWidth(true));
                // The port text is read back every frame while the menu is open. A value that does
                // not parse leaves the old port in place.
                if (int.TryParse(UnityEngine.GUILayout.TextField(remotePort.ToString(), textFieldStyle, UnityEngine.GUILayout.ExpandWidth(true)), out parsedPort))
                {
                    remotePort = parsedPort;
                }
            }
            else
            {
                if (UnityEngine.GUILayout.Button("Disconnect", buttonStyle, UnityEngine.GUILayout.ExpandWidth(true)))
                {
                    // Disconnects, then network-destroys this peer's own avatar and clears its
                    // buffered RPCs and player objects.
                    UnityEngine.Network.Disconnect(200);
                    int index = 0;
                    UnityEngine.GameObject[] objects = (UnityEngine.GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject));
                    while (index < objects.Length)
                    {
                        if (objects[index].name == "Player(Clone)" && objects[index].networkView.isMine)
                        {
                            UnityEngine.Network.RemoveRPCs(objects[index].networkView.viewID);
                            UnityEngine.Network.Destroy(objects[index].networkView.viewID);
                            UnityEngine.Network.RemoveRPCs(objects[index].networkView.owner);
                            UnityEngine.Network.DestroyPlayerObjects(objects[index].networkView.owner);
                        }
                        ++index;
                    }
                }
                ipAddress = UnityEngine.Network.player.ipAddress;
                port = UnityEngine.Network.player.port.ToString();
                // Shows this peer's own address and port, so that another device can type them
                // into its Connect fields.
                UnityEngine.GUI.Label(new UnityEngine.Rect(10, 280, UnityEngine.Screen.width - 20, 80), "IP Adress: " + ipAddress + ":" + port);
            }
            correctCameraGyro = UnityEngine.GUILayout.Toggle(correctCameraGyro, "Gyroscope jerking correction", toggleStyle, UnityEngine.GUILayout.ExpandWidth(true));
            if (UnityEngine.GUILayout.Button("Exit menu", buttonStyle, UnityEngine.GUILayout.ExpandWidth(true)))
            {
                show_menu = false;
            }
            UnityEngine.GUILayout.EndScrollView();
            UnityEngine.GUILayout.FlexibleSpace();
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndArea();
        }
        else
        {
            // The quit and options buttons appear only while no message panel is open, so a panel
            // cannot be left by opening the menu.
            if (!showMsg && !showStandingManMSG && !showArtefactMSG)
            {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 80, UnityEngine.Screen.height - 60, 60, 50), "X", buttonStyle))
                {
                    UnityEngine.Application.Quit();
                }
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(10, 10, 100, 50), "Options", buttonStyle))
                {
                    show_menu = true;
                }
            }
        }
        // A single touch casts a ray from the first touch's screen point. Two-finger input never
        // selects, and no ray is cast while a panel or the menu is open.
        if (!showStandingManMSG && !showMsg && !show_menu && !showArtefactMSG && UnityEngine.Input.touchCount == 1)
        {
            ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.GetTouch(0).position);
            if (UnityEngine.Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                // Two object names open built-in panels. Any other hit name is looked up as an
                // item id in the XML catalogue.
                if (hit.collider.gameObject.name == "standing_man")
                {
                    showStandingManMSG = true;
                }
                else
                {
                    if (hit.collider.gameObject.name == "artefact")
                    {
                        showArtefactMSG = true;
                    }
                    else
                    {
                        UnityEngine.Debug.Log(hit.collider.gameObject.name);
                        parseXML(hit.collider.gameObject.name);
                    }
                }
            }
        }
        // Each panel shows only while no other overlay flag is set, so at most one of them draws.
        if (showStandingManMSG && !showMsg && !show_menu && !showArtefactMSG)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(10, 10, UnityEngine.Screen.width - 20, UnityEngine.Screen.height - 20), "Standing man", boxStyle);
            UnityEngine.GUI.Label(new UnityEngine.Rect(20, 70, UnityEngine.Screen.width - 50, UnityEngine.Screen.height - 80), "Go get the artefact behind St Pantes church !", style);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(20, UnityEngine.Screen.height - 100, UnityEngine.Screen.width - 40, 80), "ok", buttonStyle))
            {
                showStandingManMSG = false;
            }
        }
        if (showArtefactMSG && !showMsg && !show_menu && !showStandingManMSG)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(10, 10, UnityEngine.Screen.width - 20, UnityEngine.Screen.height - 20), "Artefact", boxStyle);
            UnityEngine.GUI.Label(new UnityEngine.Rect(20, 70, UnityEngine.Screen.width - 50, UnityEngine.Screen.height - 80), "You've found the artefact !", style);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(20, UnityEngine.Screen.height - 100, UnityEngine.Screen.width - 40, 80), "ok", buttonStyle))
            {
                showArtefactMSG = false;
            }
        }
        if (showMsg)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(1, 1, UnityEngine.Screen.width - 2, UnityEngine.Screen.height - 2), string.Empty);
            UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height));
            UnityEngine.GUILayout.BeginHorizontal(UnityEngine.GUILayout.Width(UnityEngine.Screen.width), UnityEngine.GUILayout.Height(UnityEngine.Screen.height - 2));
            UnityEngine.GUILayout.FlexibleSpace();
            UnityEngine.GUILayout.FlexibleSpace();
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.BeginHorizontal(UnityEngine.GUILayout.Width(UnityEngine.Screen.width), UnityEngine.GUILayout.Height(UnityEngine.Screen.height - 2));
            UnityEngine.GUILayout.FlexibleSpace();
            // The picture fills the screen width less 10, and its height takes the same scale, so
            // it keeps its aspect. For example, a 480-wide screen and a 200 picture give scale 2.35.
            scale = (float)(UnityEngine.Screen.width - msgPic.width - 10) / msgPic.width + 1;
            // Scrolls the picture and description together. The view is 90 shorter than the
            // screen, leaving room for the OK button drawn below it.
            scrollPosition = UnityEngine.GUILayout.BeginScrollView(scrollPosition, false, true, UnityEngine.GUILayout.Width(UnityEngine.Screen.width), UnityEngine.GUILayout.Height(UnityEngine.Screen.height - 90));
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(5, 0, UnityEngine.Screen.width - 10, msgPic.height * scale), msgPic, UnityEngine.ScaleMode.StretchToFill, true);
            // An empty label as tall as the scaled picture, so that the layout leaves room for the
            // texture drawn by GUI.DrawTexture and the text starts below it.
            UnityEngine.GUILayout.Label(string.Empty, UnityEngine.GUILayout.Width(UnityEngine.Screen.width - 50), UnityEngine.GUILayout.Height(msgPic.height * scale));
            UnityEngine.GUILayout.Label(descToShow, style, UnityEngine.GUILayout.ExpandHeight(true));
            UnityEngine.GUILayout.EndScrollView();
            // Touch drag scrolling is done only on the Repaint event, where GetLastRect returns
            // the scroll view's rectangle. Each moving touch inside it adds its delta to
            // scrollPosition, scaled by the frame time over the touch's own time step.
            if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint)
            {
                lastRect = UnityEngine.GUILayoutUtility.GetLastRect();
                touchIndex = 0;
                while (touchIndex < UnityEngine.Input.touchCount)
                {
                    touch = UnityEngine.Input.GetTouch(touchIndex);
                    touchPoint = UnityEngine.GUIUtility.ScreenToGUIPoint(touch.position);
                    if (lastRect.Contains(touchPoint) && touch.phase == UnityEngine.TouchPhase.Moved)
                    {
                        scrollDelta = UnityEngine.GUIUtility.ScreenToGUIPoint(touch.deltaPosition * (UnityEngine.Time.deltaTime / touch.deltaTime));
                        scrollPosition += scrollDelta;
                    }
                    ++touchIndex;
                }
            }
            UnityEngine.GUILayout.FlexibleSpace();
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndArea();
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(2, UnityEngine.Screen.height - 82, UnityEngine.Screen.width - 4, 80), "OK", buttonStyle))
            {
                showMsg = false;
            }
        }
    }

    /// <summary>
    /// Flips calibration. Turning it on stores offsets such that the current fix, plus the offsets,
    /// equals the fixed reference point (20.900116, 37.786827). With a longitude of 20.8950,
    /// calibrateVal.x = 0.005116, and a later 20.8960 becomes 20.901116. Turning it off zeroes the
    /// offsets.
    /// </summary>
    public virtual void calibrate()
    {
        if (useCalibration)
        {
            calibrateVal.x = 0;
            calibrateVal.y = 0;
            useCalibration = !useCalibration;
        }
        else
        {
            calibrateVal.x = 20.900116f - (UnityEngine.Input.location.lastData.longitude - 20.88951f) - 20.88951f;
            calibrateVal.y = 37.786827f - (UnityEngine.Input.location.lastData.latitude - 37.775047f) - 37.775047f;
            useCalibration = !useCalibration;
        }
    }

    public virtual void OnApplicationPause()
    {
        // Quits whenever Unity sends the pause message, so the app never resumes from the
        // background.
        UnityEngine.Application.Quit();
    }

    public virtual UnityEngine.Vector2 getCameraPos()
    {
        // Calibrated degree differences from conversionCoord. Both values are replaced by the
        // metre projection just below, so they are intermediate only.
        UnityEngine.Vector2 result = new UnityEngine.Vector2();
        result.x = UnityEngine.Input.location.lastData.longitude + calibrateVal.x - conversionCoord.x;
        result.y = UnityEngine.Input.location.lastData.latitude + calibrateVal.y - conversionCoord.y;
        // These two lines project the calibrated latitude and longitude onto a plane around
        // conversionCoord, with 6371000 as the earth radius in metres. Near the origin, a
        // longitude difference of 0.001 degrees gives about 6371000 * cos(37.775) * 0.001 *
        // 0.017453 ≈ 88 m on x.
        result.x = 6371000 * UnityEngine.Mathf.Cos(UnityEngine.Mathf.Deg2Rad * (UnityEngine.Input.location.lastData.latitude + calibrateVal.y)) * UnityEngine.Mathf.Sin(UnityEngine.Mathf.Deg2Rad * result.x);
        result.y = 6371000 * (UnityEngine.Mathf.Cos(conversionCoord.y * UnityEngine.Mathf.Deg2Rad) * UnityEngine.Mathf.Sin((UnityEngine.Input.location.lastData.latitude + calibrateVal.y) * UnityEngine.Mathf.Deg2Rad) - UnityEngine.Mathf.Sin(conversionCoord.y * UnityEngine.Mathf.Deg2Rad) * UnityEngine.Mathf.Cos((UnityEngine.Input.location.lastData.latitude + calibrateVal.y) * UnityEngine.Mathf.Deg2Rad) * UnityEngine.Mathf.Cos((UnityEngine.Input.location.lastData.longitude + calibrateVal.x - conversionCoord.x) * UnityEngine.Mathf.Deg2Rad));
        UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
        UnityEngine.Vector3 origin = default(UnityEngine.Vector3);
        origin.x = result.x;
        // The ray starts 2 units up and points straight down, so it only finds colliders below y =
        // 2 under the projected position.
        origin.y = 2;
        origin.z = result.y;
        if (useNavMesh)
        {
            if (UnityEngine.Physics.Raycast(origin, UnityEngine.Vector3.down, out hit, float.PositiveInfinity))
            {
                // A hit on the object named "navMesh_" keeps eye height at 2.7. Any other hit, or
                // no hit, lifts the camera to 20.
                if (hit.collider.gameObject.name == "navMesh_")
                {
                    cameraPosY = 2.7f;
                }
                else
                {
                    cameraPosY = 20;
                }
            }
            else
            {
                cameraPosY = 20;
            }
        }
        else
        {
            cameraPosY = 2.7f;
        }
        return result;
    }

    public virtual void sendDataToServer(string someInfo)
    {
        // Sends the string to the server only, through this object's NetworkView.
        // ReceiveInfoFromClient is the matching RPC target.
        networkView.RPC("ReceiveInfoFromClient", UnityEngine.RPCMode.Server, new object[] { someInfo });
    }

    [UnityEngine.RPC]
    public virtual void ReceiveInfoFromClient(string data)
    {
    }

    public virtual void Update()
    {
        UnityEngine.Quaternion target;
        float angle;
        UnityEngine.Vector3 position;
        // GPS drives the camera only with location enabled, the service running and map view off.
        // Otherwise the camera is placed at the fixed point.
        if (locationBool && UnityEngine.Input.location.status == UnityEngine.LocationServiceStatus.Running && !map_view)
        {
            cameraPos = getCameraPos();
            position = transform.position;
            // Height is applied at once from cameraPosY. Only x and z are eased below.
            position.y = cameraPosY;
            transform.position = position;
            if (init)
            {
                // When a fix differs from the current target on x or z, the ease restarts from
                // wherever the camera is now toward the new point, with perc back at 0.
                if (targetPos.x != cameraPos.x || targetPos.z != cameraPos.y)
                {
                    startPos = lrpPos;
                    targetPos.x = cameraPos.x;
                    targetPos.y = cameraPosY;
                    targetPos.z = cameraPos.y;
                    perc = 0;
                }
                if (!(perc >= 1))
                {
                    lrpPos = D3DXVec3Lerp(startPos, targetPos, perc);
                    position = transform.position;
                    position.x = lrpPos.x;
                    position.z = lrpPos.z;
                    transform.position = position;
                    // A step of 0.0125 per frame reaches perc 1 in about 80 frames, which is about
                    // 1.3 seconds at 60 frames per second. The time scales with frame rate.
                    perc += 0.0125f;
                }
                else
                {
                    position = transform.position;
                    position.x = lrpPos.x;
                    position.z = lrpPos.z;
                    transform.position = position;
                }
                position = icon_3d.position;
                position.y = -200;
                icon_3d.position = position;
            }
            else
            {
                // On the first usable fix the camera snaps to it, and start and target are set to
                // the same point, so nothing eases.
                init = true;
                transform.position = new UnityEngine.Vector3(cameraPos.x, cameraPosY, cameraPos.y);
                position = icon_3d.position;
                position.y = -200;
                icon_3d.position = position;
                targetPos.x = cameraPos.x;
                targetPos.y = cameraPosY;
                targetPos.z = cameraPos.y;
                startPos.x = cameraPos.x;
                startPos.y = cameraPosY;
                startPos.z = cameraPos.y;
            }
        }
        else
        {
            position = transform.position;
            // Without location or its first fix, or in map view, the camera is pinned at the fixed
            // point (857, 826) on x and z.
            position.x = 857;
            position.z = 826;
            transform.position = position;
            if (map_view)
            {
                cameraPos = getCameraPos();
                // In map view the camera hovers at mv_altitude over the fixed point, while the
                // icon tracks the GPS position 20 below the camera.
                icon_3d.position = new UnityEngine.Vector3(cameraPos.x, mv_altitude - 20, cameraPos.y);
                position = transform.position;
                position.y = mv_altitude;
                transform.position = position;
            }
            else
            {
                position = transform.position;
                // Outside map view, without GPS, the height keeps the last cameraPosY; it is zero
                // if getCameraPos never ran.
                position.y = cameraPosY;
                transform.position = position;
                position = icon_3d.position;
                position.y = -200;
                icon_3d.position = position;
            }
        }
        if (gyroBool && !map_view)
        {
            // Copies the gyroscope attitude into a quaternion. Multiplying it by quatMult in local
            // space under camParent gives the camera's world orientation.
            quatMap = new UnityEngine.Quaternion(gyro.attitude.x, gyro.attitude.y, gyro.attitude.z, gyro.attitude.w);
            if (correctCameraGyro)
            {
                target = quatMap * quatMult;
                angle = UnityEngine.Quaternion.Angle(target, transform.localRotation);
                // Rounds the gap to the nearest 5 degrees and divides by 6, giving the Slerp rate.
                // A gap under 2.5 degrees rounds to 0, so small jitter leaves the view still. A 37
                // degree gap becomes 35, then 5.83, and at a 0.02 s frame t is about 0.117.
                // Unity's Slerp clamps t to 1.
                angle = UnityEngine.Mathf.Round(angle / 5) * 5f;
                angle = angle / 360f * 60f;
                transform.localRotation = UnityEngine.Quaternion.Slerp(transform.localRotation, target, angle * UnityEngine.Time.deltaTime);
            }
            else
            {
                transform.localRotation = quatMap * quatMult;
            }
        }
        else
        {
            if (map_view)
            {
                // Without the gyroscope, map view looks straight down and first-person view looks
                // along +x at eye height.
                transform.LookAt(new UnityEngine.Vector3(transform.position.x, -1, transform.position.z));
            }
            else
            {
                transform.LookAt(new UnityEngine.Vector3(transform.position.x + 1, transform.position.y, transform.position.z));
            }
        }
        // Switches sky boxes whenever the hour leaves or re-enters the 6 to 20 day window, so a
        // session that runs past 21:00 changes over without a restart.
        if (isDay && (System.DateTime.Now.Hour < 6 || System.DateTime.Now.Hour > 20))
        {
            isDay = false;
            daySkyBox.SetActiveRecursively(false);
            nightSkyBox.SetActiveRecursively(true);
        }
        else if (!isDay && System.DateTime.Now.Hour >= 6 && System.DateTime.Now.Hour <= 20)
        {
            isDay = true;
            daySkyBox.SetActiveRecursively(true);
            nightSkyBox.SetActiveRecursively(false);
        }
        if (UnityEngine.Network.peerType != UnityEngine.NetworkPeerType.Disconnected)
        {
            UnityEngine.GameObject[] objects = (UnityEngine.GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject));
            for (int index = 0; index < objects.Length; ++index)
            {
                // Keeps this peer's own avatar on the camera. It copies the position and only the
                // heading (y rotation), so the avatar stays upright while the camera pitches and
                // rolls.
                if (objects[index].name == "Player(Clone)" && objects[index].networkView.isMine)
                {
                    objects[index].transform.position = transform.position;
                    objects[index].transform.rotation = UnityEngine.Quaternion.EulerAngles(0, transform.rotation.ToEuler().y, 0);
                }
            }
        }
        timeleft -= UnityEngine.Time.deltaTime;
        // Adds the instantaneous rate for each frame, scaled by timeScale. After updateInterval
        // seconds the mean is stored; 30 frames of 1/60 s each add 1800, giving 60.
        accum += UnityEngine.Time.timeScale / UnityEngine.Time.deltaTime;
        ++frames;
        if (!(timeleft > 0))
        {
            frameRate = accum / frames;
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }

    public virtual void parseXML(string bTitle)
    {
        // Walks assets elements, then their group children, then each group's items, and compares
        // each item's id attribute with the tapped object's name.
        foreach (System.Xml.XmlNode assets in xml.GetElementsByTagName("assets"))
        {
            foreach (System.Xml.XmlNode group in assets.ChildNodes)
            {
                foreach (System.Xml.XmlNode item in group.ChildNodes)
                {
                    UnityEngine.Debug.Log(item.Attributes.GetNamedItem("id").InnerText);
                    if (bTitle == item.Attributes.GetNamedItem("id").InnerText)
                    {
                        foreach (System.Xml.XmlNode field in item.ChildNodes)
                        {
                            if (field.Name == "text")
                            {
                                descToShow = field.InnerText;
                            }
                            if (field.Name == "img")
                            {
                                msgPic = UnityEngine.Resources.Load(field.InnerText) as UnityEngine.Texture;
                            }
                            // Set on each child of a matching item, so the first match with any
                            // child fields opens the panel and ends the search. A text child sets
                            // the description and an img child loads a texture by resource path.
                            // With no match, nothing changes.
                            showMsg = true;
                        }
                        if (showMsg)
                        {
                            return;
                        }
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
