using UnityEngine;

public class iPhoneXCheck : MonoBehaviour {

    public static iPhoneXCheck instance;

	private void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
        }
	}

    public bool isiPhoneX() {

        bool res = false;

#if UNITY_IOS
        if (UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPhoneX) {
            res = true;     
        }
#endif

        return res;
    }

}
