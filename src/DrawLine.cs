/*
 * Animates one puzzle segment from its start point to its end point, one step per frame, then
 * reports to the parent DrawLinePuzzleHandler whether it crossed a wire. SetLineData starts it and
 * tests for the wire, Update extends it, and a true lineInfo broadcast resets and hides it.
 */
using System;
using UnityEngine;

public class DrawLine : MonoBehaviour
{
    private LineRenderer lineRenderer;
    [SerializeField]
    private Material greenMaterial;
    [SerializeField]
    private Material redMaterial;
    private float counter;
    private float dist;
    public Transform origin;
    public Transform destinationPoint;
    private Vector3 pointA = Vector3.zero;
    private Vector3 pointB = Vector3.zero;
    private Vector3 pointALongLine = Vector3.zero;
    public float lineSpeed = 5f;
    // Lerp along Line
    private float x;
    private bool isLineDrawn;
    public bool isCorrectLine;
    // Wire
    private MeshRenderer wireMeshRenderer;
    [SerializeField]
    private Material redWireMaterial;
    [SerializeField]
    private Material greenWireMaterial;
    private RaycastHit wireHit;
    [SerializeField]
    private bool isLastLine;

    void OnEnable()
    {
       DrawLinePuzzleHandler.lineInfo += ResetLine;
    }

    void OnDisable()
    {
        DrawLinePuzzleHandler.lineInfo -= ResetLine;
    }

    /// <summary>
    /// Anchors vertex 0 at the start and draws the first step at once; Update keeps extending only
    /// while isLineDrawn is false, which ResetLine restores.
    /// </summary>
    public void SetLineData(Transform startPoint, Transform endPoint)
    {
        counter = 0;
        origin = startPoint;
        destinationPoint = endPoint;
        pointA = origin.position;
        pointB = destinationPoint.position;

        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetPosition(0, origin.position);

        dist = Vector3.Distance(origin.position, destinationPoint.position);
        DrawLineContinuously();

        isCorrectLine = CheckForWire();
    }


    void Update()
    {
        // Move Line drenderer from A to B
        if(isLineDrawn)
            return;

        DrawLineContinuously();
    }

    private void DrawLineContinuously()
    {
        if(counter < 1)
        {
            // counter is the drawn fraction of the line: with lineSpeed 5 each call adds 0.02,
            // whatever the length, and the line is complete when it reaches 1.
            counter += .1f / lineSpeed;
            // Lerp clamps counter to 0..1, so x never passes dist; for example dist 10 at counter
            // 0.3 gives 3 units.
            x = Mathf.Lerp(0, dist, counter);

            // Walks x units from pointA toward pointB, so vertex 1 moves along the straight line
            // to the destination.
            pointALongLine = x * Vector3.Normalize(pointB - pointA) + pointA;
            lineRenderer.SetPosition(1, pointALongLine);
        }
        else
        {
            // Reached End Position
            isLineDrawn = true;

            // The final segment counts as correct without touching a wire.
            if(isLastLine)
                isCorrectLine = true;

            if(isCorrectLine)
                ChangeWireAndLineRenderer();

            // The handler then either advances to the next segment or broadcasts a reset.
            if(GetComponentInParent<DrawLinePuzzleHandler>())
                GetComponentInParent<DrawLinePuzzleHandler>().DrawnLineResult(isCorrectLine);
        }
    }

    private bool CheckForWire()
    {
        // Only the first collider on the segment is examined; it counts only if tagged Wire, and
        // its MeshRenderer is kept for recoloring.
        if(Physics.Linecast(origin.position, destinationPoint.position, out wireHit))
        {
            if(wireHit.collider.tag.Equals("Wire"))
            {
                if(wireHit.collider.GetComponent<MeshRenderer>())
                    wireMeshRenderer = wireHit.collider.GetComponent<MeshRenderer>();

                return true;
            }

            return false;
        }

        return false;
    }

    private void ChangeWireAndLineRenderer()
    {
        lineRenderer.material = greenMaterial;

        if(wireMeshRenderer)
            wireMeshRenderer.material = greenWireMaterial;
    }

    /// <summary>
    /// Runs for every enabled line through the static lineInfo broadcast: sets the red material,
    /// moves all vertices to Vector3.zero, sets the wire's red material and deactivates the object,
    /// which also unsubscribes it.
    /// </summary>
    private void ResetLine(bool isReset)
    {
        if(isReset)
        {
            isCorrectLine = false;
            lineRenderer.material = redMaterial;
            origin = null;
            destinationPoint = null;
            isLineDrawn = false;

            for (int i = 0; i < lineRenderer.positionCount; i++)
            {
                lineRenderer.SetPosition(i, Vector3.zero);
            }
            
            if(wireMeshRenderer)
                wireMeshRenderer.material = redWireMaterial;

            wireMeshRenderer = null;

            gameObject.SetActive(false);
        }
    }
}
