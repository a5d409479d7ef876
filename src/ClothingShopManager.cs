using UnityEngine;

/// <summary>
/// Empty placeholder component; both Unity callbacks are stubs with no behaviour.
/// </summary>
public class ClothingShopManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
