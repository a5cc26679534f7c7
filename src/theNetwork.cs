/*
 * Draws an on-screen panel for Unity's legacy Network API. While disconnected it offers Connect
 * and Start Server buttons plus editable address and port fields. While connected it shows the
 * local address and a Disconnect button. After joining a server or starting one, it sends
 * OnNetworkLoadedLevel to every GameObject in the scene. Every frame it also prints the position
 * of an object named Player(Clone) when one exists.
 */
using UnityEngine;
using System;

[Serializable]
public class theNetwork : MonoBehaviour
{
	public string remoteIP = "127.0.0.1";
	public int remotePort = 25000;
	public int listenPort = 25000;
	public bool useNAT = false;
	public string yourIP = string.Empty;
	public string yourPort = string.Empty;
	public theNetwork()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnConnectedToServer()
	{
		foreach (GameObject o in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			o.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnGUI()
	{

		if (Network.peerType == NetworkPeerType.Disconnected)
		{
			if (GUI.Button(new Rect(10, 10, 100, 30), "Connect"))
			{
				Network.useNat = useNAT;
				Network.Connect(remoteIP, remotePort);
			}
			if (GUI.Button(new Rect(10, 50, 100, 30), "Start Server"))
			{
				Network.useNat = useNAT;
				// The first argument caps incoming connections at 32.
				Network.InitializeServer(32, listenPort);
				foreach (GameObject o in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
				{
					o.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
				}
			}
			remoteIP = GUI.TextField(new Rect(120, 10, 100, 20), remoteIP);
			int parsedPort;
			// Text that doesn't parse is dropped and the old port is kept. For example, typing "a"
			// yields "25000a", which fails to parse, so the field reverts to 25000 on the next
			// frame.
			if (int.TryParse(GUI.TextField(new Rect(230, 10, 40, 20), remotePort.ToString()), out parsedPort))
				remotePort = parsedPort;
		}
		else
		{
			string ip = Network.player.ipAddress;
			string port = Network.player.port.ToString();
			GUI.Label(new Rect(140, 20, 250, 40), "IP Adress: " + ip + ":" + port);
			if (GUI.Button(new Rect(0, 10, 100, 50), "Disconnect"))
			{
				Network.Disconnect(200);
			}
		}
		GameObject player = GameObject.Find("Player(Clone)");
		if (player == null)
			return;
		var vec = player.transform.position;
		GUI.Label(new Rect(200, 200, 1000, 1000), "vec : " + vec.x + " " + vec.y + " " + vec.z); 
	}

	public virtual void Main()
	{
	}
}
