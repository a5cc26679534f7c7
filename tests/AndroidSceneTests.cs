using System;
using UnityEngine;
using Xunit;

public class AndroidSceneTests
{
    // Fixes: the origin, 0.001 degrees north and east of it, over the low bridge 40 m east, outside
    // every collider, inside the building 40 m south and in the Graphics box 80 m south.
    private const string Origin = "gps 37.775047 20.88951";
    private const string NorthEast = "gps 37.776047 20.89051";
    private const string North = "gps 37.776047 20.88951";
    private const string OverBridge = "gps 37.775047 20.889965";
    private const string OverNothing = "gps 37.7589 20.869";
    private const string InBuilding = "gps 37.774687 20.88951";
    private const string InGraphics = "gps 37.774327 20.88951";
    // Taps: Options, then the menu's rows (50 high from the top), the message's OK and the audio buttons.
    private const string Options = "tap 60 35";
    private const string Calibrate = "tap 240 25";
    private const string NavigationMesh = "tap 240 75";
    private const string MapView = "tap 240 125";
    private const string Connect = "tap 240 175";
    private const string StartServer = "tap 240 225";
    private const string GyroscopeCorrection = "tap 240 375";
    private const string PausePlay = "tap 215 710";
    private const string Stop = "tap 265 710";

    [Fact]
    public void GpsWalkPutsTheCameraAtTheFixInMetresAtEyeHeight()
    {
        Play.Scene("android", NorthEast);
        Play.Near(new Vector3(87.9f, 2.7f, 111.2f), Play.CameraPosition, 0.5f);

        Play.Scene("android", "");
        Assert.Equal(857, Play.CameraPosition.x, 0.01f);
        Assert.Equal(826, Play.CameraPosition.z, 0.01f);

        // Before the first fix the camera waits at the pinned point, then goes straight to the fix.
        Play.Scene("android", "gps", "");
        Assert.Equal(857, Play.CameraPosition.x, 0.01f);
        Play.Lines(Origin);
        Play.Near(new Vector3(0, 2.7f, 0), Play.CameraPosition, 0.01f);
    }

    [Fact]
    public void EyeHeightIs20OverAnotherObjectOrNothingAnd2Point7WithoutTheNavigationMesh()
    {
        Play.Scene("android", OverBridge);
        Assert.Equal(20, Play.CameraPosition.y, 0.01f);
        Play.Lines(Options, "", NavigationMesh, "");
        Assert.Equal(2.7f, Play.CameraPosition.y, 0.01f);

        Play.Scene("android", OverNothing);
        Assert.Equal(20, Play.CameraPosition.y, 0.01f);
    }

    [Fact]
    public void NewFixGlidesThereOver80Frames()
    {
        Play.Scene("android", Origin, North);
        Assert.Equal(0, Play.CameraPosition.z, 0.1f);
        Play.Frames(40);
        Assert.Equal(55.6f, Play.CameraPosition.z, 0.5f);
        Play.Frames(40);
        Assert.Equal(111.2f, Play.CameraPosition.z, 0.5f);
    }

    [Fact]
    public void CalibrateMapsTheFixOntoTheCalibrationPoint()
    {
        Play.Scene("android", Origin, Options, "", Calibrate);
        Play.Frames(81);
        Assert.True(Play.Drawn("Button \"Reset\""));
        Play.Near(new Vector3(932.0f, 2.7f, 1309.9f), Play.CameraPosition, 1);
    }

    [Fact]
    public void ResetAfterCalibrateReturnsToTheRawFix()
    {
        Play.Scene("android", Origin, Options, "", Calibrate);
        Play.Frames(81);
        Play.Lines(Calibrate);
        Play.Frames(81);
        Assert.True(Play.Drawn("Button \"Calibrate\""));
        Play.Near(new Vector3(0, 2.7f, 0), Play.CameraPosition, 0.01f);
    }

    [Fact]
    public void MapViewLooksDownOrthographicallyOnTheIcon()
    {
        Play.Scene("android", Origin, Options, "", MapView, "");
        Play.Near(new Vector3(857, 1500, 826), Play.CameraPosition, 0.01f);
        Assert.Equal(1, Camera.main.projectionMatrix.m33);
        Play.Near(new Vector3(0, -1, 0), Camera.main.transform.forward, 0.001f);
        Play.Near(new Vector3(0, 1480, 0), GameObject.Find("icon_3d").transform.position, 0.01f);
    }

    [Fact]
    public void FpsViewRestoresThePerspectiveAndParksTheIcon()
    {
        Play.Scene("android", Origin, Options, "");
        Matrix4x4 perspective = Camera.main.projectionMatrix;
        Play.Lines(MapView, "", MapView, "");
        Assert.Equal(perspective, Camera.main.projectionMatrix);
        Play.Near(new Vector3(0, 2.7f, 0), Play.CameraPosition, 0.01f);
        Assert.Equal(-200, GameObject.Find("icon_3d").transform.position.y);
    }

    [Fact]
    public void GyroscopeTurnsTheCamera()
    {
        Play.Scene("android", Origin, Play.Gyro(90));
        Play.Near(new Vector3(1, 0, 0), Camera.main.transform.forward, 0.001f);
    }

    [Fact]
    public void GyroscopeCorrectionIgnoresSmallTurnsAndSlerpsLargeOnes()
    {
        Play.Scene("android", Origin, Options, "", GyroscopeCorrection, Play.Gyro(2));
        Play.Near(new Vector3(0, 0, 1), Camera.main.transform.forward, 0.00001f);
        Play.Lines(Play.Gyro(90));
        float turned = Camera.main.transform.forward.x;
        Assert.InRange(turned, 0.1f, 0.9f);
    }

    [Fact]
    public void TapsOpenThePanelsAndTheItemsMessage()
    {
        Play.Scene("android", Origin, "tap 49 400");
        Assert.True(Play.Drawn("Box \"Standing man\""));
        Play.Lines("tap 240 740", "tap 145 400");
        Assert.True(Play.Drawn("Box \"Artefact\""));
        Play.Lines("tap 240 740", "tap 240 400");
        Assert.True(Play.Drawn("Label \"St Pantes church.\""));
        Assert.True(Play.Drawn("Texture \"church\" (5, 0, 470, 352.5)"));
        Play.Lines("drag 240 400 0 30", "");
        Assert.True(Play.Drawn("ScrollView \"(0.0, 30.0)\""));
        Play.Lines("tap 240 750", "");
        Assert.False(Play.Drawn("Button \"OK\""));
        Assert.True(Play.Drawn("Button \"Options\""));
    }

    [Fact]
    public void TappedObjectThatIsNoItemIsOnlyLogged()
    {
        Play.Scene("android", Origin, "tap 431 400", "");
        Assert.Contains("tree", Play.Log.ToString());
        Assert.False(Play.Drawn("Box"));
        Assert.True(Play.Drawn("Button \"Options\""));
    }

    [Theory]
    [InlineData("android")]
    [InlineData("desktop")]
    public void SkyMatchesTheLocalHour(string scene)
    {
        Play.Scene(scene, "");
        bool day = DateTime.Now.Hour >= 6 && DateTime.Now.Hour <= 20;
        Assert.Equal(day ? 1 : 0, Play.Count("skyDay(Clone)"));
        Assert.Equal(day ? 0 : 1, Play.Count("skyNight(Clone)"));
    }

    [Fact]
    public void ConnectSpawnsTheAvatarThatFollowsUntilDisconnect()
    {
        Play.Scene("android", Origin, Options, "", Connect, "");
        Assert.Equal(1, Play.Count("Player(Clone)"));
        Assert.True(Play.Drawn("Label \"IP Adress: 127.0.0.1:25000\""));
        Play.Lines(North);
        Play.Frames(80);
        Assert.Equal(Play.CameraPosition, GameObject.Find("Player(Clone)").transform.position);
        Play.Lines("join", "leave");
        Assert.Equal(1, Play.Count("Player(Clone)"));
        Play.Lines(Connect);
        Assert.Equal(0, Play.Count("Player(Clone)"));
    }

    [Fact]
    public void RemotePlayerLeavingLeavesTheOthersAvatars()
    {
        Play.Scene("android", Origin, Options, "", StartServer, "join", "join", "leave");
        Assert.Equal(2, Play.Count("Player(Clone)"));
        Assert.Equal(Play.CameraPosition, GameObject.Find("Player(Clone)").transform.position);
    }

    [Fact]
    public void ExitButtonAndAnyPauseQuit()
    {
        Play.Scene("android", Origin, "tap 430 765");
        Assert.True(Host.Quitting);

        Play.Scene("android", Origin, "send MainCamera OnApplicationPause");
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void AudioPlaysInRangeAndItsButtonsPauseAndPlay()
    {
        Play.Scene("android", Origin);
        AudioSource audio = GameObject.Find("audioGuide").GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        Assert.True(Play.Drawn("Button \"stop\""));
        Play.Lines(PausePlay, "");
        Assert.False(audio.isPlaying);
        Assert.True(Play.Drawn("Button \"play\""));
        Play.Lines(PausePlay);
        Assert.True(audio.isPlaying);
    }

    [Fact]
    public void AudioIsSilentOutOfRangeAndAfterStop()
    {
        Play.Scene("android", North);
        Assert.False(GameObject.Find("audioGuide").GetComponent<AudioSource>().isPlaying);
        Assert.False(Play.Drawn("Button \"stop\""));

        Play.Scene("android", Origin, Stop, "", "");
        Assert.False(GameObject.Find("audioGuide").GetComponent<AudioSource>().isPlaying);

        Play.Scene("android", Origin, North);
        Play.Frames(80);
        Assert.False(GameObject.Find("audioGuide").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void HistoryShowsInsideTheBuilding()
    {
        Play.Scene("android", InBuilding);
        Assert.True(Play.Drawn("Box \"History\""));

        Play.Scene("android", Origin);
        Assert.False(Play.Drawn("Box \"History\""));
    }

    [Fact]
    public void HistoryShowsOnTheFacesOfTheBuilding()
    {
        Play.Scene("android", Origin);
        GameObject building = GameObject.Find("building");
        building.transform.position = Play.CameraPosition;
        building.GetComponent<BoxCollider>().size = Vector3.zero;
        Play.Frames(1);
        Assert.True(Play.Drawn("Box \"History\""));
    }

    [Fact]
    public void WalkerFollowsTheCameraAndItsForward()
    {
        Play.Scene("android", North, Play.Gyro(90));
        Transform walker = GameObject.Find("walker").transform;
        Assert.Equal(Play.CameraPosition, walker.position);
        Play.Near(new Vector3(1, 0, 0), walker.forward, 0.001f);
    }

    [Fact]
    public void WalkerTouchingGraphicsShowsItsName()
    {
        Play.Scene("android", Origin);
        Assert.False(Play.Drawn("Label \"Graphics\""));

        Play.Scene("android", InGraphics);
        Assert.True(Play.Drawn("Label \"Graphics\""));
    }

    [Fact]
    public void ToggleVisibilityHidesAndShowsTheStatue()
    {
        Play.Scene("android", "", "send statue ToggleVisibility false");
        Assert.False(GameObject.Find("statue").GetComponent<Renderer>().enabled);
        Assert.False(GameObject.Find("plinth").GetComponent<Renderer>().enabled);
        Play.Lines("send statue ToggleVisibility true");
        Assert.True(GameObject.Find("plinth").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void InventoryLogsTheAnswers()
    {
        Play.Scene("android", "", "send quiz parseXML");
        Assert.Contains("AnswerText = Behind St Pantes church  Correct = true", Play.Log.ToString());
        Assert.Contains("AnswerText = In the fountain  Correct = false", Play.Log.ToString());
    }

    [Fact]
    public void InventoryWithoutAFileLogsNothing()
    {
        Play.Scene("android", "");
        GameObject.Find("quiz").GetComponent<Inventory>().XMLFile = null;
        Play.Lines("send quiz parseXML");
        Assert.DoesNotContain("Answer", Play.Log.ToString());
    }
}
