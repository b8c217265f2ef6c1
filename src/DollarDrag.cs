/*
 * Drags "Dollars"-tagged notes with one touch, but only while the static CanDrag flag is set; a
 * note released elsewhere snaps back to its start. A note that collides with an object whose tag
 * matches its own clone name is hidden. The name the CheckingDollarName probe then finds is passed
 * to the GameManager. A mismatch flashes the note red for half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class DollarDrag : MonoBehaviour 
{
    public static GameObject gameObjectToDrag;

    Vector3 StartPosition;
    Vector3 GOcenter;
    Vector3 touchPosition;
    Vector3 offset;
    bool draggingMode;
    Vector3 NewGOCenter;
    bool HasToReturn;

    GameManager TempGameManager;
    CheckingDollarName TempCD;

    bool Once;

    public static bool CanDrag;

    void Start()
    {
        StartPosition = transform.position;
        // CanDrag is static, so each instance that starts resets it for all notes, and dragging
        // stays off until something sets it true.
        CanDrag = false;
        HasToReturn = true;
        // Each instance overwrites this shared field, so the last one to start holds it until a
        // touch picks a note.
        gameObjectToDrag = gameObject;
        TempGameManager = FindObjectOfType<GameManager>();
        TempCD = FindObjectOfType<CheckingDollarName>();
        Once = true;
    }

    void Update()
    {
        if (CanDrag)
        {
            if (Input.touchCount != 1)
            {
                draggingMode = false;
                return;
            }

            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                if (hit.collider != null && hit.collider.tag == "Dollars")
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
                        transform.position = Vector3.MoveTowards(transform.position, StartPosition, Mathf.Infinity);
                        draggingMode = false;
                    }
                }
            }
        }
    }


    
    void OnCollisionEnter2D(Collision2D col)
    {
        // Instantiated copies are named after their prefab plus "(Clone)". A note named X(Clone)
        // therefore matches only an object tagged X.
        if(gameObject.name == (col.gameObject.tag + "(Clone)"))
        {
            // Deactivating does not stop this method, so the remaining lines still run on the
            // hidden note.
            gameObject.SetActive(false);
            TempGameManager.SwitchFunctionForThumb(TempCD.CheckForDollarsName(null));
            HasToReturn = false;
            gameObject.GetComponent<Image>().color = Color.white;
            
        }
        else
        {
            gameObject.GetComponent<Image>().color = Color.red;
            Invoke("SetBackColor", 0.5f);
        }
    }

    void SetBackColor()
    {
        gameObject.GetComponent<Image>().color = Color.white;
    }
}
