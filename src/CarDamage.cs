/*
 * Keeps the car's health and its reaction to hits. A trigger contact tagged "EFoot" pushes the
 * Rigidbody up and along target's forward and deals damage, while "Bullet" only deals damage.
 * TakeDamage lowers both the health value and the bar fill. The first drop to zero or below plays
 * the sound and particles and hides Controls, and three seconds later it freezes time and shows
 * Youlose.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class CarDamage : MonoBehaviour
{
    public AudioSource audi;
    public GameObject Youlose;
    public Image HealthBar;
    public Megatron2AnimationStates robo;
    public EnemyAnimationScript enem;
    public GameObject Controls;
    float startingHealth = 1.0f;
    float attackDamage = 0.1f;
    float currentHealth;
    Rigidbody rigi;
    public float forward = 100000;
    public float up = 200000;
    public float TechnicalThrowTime = 2f;
    public Transform target;
    EnemyScript enemy;
    Animator roboAnim;
    Vector3 hitpoint;
    bool damaged;
    bool isDead;
    ParticleSystem par;

    // Use this for initialization
    void Awake() {
        currentHealth = startingHealth;
    }
    void Start()
    {
        rigi = GetComponent<Rigidbody>();
        par = GetComponent<ParticleSystem>();
        audi = GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update()
    {
       
    }
    void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "EFoot")  {
            rigi.AddForce(Vector3.up * up);
            rigi.AddForce(target.forward * forward);
            // Each hit removes 0.020 of the 1.0 starting health, so about fifty hits empty it.
            TakeDamage(0.020f, hitpoint);
        }
        if (col.gameObject.tag == "Bullet") {
            TakeDamage(0.020f, hitpoint);
        }

    }
    public void TakeDamage(float amount, Vector3 hitpoint) {
        damaged = true;
        currentHealth -= amount;
        HealthBar.fillAmount -= amount;
        // isDead makes the death steps run once, even if later hits keep health at or below zero.
        if(currentHealth <= 0 && !isDead) {
            isDead = true;
            audi.Play();
            par.Play();
            Controls.SetActive(false);
            Invoke("StopTime", 3.0f);
        }
    }
    void StopTime() {
        Time.timeScale = 0;
        Youlose.SetActive(true);
    }
}
