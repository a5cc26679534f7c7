/*
 * Spawns a networked Player prefab at this object's pose when OnNetworkLoadedLevel arrives, and
 * when a player disconnects clears its group-0 RPCs and destroys its objects.
 */
using UnityEngine;
using System;
[Serializable]
public class Instantiate : MonoBehaviour
{
    public Transform SpaceCraft;

    public Instantiate()
    {
    }

    public virtual void OnNetworkLoadedLevel()
    {
        Network.Instantiate(Resources.Load("Player"), this.transform.position, this.transform.rotation, 0);
    }

    public virtual void OnPlayerDisconnected(NetworkPlayer player)
    {
        Network.RemoveRPCs(player, 0);
        Network.DestroyPlayerObjects(player);
    }

    public virtual void Main()
    {
    }
}
