using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using DialogueSystem;


public class CarCameraInfoTip : MonoBehaviour
{
    public GameObject CameraTip;
    // Use this for initialization
    void Start()
    {
        // Shows the tip at 5 seconds and hides it at 8, so it stays visible for 3 seconds.
        Invoke("TipC", 5.0f);
        Invoke("TipD", 8.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void TipC() {
        CameraTip.SetActive(true);
    }
    void TipD() {
        CameraTip.SetActive(false);
    }
}
