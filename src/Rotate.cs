using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float speed;
    public bool isClockWise;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // speed is in degrees per second, so 90 gives a quarter turn each second at any frame
        // rate. A negative z angle turns clockwise as seen by a camera looking along +z.
        if (isClockWise)
        {
            transform.Rotate(0, 0, -Time.deltaTime * speed, Space.Self);
        }
        else
        {
            transform.Rotate(0, 0, Time.deltaTime * speed, Space.Self);
        }
    }
}
