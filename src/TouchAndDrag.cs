/*
 * Lets one finger drag an object tagged "Vege" under the main camera, then snaps it back to a
 * fixed local point on release. Only frames with exactly one touch are handled, and
 * OnCollisionEnter shares HasToReturn with Update to decide whether that snap-back happens.
 */
using UnityEngine;

public class TouchAndDrag : MonoBehaviour
{
    //Used References: https://forum.unity.com/threads/c-drag-n-drop-script-for-the-most-demanding-touch-and-or-mouse-drag-management.364662/

    private float dist;
    private bool dragging = false;
    private Vector3 offset;
    private Transform toDrag;
    private Vector3 StartPosition;
    public bool HasToReturn;

    public float speed;

    private void Start()
    {
        StartPosition = new Vector3(-109.9f, -104.9f, 0);
        HasToReturn = true;
    }

    void Update()
    {
        //This was checked to avoid many concurrent touches
        if (Input.touchCount != 1)
        {
            // Zero or several touches cancel any drag in progress, though toDrag keeps its last
            // value until a new Began hit replaces it.
            dragging = false;
            return;
        }
        Vector3 v3;

        //The touch that we'll use
        Touch touch = Input.touches[0];

        //The touch position we're currrently testing
        Vector3 pos = touch.position;

        //When the user starts tapping the screen
        if (touch.phase == TouchPhase.Began)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(pos);
            if (Physics.Raycast(ray, out hit) && hit.collider.tag == "Vege")
            {      
                Debug.Log("Here");
                toDrag = hit.transform;
                // Stores the camera-to-object depth so later screen points unproject in the
                // object's plane, e.g. object z 0 and camera z -10 give 10.
                dist = hit.transform.position.z - Camera.main.transform.position.z;
                v3 = new Vector3(pos.x, pos.y, dist);
                v3 = Camera.main.ScreenToWorldPoint(v3);
                // Keeps where the finger grabbed relative to the pivot, so the object does not
                // jump to centre itself under the touch.
                offset = toDrag.position - v3;
                dragging = true;
            }
        }

        //When the user is still touching the screen and we need to drag the object
        if (dragging && touch.phase == TouchPhase.Moved)
        {
            v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
            v3 = Camera.main.ScreenToWorldPoint(v3);
            toDrag.position = v3 + offset;
        }

        if (dragging && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
        {
            if (HasToReturn == true)
            {
                // With an unlimited step, MoveTowards returns StartPosition itself, so the object
                // snaps back in one frame.
                toDrag.localPosition = Vector3.MoveTowards(toDrag.localPosition, StartPosition, float.PositiveInfinity);
                dragging = false;
            }
            else
            {
                // When HasToReturn is false, releasing leaves the object in place and dragging
                // stays true.
                return;
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "TheBag")
        {
            // After touching the bag, snap-back stays off for this component, since only Start
            // sets HasToReturn to true.
            HasToReturn = false;
        }
    }

}
