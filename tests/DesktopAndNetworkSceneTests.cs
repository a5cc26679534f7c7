/*
 * Drives the desktop, network and android scenes through Play with tap, text and other input
 * lines, then checks the drawn controls, object counts and camera or player directions. Each test
 * begins with Play.Scene, which rebuilds the scene with a fresh log. Later lines act on the state
 * left by earlier ones, so their order matters.
 */
using UnityEngine;
using Xunit;

public class DesktopAndNetworkSceneTests
{
    [Fact]
    public void DesktopClicksOpenThePanelsAndTheMenuStartsAServer()
    {
        Play.Scene("desktop", "tap 49 400");
        Assert.True(Play.Drawn("Box \"Standing man\""));
        Play.Lines("tap 240 740", "tap 145 400");
        Assert.True(Play.Drawn("Box \"Artefact\""));
        Play.Lines("tap 240 740", "tap 100 35", "");
        Assert.True(Play.Drawn("Button \"Start Server\""));
        Play.Lines("tap 100 140");
        // The camera is turned by hand, and one more empty line is fed before the check. The
        // player's forward must then match the camera's forward within 0.001.
        Camera.main.transform.rotation = Quaternion.Euler(20, 30, 0);
        Play.Lines("");
        Assert.True(Play.Drawn("Label \"IP Adress: 127.0.0.1:25000\""));
        Play.Near(Camera.main.transform.forward, GameObject.Find("Player(Clone)").transform.forward, 0.001f);
        Play.Lines("tap 100 230");
        // After this tap, no object named Player(Clone) may remain.
        Assert.Equal(0, Play.Count("Player(Clone)"));
        Play.Lines("tap 240 765", "tap 100 140");
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void NetworkConnectsOnTheTypedPortAndShowsThePlayer()
    {
        // The trailing 25001 on the tap line is the typed port, and the label below must show it.
        Play.Scene("network", "tap 250 20 25001", "tap 50 25", "");
        Assert.True(Play.Drawn("Label \"IP Adress: 127.0.0.1:25001\""));
        Assert.True(Play.Drawn("Label \"vec : 5 0 5\""));
        Play.Lines("tap 50 35", "");
        Assert.True(Play.Drawn("Button \"Connect\""));
    }

    [Theory]
    [InlineData("network", "", "tap 250 20 abc")]
    [InlineData("desktop", "tap 100 35", "tap 300 400 abc")]
    [InlineData("android", "tap 60 35", "tap 240 325 abc")]
    public void PortThatIsNotANumberKeepsTheOldPort(string scene, string openMenu, string typePort)
    {
        // Each row gives a menu-opening line, which is empty for network, and a port tap carrying
        // the text abc. The field must still read 25000.
        Play.Scene(scene, openMenu, "", typePort, "");
        Assert.True(Play.Drawn("TextField \"25000\""));
    }

    [Fact]
    public void SpawnPointSpawnsThePlayerAndRemovesALeavingPlayersObjects()
    {
        Play.Scene("network", "tap 50 60");
        Transform player = GameObject.Find("Player(Clone)").transform;
        Assert.Equal(new Vector3(5, 0, 5), player.position);
        Play.Near(new Vector3(1, 0, 0), player.forward, 0.001f);
        // A join followed by a leave must end with exactly one Player(Clone), the one spawned by
        // the earlier tap.
        Play.Lines("join", "leave");
        Assert.Equal(1, Play.Count("Player(Clone)"));
    }
}
