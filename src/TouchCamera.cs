/*
 * Pans and pinch-zooms an orthographic camera by touch, keeping the view inside the area seen at
 * the starting size. Start records that original view size. Each Update first pins the camera to
 * originPosition when the size is 13.9 or more, or clamps its position otherwise, and then reads
 * touches. oldTouchPositions holds the previous frame's touches: only slot 0 set means a
 * one-finger pan, both slots set means a pinch. Whenever the touch count changes, tracking
 * restarts rather than applying a jump.
 */
using UnityEngine;



public class TouchCamera : MonoBehaviour {



    /// <summary>
    /// Nullable, so null means "no touch tracked". Slot 1 is non-null only during a pinch.
    /// </summary>
    private Vector2?[] oldTouchPositions = {
            null,
            null
        };
    private Vector2 oldTouchVector;
    private float oldTouchDistance;
    private Camera cam;
    private float oriHeight;
    private float oriWidth;
    public float curHeight;
    public float curWidth;
    private float minX;
    private float maxX;
    private float minY;
    private float maxY;
	private float panDistance;
	// back to origin position
	private Vector3 originPosition;

    // Use this for initialization
    void Start () {
        cam = Camera.main;
        
		// The full orthographic view height is twice orthographicSize, and width is height times
		// aspect. For example, size 13.9 and aspect 1.5 give 27.8 by 41.7 world units.
		oriHeight = 2f * cam.orthographicSize;
		oriWidth = oriHeight * cam.aspect;
		// Home position used whenever the camera is fully zoomed out.
		originPosition = new Vector3 (0, 0, -16);

    }


    void Update()
    {

        // At 13.9 or more the camera counts as fully zoomed out and is pinned home. Below that,
        // the bounds are recomputed from the current size.
        if(GetComponent<Camera>().orthographicSize >= 13.9f)
        {
            if(transform.position != originPosition)
            {
                transform.position = originPosition;
            }
        }
        else {
            

            curHeight = 2f * cam.orthographicSize;
            curWidth = curHeight * cam.aspect;
            // The allowed offset on each axis is half the difference between the original and
            // current extents, symmetric around 0. For example, original width 41.7 and current
            // width 30 give maxX 5.85 and minX -5.85.
            maxX = (oriWidth - curWidth) / 2;
            minX = maxX * -1;
            maxY = (oriHeight - curHeight) / 2;
            minY = maxY * -1;



            if (transform.position.x >= maxX)
            {
                transform.position = new Vector3(maxX, transform.position.y, transform.position.z);
            }

            if (transform.position.x <= minX)
            {
                transform.position = new Vector3(minX, transform.position.y, transform.position.z);
            }

            if (transform.position.y >= maxY)
            {
                transform.position = new Vector3(transform.position.x, maxY, transform.position.z);
            }

            if (transform.position.y <= minY)
            {
                transform.position = new Vector3(transform.position.x, minY, transform.position.z);
            }
        }
      

        // With no touches, tracking is cleared so the next touch starts a fresh pan.
        if (Input.touchCount == 0)
        {
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;


        }
        else if (Input.touchCount == 1)
        {
            Debug.Log("touchCount");
            // A new pan anchor is set when nothing is tracked, or when coming from a pinch (slot 1
            // set). This keeps the camera from jumping when one finger of a pinch lifts.
            if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = null;
            }
            else
            {


                Vector2 newTouchPositions = Input.GetTouch(0).position;
                panDistance = Vector2.Distance (oldTouchPositions [0].Value, newTouchPositions);

                // Movement under 20 pixels from the anchor is ignored and the anchor is kept. A
                // slow drag therefore builds up until it passes 20 pixels and then moves in one
                // step.
                if (panDistance > 20.0f) {
                    // orthographicSize * 2 / pixelHeight is world units per pixel. For example,
                    // size 10 on a 1000 px screen gives 0.02, so a 50 px drag moves 1 unit. Using
                    // old minus new moves the camera opposite to the finger.
                    transform.position += transform.TransformDirection ((oldTouchPositions [0] - newTouchPositions).Value * GetComponent<Camera> ().orthographicSize / GetComponent<Camera> ().pixelHeight * 2);



                    // The bounds are re-applied right after the move, so the pan cannot leave the
                    // allowed area for a frame.
                    curHeight = 2f * cam.orthographicSize;
                    curWidth = curHeight * cam.aspect;
                    maxX = (oriWidth - curWidth) / 2;
                    minX = maxX * -1;
                    maxY = (oriHeight - curHeight) / 2;
                    minY = maxY * -1;



                    if (transform.position.x >= maxX) {
                        transform.position = new Vector3 (maxX, transform.position.y, transform.position.z);
                    }

                    if (transform.position.x <= minX) {
                        transform.position = new Vector3 (minX, transform.position.y, transform.position.z);
                    }

                    if (transform.position.y >= maxY) {
                        transform.position = new Vector3 (transform.position.x, maxY, transform.position.z);
                    }

                    if (transform.position.y <= minY) {
                        transform.position = new Vector3 (transform.position.x, minY, transform.position.z);
                    }

                    oldTouchPositions [0] = newTouchPositions;
                }
            }
        }
        else
        {
            // At the start of a pinch, both touches and their distance are recorded and no zoom is
            // applied this frame.
            if (oldTouchPositions[1] == null)
            {

                // Second touch began.  Store the positions, and initial touch vector and distance.
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = Input.GetTouch(1).position;

                oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                oldTouchDistance = oldTouchVector.magnitude;

            }
            else
            {
                // We're currently tracking both touchs.

                Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);

                Vector2[] newTouchPositions = {
                    Input.GetTouch(0).position,
                    Input.GetTouch(1).position
            };
                Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                float newTouchDistance = newTouchVector.magnitude;

                // Zooms about the pinch midpoint. (p0 + p1 - screen) is twice the midpoint's pixel
                // offset from the screen centre, and size / screen.y is half the world units per
                // pixel. The product is therefore the midpoint offset in world units at the old
                // size. The camera shifts by it here and back by the new midpoint at the new size,
                // so the point under the fingers stays put.
                transform.position += transform.TransformDirection(((oldTouchPositions[0] + oldTouchPositions[1] - screen) * GetComponent<Camera> ().orthographicSize / screen.y).Value);


                // The size scales by old distance over new distance: fingers spreading from 100 to
                // 200 px halve the size, which zooms in.
                GetComponent<Camera>().orthographicSize *= oldTouchDistance / newTouchDistance;



                // The size is kept between 8 and 13.9. Reaching 13.9 also sends the camera home.
                // The shift below still runs afterwards, and the check at the top of the next
                // Update pins the camera back.
                if (GetComponent<Camera>().orthographicSize <= 8) {
                    GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize, 8);
                }

                if (GetComponent<Camera>().orthographicSize >= 13.9f)
                {
                    GetComponent<Camera>().orthographicSize = Mathf.Min(GetComponent<Camera>().orthographicSize, 13.9f);
                    transform.position = originPosition;

                }
                transform.position -= transform.TransformDirection((newTouchPositions[0] + newTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y);




                // Store the current state as the last frame.
                oldTouchPositions[0] = newTouchPositions[0];
                oldTouchPositions[1] = newTouchPositions[1];
                oldTouchVector = newTouchVector;
                oldTouchDistance = newTouchDistance;


               

            }
        }

    }
}
