/*
 * Launches this object's Rigidbody when a collider tagged "Foot" enters its trigger while the
 * character is in its Kick state. Start finds the CharacterScript through the Animator on ch, and
 * Update copies that script's currentState into robo each frame so the trigger check can read it.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class AddForce : MonoBehaviour
{
    Rigidbody rigi;
    public float forward = 1000;
    public float up = 2000;
    public float TechnicalThrowTime = 2f;
    public Transform target;
    public GameObject Hand;
    public GameObject ch;
    CharacterScript character;
    public Megatron2AnimationStates robo;
    Animator roboAnim;

    // Use this for initialization
    void Start() {

        rigi = GetComponent<Rigidbody>();
        roboAnim = ch.GetComponent<Animator>();
        character = roboAnim.gameObject.GetComponent<CharacterScript>();

    }
    // Update is called once per frame
    void Update() {


        robo = character.currentState;
    }

    void OnTriggerEnter(Collider col) {  
        if (col.gameObject.tag == "Foot" && robo == Megatron2AnimationStates.Kick) {
            rigi.AddForce(Vector3.up * up);
            rigi.AddForce(target.forward * forward);
        }
    }
}
