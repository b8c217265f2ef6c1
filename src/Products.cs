using UnityEngine;

/// <summary>
/// Inspector data holder: product sprites and a paid amount, no behaviour.
/// </summary>
public class Products : MonoBehaviour {

    public Sprite[] MyProducts;

    public double CustomPaidAmount;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
