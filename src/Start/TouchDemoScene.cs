/*
 * Builds the touch demo scene in code: three cameras 100 units apart along x, the EasyTouch
 * component, selectable boxes, boxes on layers 8, 9 and 10, and objects that carry the demo
 * scripts. Every box comes from Box, and scripts that need scene references get them from Add as
 * name and value pairs.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.StandIn;
using static Build;

/// <summary>
/// The touch kit's demo scene "TouchDemo": cameras, the EasyTouch component, cubes to select, an object
/// to double tap, objects on layers 8 to 10, and the objects that hold the demo scripts.
/// </summary>
static class TouchDemoScene
{
    public static void Create()
    {
        Camera main = Obj("MainCamera").AddComponent<Camera>();
        // The tag lets Camera.main find this camera, and EasyTouch's picking tries Camera.main
        // before any added camera.
        main.tag = "MainCamera";
        main.transform.position = new Vector3(0, 0, -10);
        Camera cam2 = Obj("Camera2").AddComponent<Camera>();
        cam2.transform.position = new Vector3(100, 0, -10);
        Camera cam3 = Obj("Camera3").AddComponent<Camera>();
        cam3.transform.position = new Vector3(200, 0, -10);
        Obj("EasyTouch").AddComponent<EasyTouch>();

        Obj("CubeSelect").AddComponent<CubeSelect>();
        for (int i = 0; i < 3; i++)
            Box("Cube", new Vector3(3 * i - 3, 2, 0), 0);
        Box("DoubleTapMe", new Vector3(0, -2, 0), 0).AddComponent<DoubleTapMe>();
        Box("Layer8Cube", new Vector3(-3, -2, 0), 8);
        Box("Layer9Cube", new Vector3(3, -2, 0), 9);
        // At x = 100 it sits in front of Camera2 at (100, 0, -10), far outside the main camera's
        // view.
        Box("Layer10Cube", new Vector3(100, 0, 0), 10);
        Box("Camera3Cube", new Vector3(200, 0, 0), 0);

        GameObject marker = Engine.Prefab("FingerMarker");
        marker.AddComponent<FingerTouch>();
        Add<MutliFingersScreenTouch>(Obj("MultiFingers"), "touchGameObject", marker);
        Add<MultiCameraUI>(Obj("MultiCameraUI"), "cam2", cam2, "cam3", cam3);
        Obj("MultiLayerUI").AddComponent<MultiLayerUI>();
        Obj("LoadExamples").AddComponent<LoadExamples>();
    }

    static GameObject Box(string name, Vector3 position, int layer)
    {
        GameObject box = Obj(name);
        box.transform.position = position;
        box.layer = layer;
        box.AddComponent<BoxCollider>();
        // The channels are 0–255 values divided by 255, because Color takes 0 to 1.
        box.AddComponent<MeshRenderer>().material.color = new Color(60f / 255f, 143f / 255f, 201f / 255f);
        return box;
    }
}
