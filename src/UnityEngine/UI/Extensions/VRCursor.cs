/*
 * Moves this object to the mouse position scaled by xSens and ySens, gives that position to
 * VRInputModule, and forwards trigger enter and exit and left clicks on the touched collider to it
 * as pointer events.
 */
using UnityEngine;
namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {
        public float xSens;
        public float ySens;

        Collider currentCollider;


        void Update()
        {
            Vector3 p;
            // Example: mouse x 200 with xSens 0.01 gives x 2; z keeps the current depth.
            p.x = Input.mousePosition.x * xSens;
            p.y = Input.mousePosition.y * ySens - 1;
            p.z = transform.position.z;
            transform.position = p;
            VRInputModule.cursorPosition = transform.position;


            if (Input.GetMouseButtonDown(0) && currentCollider)
                VRInputModule.PointerSubmit(currentCollider.gameObject);

        }


        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            currentCollider = other;


        }


        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            currentCollider = null;
        }
    }
}
