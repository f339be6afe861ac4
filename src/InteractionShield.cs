/*
 * A singleton overlay that hides itself at Start and, while active, moves to the last sibling
 * every frame so it draws above its siblings.
 */
using UnityEngine;

public class InteractionShield : MonoBehaviour
{
    public static InteractionShield instance;
    
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start() {
        gameObject.SetActive(false);
    }

    private void LateUpdate() {
        transform.SetAsLastSibling();
    }
}
