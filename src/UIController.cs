using UnityEngine;

/// <summary>
/// Has no behaviour of its own. Screen loading is done by Obderex_GameController.
/// </summary>
public class UIController : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        //Game Controller Will do this
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
