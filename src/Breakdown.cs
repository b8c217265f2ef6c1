/*
 * Lets a single touch drag any object tagged "ReturnDollars", keeping the offset between finger
 * and object so the object does not jump to the touch point. When the touch ends, this component's
 * own object snaps back to its start unless it has hit the "Wallet". The first wallet hit is
 * reported to the GameManager. The dragged object is held in a static field shared by every
 * instance.
 */
using UnityEngine;

public class Breakdown : MonoBehaviour 
{
    public static GameObject gameObjectToDrag;

    Vector3 StartPosition;
    Vector3 GOcenter;
    Vector3 touchPosition;
    Vector3 offset;
    bool draggingMode;
    Vector3 NewGOCenter;
    bool HasToReturn;

    CheckingDollarName TempCD;

    bool Once;

    GameManager TempGameManager;


    void Start()
    {
        TempGameManager = FindObjectOfType<GameManager>();
        StartPosition = transform.position;
        HasToReturn = true;
        TempCD = FindObjectOfType<CheckingDollarName>();
        Once = true;
    }

    void Update()
    {
        // Any touch count other than one cancels the drag, so a second finger leaves the object
        // where it is.
        if (Input.touchCount != 1)
        {
            draggingMode = false;
            return;
        }

        Touch touch = Input.touches[0];

        if(touch.phase == TouchPhase.Began)
        {
            // Here Input.mousePosition follows the touch. A zero direction makes the ray test only
            // the point under the finger.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null && hit.collider.tag == "ReturnDollars")
            {
                gameObjectToDrag = hit.collider.gameObject;

                GOcenter = gameObjectToDrag.transform.position;
                touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                offset = touchPosition - GOcenter;

                draggingMode = true;
            }
        }

        if (draggingMode && touch.phase == TouchPhase.Moved)
        {
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            NewGOCenter = touchPosition - offset;
            gameObjectToDrag.transform.position = NewGOCenter;
        }

        if (draggingMode)
        {
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (HasToReturn)
                {
                    // With an unbounded step, MoveTowards lands on StartPosition in one frame, so
                    // this is an instant snap rather than an animation.
                    transform.position = Vector3.MoveTowards(transform.position, StartPosition, Mathf.Infinity);
                    draggingMode = false;
                }
            }
        }
    }



    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Wallet")
        {
            // Once this is cleared, releasing the touch no longer snaps the object back.
            HasToReturn = false;
            // Counted once per note: the unit comes off ReqAmount and the next one is handed out.
            if (Once)
            {
                Once = false;
                TempGameManager.ReqAmount--;
                TempGameManager.ReturnMoney();
            }
        }
    }
}
