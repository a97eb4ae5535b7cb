/*
 * Switches between two camera objects on each OnClick call, activating one and deactivating the
 * other.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class CameraSwitchTransformer : MonoBehaviour
{
    public GameObject MainCamera;
    public GameObject CarCamera;
    bool toggle;
    #region Methods

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    public void OnClick() {
        // toggle starts false, so the first click shows MainCamera and hides CarCamera, and the
        // next click reverses that.
        if (toggle == false) {
            MainCamera.SetActive(true);
            CarCamera.SetActive(false);
            toggle = true;
        } else {
            MainCamera.SetActive(false);
            CarCamera.SetActive(true);
            toggle = false;
        }
    }

    #endregion
}
