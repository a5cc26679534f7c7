/*
 * Drives a first-person scene: it swaps day and night skyboxes by the local clock hour, opens
 * dialogs when named objects are clicked, and runs a menu that connects to or hosts a Unity legacy
 * networking session. Joining works through a broadcast of OnNetworkLoadedLevel: after connecting
 * or starting a server every GameObject receives it, and this component's handler spawns a
 * networked Player prefab. Update then keeps each Player clone this peer owns at the camera's
 * pose, and the disconnect paths remove clones by view ID and owner. The flags show_menu,
 * showStandingManMSG and showArtefactMSG keep the menu and the two dialogs from showing together.
 */
using UnityEngine;
using System;
[Serializable]
public class FPSCamera : MonoBehaviour
{
    public GUIStyle style;
    private bool show_menu;
    public Transform icon_3d;
    private Matrix4x4 mat_perspective;
    private Matrix4x4 mat_ortho;
    private Camera cam;
    /// <summary>
    /// True while the local hour is 6 through 20 inclusive; Update compares it with the clock so
    /// the skyboxes switch only when the period changes.
    /// </summary>
    private bool isDay;
    private GameObject daySkyBox;
    private GameObject nightSkyBox;
    private bool showStandingManMSG;
    private bool showArtefactMSG;
    /// <summary>
    /// Address and port that Connect dials; the menu's text fields edit both at run time.
    /// </summary>
    public String remoteIP;
    public int remotePort;
    /// <summary>
    /// Port the server listens on when hosting, with up to 32 connections.
    /// </summary>
    public int listenPort;
    /// <summary>
    /// Copied into Network.useNat just before both connecting and hosting.
    /// </summary>
    public bool useNAT;
    public String yourIP;
    public String yourPort;

    public FPSCamera()
    {
        remoteIP = "127.0.0.1";
        remotePort = 25000;
        listenPort = 25000;
        yourIP = string.Empty;
        yourPort = string.Empty;
    }

    public virtual void OnNetworkLoadedLevel()
    {
        // Spawns the Player prefab across the network at this object's pose in group 0, in answer
        // to the OnNetworkLoadedLevel broadcast after connecting or starting a server.
        Network.Instantiate(Resources.Load("Player"), this.transform.position, this.transform.rotation, 0);
    }

    public virtual void OnPlayerDisconnected(NetworkPlayer player)
    {
        int index = 0;
        GameObject[] array = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        int length = array.Length;
        for (; index < length; index++)
        {
            // The name test comes first, so networkView is read only on objects named like an
            // instance of the Player prefab, which Unity names with a "(Clone)" suffix.
            if (array[index].name == "Player(Clone)" && array[index].networkView.owner == player)
            {
                Network.RemoveRPCs(array[index].networkView.viewID);
                Network.Destroy(array[index].networkView.viewID);
            }
        }

        // After the leaving player's clones are destroyed, this clears its remaining buffered RPCs
        // and any other objects it owns.
        Network.RemoveRPCs(player);
        Network.DestroyPlayerObjects(player);
    }

    public virtual void OnConnectedToServer()
    {
        int index = 0;
        GameObject[] array = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        int length = array.Length;
        for (; index < length; index++)
        {
            // DontRequireReceiver lets objects without the method ignore the message; listeners
            // such as this component's OnNetworkLoadedLevel spawn the local player.
            array[index].SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void sendDataToServer(String someInfo)
    {
        // Invokes ReceiveInfoFromClient on the server's copy of this network view, passing the
        // string as its only argument.
        this.networkView.RPC("ReceiveInfoFromClient", RPCMode.Server, new object[]
        {
            someInfo
        });
    }

    /// <summary>
    /// The RPC attribute lets peers invoke this method by name through networkView.RPC.
    /// </summary>
    [RPC]
    public virtual void ReceiveInfoFromClient(String data)
    {
    }

    public virtual void Start()
    {
        show_menu = false;
        showStandingManMSG = false;
        showArtefactMSG = false;
        // Camera.main is null when no camera is tagged MainCamera, and the next line would then
        // throw.
        cam = Camera.main;
        mat_perspective = cam.projectionMatrix;
        // Half-height of the orthographic volume; the width scales with aspect, so at aspect 1.5
        // the x range is -1275 to 1275.
        float ortho = 850f;
        mat_ortho = Matrix4x4.Ortho(-ortho * cam.aspect, ortho * cam.aspect, -ortho, ortho, cam.near, cam.far);
        Vector3 position = new Vector3(862.0623f, 0, 821.9686f);
        Quaternion rotation = Quaternion.identity;
        // Both skyboxes are created up front at the same spot, so switching later is only a matter
        // of activating one and deactivating the other.
        daySkyBox = Instantiate(UnityEngine.Resources.Load("skyDay"), position, rotation) as GameObject;
        nightSkyBox = Instantiate(UnityEngine.Resources.Load("skyNight"), position, rotation) as GameObject;
        // Hours 6 through 20 count as day: at 20:59 Hour is 20, so day; at 21:00 it is 21, so
        // night; at 05:59 it is 5, so night.
        this.isDay = ((System.DateTime.Now.Hour < 06) || (System.DateTime.Now.Hour > 20)) ? false : true;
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
    }

    public virtual void Update()
    {
        // Only a change of period touches the skyboxes, so they aren't toggled every frame.
        if (isDay)
        {
            if (System.DateTime.Now.Hour < 06 || System.DateTime.Now.Hour > 20)
            {
                isDay = false;
                daySkyBox.SetActiveRecursively(false);
                nightSkyBox.SetActiveRecursively(true);
            }
        }
        else
        {
            if (System.DateTime.Now.Hour >= 06 && System.DateTime.Now.Hour <= 20)
            {
                isDay = true;
                daySkyBox.SetActiveRecursively(true);
                nightSkyBox.SetActiveRecursively(false);
            }
        }

        int index = 0;
        // Pose syncing runs only while this peer is connected as a client or a server.
        if (Network.peerType != NetworkPeerType.Disconnected)
        {
            GameObject[] array = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
            int length = array.Length;
            for (; index < length; index++)
            {
                // isMine selects only the clone this peer spawned, so clones owned by other peers
                // are left alone.
                if (array[index].name == "Player(Clone)" && array[index].networkView.isMine)
                {
                    array[index].transform.position = this.transform.position;
                    array[index].transform.rotation = this.transform.rotation;
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        // GUIStyle is a reference type, so these writes change the skin's shared box, button and
        // text field styles for every later GUI call, not copies.
        GUIStyle box = GUI.skin.box;
        box.font = style.font;
        GUIStyle button = GUI.skin.button;
        button.font = style.font;
        GUIStyle textField = GUI.skin.textField;
        textField.font = style.font;
        Ray ray = new Ray();
        RaycastHit hit = new RaycastHit();
        // Clicks are raycast only while no dialog or menu is open; once a flag is set, later OnGUI
        // passes in the same frame skip this block.
        if (!showStandingManMSG && !show_menu && !showArtefactMSG)
        {
            if (Input.GetMouseButtonDown(0))
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                    // Matching uses the exact name of the GameObject that holds the hit collider.
                    if (hit.collider.gameObject.name == "standing_man")
                    {
                        showStandingManMSG = true;
                    }

                    if (hit.collider.gameObject.name == "artefact")
                    {
                        showArtefactMSG = true;
                    }
                }
            }
        }

        // Each dialog fills the screen with a 10-pixel margin; its button clears the flag, which
        // turns click picking back on.
        if (showStandingManMSG && !show_menu && !showArtefactMSG)
        {
            GUI.Box(new Rect(10, 10, Screen.width - 20, Screen.height - 20), "Standing man", box);
            GUI.Label(new Rect(20, 70, Screen.width - 50, Screen.height - 80), "Go get the artefact", style);
            if (GUI.Button(new Rect(20, Screen.height - 100, Screen.width - 40, 80), "super !", button))
            {
                showStandingManMSG = false;
            }
        }

        if (showArtefactMSG && !show_menu && !showStandingManMSG)
        {
            GUI.Box(new Rect(10, 10, Screen.width - 20, Screen.height - 20), "Artefact", box);
            GUI.Label(new Rect(20, 70, Screen.width - 50, Screen.height - 80), "You've found the artefact", style);
            if (GUI.Button(new Rect(20, Screen.height - 100, Screen.width - 40, 80), "awesome !", button))
            {
                showArtefactMSG = false;
            }
        }

        if (show_menu)
        {
            if (GUI.Button(new Rect(10, Screen.height - 60, Screen.width - 20, 50), "Exit menu", button))
            {
                show_menu = false;
            }

            // While disconnected the menu offers connect, host and address editing; once connected
            // it offers disconnect and shows the local address.
            if (Network.peerType == NetworkPeerType.Disconnected)
            {
                if (GUI.Button(new Rect(10, 10, Screen.width - 20, 80), "Connect", button))
                {
                    Network.useNat = useNAT;
                    Network.Connect(remoteIP, remotePort);
                }

                if (GUI.Button(new Rect(10, 100, Screen.width - 20, 80), "Start Server", button))
                {
                    Network.useNat = useNAT;
                    // Hosts on listenPort, then broadcasts OnNetworkLoadedLevel so the host spawns
                    // its own Player, as OnConnectedToServer does for a client.
                    Network.InitializeServer(32, listenPort);
                    int index = 0;
                    GameObject[] array = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
                    int length = array.Length;
                    for (; index < length; index++)
                    {
                        array[index].SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
                    }
                }

                // The two fields split the width: at Screen.width 800 the IP field is 380 pixels
                // wide at x 10 and the port field 390 pixels wide at x 400.
                remoteIP = GUI.TextField(new Rect(10, 370, (Screen.width - 40) / 2, 80), remoteIP, textField);
                int parsedPort;
                // A value that does not parse leaves the old port in place.
                if (int.TryParse(GUI.TextField(new Rect((Screen.width - 20) / 2 + 10, 370, (Screen.width - 20) / 2, 80), System.Convert.ToString(remotePort), textField), out parsedPort))
                {
                    // The field is redrawn from remotePort on each pass, so a rejected keystroke
                    // vanishes: typing a after 25000 gives 25000a, which fails to parse and shows
                    // 25000 again.
                    remotePort = parsedPort;
                }
            }
            else
            {
                if (GUI.Button(new Rect(10, 190, Screen.width - 20, 80), "Disconnect", button))
                {
                    // Disconnects with a 200 ms timeout, then for every Player clone removes its
                    // RPCs and objects by view ID and by owner.
                    Network.Disconnect(200);
                    int index = 0;
                    GameObject[] array = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
                    int length = array.Length;
                    for (; index < length; index++)
                    {
                        if (array[index].name == "Player(Clone)")
                        {
                            Network.RemoveRPCs(array[index].networkView.viewID);
                            Network.Destroy(array[index].networkView.viewID);
                            Network.RemoveRPCs(array[index].networkView.owner);
                            Network.DestroyPlayerObjects(array[index].networkView.owner);
                        }
                    }
                }

                // Shows this peer's own address and port so another player can enter them to
                // connect.
                String ip = Network.player.ipAddress;
                String port = System.Convert.ToString(Network.player.port);
                GUI.Label(new Rect(10, 280, Screen.width - 20, 80), "IP Adress: " + ip + ":" + port);
            }
        }
        else if (!showStandingManMSG && !showArtefactMSG)
        {
            // The Exit and Options buttons appear only when the menu and both dialogs are closed.
            if (GUI.Button(new Rect(10, 100, 200, 80), "Exit", button))
            {
                Application.Quit();
            }

            if (GUI.Button(new Rect(10, 10, 200, 80), "Options", button))
            {
                show_menu = true;
            }
        }
    }

    public virtual void Main()
    {
    }
}
