/*
 * Reports the name of the "Dollars" object directly below it. When there is none it returns
 * "AmountisDone" and, the first time only, tells the GameManager to return money.
 */
using UnityEngine;

public class CheckingDollarName : MonoBehaviour
{

    string value;
    GameManager TempGameManager;

    public bool Once;

    void Start()
    {
        // After two seconds the object moves to the end of its sibling list, so it draws above its
        // UI siblings.
        Invoke("Setlast", 2f);
        TempGameManager = FindObjectOfType<GameManager>();
        Once = true;
    }

    void Update()
    {
    }

    public string CheckForDollarsName(string CurrentValue)
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up);

        if(hit.collider != null && hit.collider.tag == "Dollars")
        {
            CurrentValue = hit.collider.name;
            return CurrentValue;
        }
        else
        {
            if (Once)
            {
                TempGameManager.ReturnMoney();
                Once = false;
            }
            CurrentValue = "AmountisDone";
            return CurrentValue;
        }
    }

    void Setlast()
    {
        transform.SetAsLastSibling();
    }

}
