/*
 * Drags whichever 2D collider lies under the mouse while the left button is held. It keeps the
 * grab offset so the object moves with the cursor rather than centring on it. The grabbed object
 * sits in a static field shared by all instances.
 */
using UnityEngine;

public class DragUI : MonoBehaviour 
{

    public static GameObject gameObjectToDrag;

    Vector3 StartPosition;
    Vector3 GOcenter;
    Vector3 touchPosition;
    Vector3 offset;
    bool draggingMode;
    Vector3 NewGOCenter;

    void Start()
    {
        StartPosition = transform.position;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Each new press clears the previous drag first, so clicking empty space stops
            // dragging.
            draggingMode = false;
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            // RaycastHit2D converts to true only when a collider was hit.
            if (hit)
            {
                print(hit.collider.gameObject.name);
                gameObjectToDrag = hit.collider.gameObject;
                GOcenter = gameObjectToDrag.transform.position;
                touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                offset = touchPosition - GOcenter;

                draggingMode = true;
            }


            
        }


        // The drag continues while the button is held; a press over no collider drags nothing.
        if (Input.GetMouseButton(0) && draggingMode)
        {
            
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            NewGOCenter = touchPosition - offset;
            gameObjectToDrag.transform.position = NewGOCenter;
        }

        
    }
   
    void OnCollisionEnter2D(Collision2D col)
    {
        print("Lol");
    }
}
