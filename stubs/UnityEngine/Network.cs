// Stand-in for the Unity engine: the legacy Network as one in-process peer. Nothing crosses a
// network; connecting always succeeds, and Host plays the remote clients that join and leave.
namespace UnityEngine
{
    public enum NetworkPeerType
    {
        Disconnected,
        Server,
        Client
    }

    public enum RPCMode
    {
        Server
    }

    public struct NetworkPlayer
    {
        private readonly int index;

        internal NetworkPlayer(int index, int port)
        {
            this.index = index;
            this.port = port;
        }

        public string ipAddress
        {
            get { return "127.0.0.1"; }
        }

        public int port { get; }

        public static bool operator ==(NetworkPlayer a, NetworkPlayer b)
        {
            return a.index == b.index;
        }

        public static bool operator !=(NetworkPlayer a, NetworkPlayer b)
        {
            return a.index != b.index;
        }

        public override bool Equals(object other)
        {
            return other is NetworkPlayer && this == (NetworkPlayer)other;
        }

        public override int GetHashCode()
        {
            return index;
        }
    }

    /// <summary>Marks a method that an RPC may call.</summary>
    public class RPC : System.Attribute
    {
    }

    public struct NetworkViewID
    {
        internal int id;
    }

    public class NetworkView : Behaviour
    {
        private static int lastViewID;
        internal bool spawned;

        public NetworkView()
        {
            viewID = new NetworkViewID { id = ++lastViewID };
        }

        public NetworkPlayer owner { get; private set; }

        public NetworkViewID viewID { get; private set; }

        public bool isMine
        {
            get { return owner == Network.player; }
        }

        internal void Spawned(NetworkPlayer player)
        {
            owner = player;
            spawned = true;
        }

        /// <summary>The one peer is the server too, so the call runs here.</summary>
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            gameObject.SendMessage(name, args.Length > 0 ? args[0] : null, SendMessageOptions.RequireReceiver);
        }
    }

    public static class Network
    {
        private static int port;

        public static bool useNat { get; set; }

        public static NetworkPeerType peerType { get; private set; }

        public static NetworkPlayer player
        {
            get { return new NetworkPlayer(0, port); }
        }

        public static void Connect(string IP, int remotePort)
        {
            peerType = NetworkPeerType.Client;
            port = remotePort;
            Host.Broadcast("OnConnectedToServer", null);
        }

        public static void InitializeServer(int connections, int listenPort)
        {
            peerType = NetworkPeerType.Server;
            port = listenPort;
        }

        public static void Disconnect(int timeout)
        {
            peerType = NetworkPeerType.Disconnected;
        }

        /// <summary>A copy of the prefab with a NetworkView that this peer owns.</summary>
        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            GameObject copy = (GameObject)Object.Instantiate(prefab, position, rotation);
            copy.AddComponent<NetworkView>().Spawned(player);
            return copy;
        }

        public static void Destroy(NetworkViewID viewID)
        {
            foreach (NetworkView view in (NetworkView[])Object.FindObjectsOfType(typeof(NetworkView)))
            {
                if (view.viewID.id == viewID.id)
                {
                    view.gameObject.Destroy();
                }
            }
        }

        /// <summary>Removes the objects that the player spawned with Network.Instantiate.</summary>
        public static void DestroyPlayerObjects(NetworkPlayer playerID)
        {
            foreach (NetworkView view in (NetworkView[])Object.FindObjectsOfType(typeof(NetworkView)))
            {
                if (view.spawned && view.owner == playerID)
                {
                    view.gameObject.Destroy();
                }
            }
        }

        // No RPC is buffered here, so there is none to remove.
        public static void RemoveRPCs(NetworkViewID viewID)
        {
        }

        public static void RemoveRPCs(NetworkPlayer playerID)
        {
        }

        public static void RemoveRPCs(NetworkPlayer playerID, int group)
        {
        }
    }
}
