using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AndroidCameraTests
{
    [Fact]
    public void GpsWalkPutsTheCameraAtTheFixInMetresAtEyeHeight()
    {
        Host.Reset();
        GameObject navMesh = new GameObject("navMesh_");
        navMesh.AddComponent<BoxCollider>().size = new Vector3(4000, 1, 4000);
        GameObject icon = new GameObject("icon_3d");
        GameObject main = new GameObject("Main Camera");
        main.AddComponent<Camera>();
        AndroidCamera script = main.AddComponent<AndroidCamera>();
        script.style = new GUIStyle();
        script.XMLFile = new TextAsset("<assets/>");
        script.icon_3d = icon.transform;
        Input.location.isEnabledByUser = true;
        Input.location.lastData = new LocationInfo { latitude = 37.776047f, longitude = 20.89051f };

        Host.Frame();

        Vector3 position = main.transform.position;
        Assert.Equal(87.9f, position.x, 0.5f);
        Assert.Equal(2.7f, position.y, 0.01f);
        Assert.Equal(111.2f, position.z, 0.5f);
    }
}
