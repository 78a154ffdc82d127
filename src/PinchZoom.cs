using UnityEngine;

public class PinchZoom : MonoBehaviour {
	public float orthoZoomSpeed = 0.01f;        // The rate of change of the orthographic size in orthographic mode.
    // Update is called once per frame
    void Update()
    {
        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
            
            // Fingers moving closer give a positive difference and widen the view: 300 px apart
            // becoming 200 px adds 100 × 0.01 = 1 to orthographicSize.
            GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
			// Keeps orthographicSize between 8 and 13.9 after each two-finger step; any other
			// touch count leaves the camera unchanged.
			if (GetComponent<Camera>().orthographicSize <= 8) {
				GetComponent<Camera>().orthographicSize = Mathf.Max (GetComponent<Camera>().orthographicSize, 8f);
			} else if (GetComponent<Camera>().orthographicSize >= 13.9f) {
				GetComponent<Camera>().orthographicSize = Mathf.Min (GetComponent<Camera>().orthographicSize, 13.9f);
			}
        }
    }
}
