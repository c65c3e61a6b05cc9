// Stand-in for the EasyTouch touch kit: the mouse as finger 0, touch start, simple and double tap, raycast picking.
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void DoubleTapHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;
        public static event SimpleTapHandler On_SimpleTap;
        public static event DoubleTapHandler On_DoubleTap;

        public static EasyTouch instance;

        const float TapTime = 0.5f, TapDistance = 20f;

        readonly List<Camera> cameras = new List<Camera>();
        bool autoSelect = true;
        bool autoUpdatePickedObject = true;
        LayerMask pickableLayers = 1;

        bool wasDown, hasLastTap;
        float downTime, lastTapTime;
        Vector2 downPosition, lastTapPosition;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            instance = this;
        }

        void Update()
        {
            bool down = Input.GetMouseButton(0);
            Vector2 position = Input.mousePosition;
            if (down && !wasDown)
            {
                downTime = Time.time;
                downPosition = position;
                if (On_TouchStart != null)
                    On_TouchStart(MakeGesture(position));
            }
            else if (!down && wasDown && Time.time - downTime <= TapTime && (position - downPosition).magnitude <= TapDistance)
            {
                if (hasLastTap && Time.time - lastTapTime <= TapTime && (position - lastTapPosition).magnitude <= TapDistance)
                {
                    hasLastTap = false;
                    if (On_DoubleTap != null)
                        On_DoubleTap(MakeGesture(position));
                }
                else
                {
                    hasLastTap = true;
                    lastTapTime = Time.time;
                    lastTapPosition = position;
                    if (On_SimpleTap != null)
                        On_SimpleTap(MakeGesture(position));
                }
            }
            wasDown = down;
        }

        Gesture MakeGesture(Vector2 position)
        {
            Gesture gesture = new Gesture();
            gesture.fingerIndex = 0;
            gesture.position = position;
            gesture.pickedObject = autoSelect ? Pick(position) : null;
            return gesture;
        }

        /// <summary>The object of the nearest collider under the pointer, through the first camera whose ray hits.</summary>
        GameObject Pick(Vector2 position)
        {
            List<Camera> order = new List<Camera>();
            order.Add(Camera.main);
            order.AddRange(cameras);
            foreach (Camera cam in order)
            {
                RaycastHit hit;
                if (cam != null && cam.isActiveAndEnabled && Physics.Raycast(cam.ScreenPointToRay(position), out hit, float.PositiveInfinity, pickableLayers))
                    return hit.collider.gameObject;
            }
            return null;
        }

        public static void AddCamera(Camera cam, bool guiCam)
        {
            // The guiCam flag is not kept in this stub, so every added camera is used for picking;
            // EasyTouch records whether a camera is a GUI camera.
            if (instance != null && cam != null && !instance.cameras.Contains(cam))
                instance.cameras.Add(cam);
        }

        public static void RemoveCamera(Camera cam)
        {
            if (instance != null)
                instance.cameras.Remove(cam);
        }

        public static void SetEnableAutoSelect(bool enable)
        {
            if (instance != null)
                instance.autoSelect = enable;
        }

        public static void SetAutoUpdatePickedObject(bool value)
        {
            if (instance != null)
                instance.autoUpdatePickedObject = value;
        }

        public static LayerMask Get3DPickableLayer()
        {
            return instance != null ? instance.pickableLayers : (LayerMask)1;
        }

        public static void Set3DPickableLayer(LayerMask mask)
        {
            if (instance != null)
                instance.pickableLayers = mask;
        }
    }
}
