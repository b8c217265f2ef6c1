/*
 * Slides a UI bag image between two fixed horizontal positions and swaps its sprite between filled
 * and empty art. Setting Go to 0.1 brings the bag in. A 3D collision with a "Vege"-tagged object
 * shows particles and advances the GameManager to the next product. Two seconds later Go becomes
 * 0.2, so the bag slides back out and shows the empty sprite again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bag : MonoBehaviour
{
    Vector3 RequiredPosition;
    Image TheBag;
    public Sprite FilledSprite;
    public Sprite NotFilledSprite;

    public float Go;
    Vector3 GobackPosition;

    public GameObject Particles;



    GameManager TempGameManager;


    void Start()
    {
        Go = 0f;
        TempGameManager = FindObjectOfType<GameManager>();
        Particles.SetActive(false);
        TheBag = GetComponent<Image>();
        // Only x differs between the two targets; y and z keep the position the image starts at.
        RequiredPosition = new Vector3(301, TheBag.rectTransform.localPosition.y, TheBag.rectTransform.localPosition.z);
        GobackPosition = new Vector3(462, TheBag.rectTransform.localPosition.y, TheBag.rectTransform.localPosition.z);
    }
      
    void Update()
    {
        if (Go == 0.1f)
        {
            // MoveTowards moves at most 4 units per frame and stops exactly on the target.
            TheBag.rectTransform.localPosition = Vector3.MoveTowards(TheBag.rectTransform.localPosition, RequiredPosition, 4f);
        }

        else if (Go == 0.2f)
        {
            TheBag.rectTransform.localPosition = Vector3.MoveTowards(TheBag.rectTransform.localPosition, GobackPosition, 4f);
        }

        // This check runs every frame, so the empty sprite is reassigned for as long as the bag
        // rests at the outer position.
        if (TheBag.rectTransform.localPosition == GobackPosition)
        {
            NotFilled();
        }
    }

    public void Filled()
    {
        TheBag.sprite = FilledSprite;
    }

    public void NotFilled()
    {
        TheBag.sprite = NotFilledSprite;
    }

    void OnCollisionEnter(Collision col)
    {
        Filled();

        if (col.gameObject.tag == "Vege")
        {
            Particles.SetActive(true);
            TempGameManager.NextProduct();
            Invoke("SetGo", 2f);
        }
    }

    void SetGo()
    {
        Particles.SetActive(false);
        Go = 0.2f;
    }
    
}
