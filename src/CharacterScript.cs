/*
 * Controls the player robot. FixedUpdate reads the ETCInput axes, moves the Rigidbody and feeds
 * the animator, and a space press caught in Update becomes one jump force on the next physics
 * step. Public attack methods start coroutines that play an animation and either enable a hit
 * collider or swap sword objects for a fixed time. During a kick currentState is Kick, which
 * AddForce polls. Hits tagged "EPunch" or "Bullet" lower health, and reaching zero disables
 * Controls; three seconds later it shows YouLose and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Debug = UnityEngine.Debug;

public class CharacterScript : MonoBehaviour {
    public Collider Child;
    public GameObject sword1;
    public GameObject sword2;
    public GameObject btn;
    public GameObject punchcollider;
    public GameObject kickcollider;
    public Collision child2;
    public AudioSource WalkkingSOund;
    public GameObject Controls;
    public GameObject YouLose;
    Vector3 hitpoint;

    public Image HealthBar;

    public float h;
    public float v;
    Rigidbody rigi;
    public float speed = 3f;
    public float startingHealth = 1.0f;
    public float jumpForce = 1500.0f;

    Vector3 moveDirection = Vector3.zero;
    Vector3 forward = Vector3.zero;
    Vector3 right = Vector3.zero;
    float attackDamage = 0.1f;
    Vector3 lastPosition = Vector3.zero;
   Vector3 moveDirection1 = Vector3.zero;

    private Vector3 Movement;
    private Animator anim;
    public Megatron2AnimationStates currentState;
    public float currentHealth;
    public Slider healthSlider;
    public Animator EnemyAnimator;
    public EnemyAnimationScript enemy;
    EnemyScript enemyScript;
    public GameObject en ;
   bool damaged;
    bool isDead;
    bool jumpPressed;
    AudioSource audi;
    public float var;
    public float har;
    public GameObject Water;
    ParticleSystem par;
    public bool isGrounded;
    public GameObject leg;
    // Use this for initialization
    void Start()
    {
        rigi = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
      // en must carry an Animator, and the EnemyScript is looked up on that Animator's object.
      EnemyAnimator =  en.GetComponent<Animator>();
        enemyScript = EnemyAnimator.gameObject.GetComponent<EnemyScript>();
        audi = GetComponent<AudioSource>();
        par = GetComponent<ParticleSystem>();
    }
    /// <summary>
    /// Awake runs before Start, so currentHealth is full before the first frame.
    /// </summary>
    void Awake() {
        currentHealth = startingHealth;
    }
    void Update () {
        har = speed;
        // GetKeyDown is true only in the frame the key goes down, so the press is kept here for
        // the next physics step.
        if (Input.GetKeyDown("space")) {
            jumpPressed = true;
        }
    }


  void LateUpdate () {

    }

    void FixedUpdate () {
       
        h = ETCInput.GetAxis("Horizontal");
        v= ETCInput.GetAxis("Vertical");
        anim.SetFloat("Speed", v);
        anim.SetFloat("SpeedN", v);
        move (h, v);
        
        if (Input.GetKey("x")) {
            anim.Play("Transform");
        }
        // Unlike space, holding c adds the upward force on every physics step, so the push keeps
        // building while the key is held.
        if (Input.GetKey("c")) {
            Debug.Log("Jumping");

            JumpForce();
        }
        if (jumpPressed) {
            jumpPressed = false;
            anim.SetBool("Jump", true);
            rigi.AddForce(transform.up * jumpForce);
        }
    }
    

	public void JumpForce() {
        // Only y is ever set on moveDirection1, so this force points straight up in world space,
        // not along the robot's own up axis.
        moveDirection1.y = jumpForce;
        rigi.AddForce(moveDirection1);

    }
    public void KickAttack() {
        StartCoroutine("kickcol");
    }
    /// <summary>
    /// The kick collider and the Kick state both last one second, after which the state returns to
    /// Idle.
    /// </summary>
    IEnumerator kickcol() {
     kickcollider.GetComponent<SphereCollider>().enabled = true;
        currentState = Megatron2AnimationStates.Kick;
        anim.Play("Kick");
        yield return new WaitForSeconds(1);
     kickcollider.GetComponent<SphereCollider>().enabled = false;
        currentState = Megatron2AnimationStates.Idle;

    }
    public void swordattack() {
        StartCoroutine("fire");
    }
    /// <summary>
    /// The Button component stays disabled for the 1.6 s swing, so further clicks cannot start
    /// another swap until the swords are restored.
    /// </summary>
    IEnumerator fire() {
        sword1.SetActive(false);
        sword2.SetActive(true);
        anim.Play("sword");
        btn.GetComponent<Button>().enabled =false;
        yield return new WaitForSeconds(1.6f);
        sword2.SetActive(false);
        sword1.SetActive(true);
        btn.GetComponent<Button>().enabled = true;

    }
    public void PunchAttack() {
        StartCoroutine("punchcol");

    }
    IEnumerator punchcol() {
        punchcollider.GetComponent<SphereCollider>().enabled = true;
        anim.Play("Punch");
        yield return new WaitForSeconds(1);
        punchcollider.GetComponent<SphereCollider>().enabled = false;
    }
    void move(float h, float v) {
        // Input maps to world x and z, not to the robot's facing. With speed 3 and a 0.02 s
        // physics step, full horizontal input moves the robot 0.06 units per step.
        Movement.Set(h, 0f, v);
        Movement = Movement * Time.deltaTime * speed;
        rigi.MovePosition(transform.position + Movement);
    }
    void Animating(float h, float v) {
        anim.SetFloat("Speed", v);
    }
    public void TakeDamage(float amount, Vector3 hitpoint) {
        damaged = true;
        currentHealth -= amount;
        // Health runs from 1.0 down like the bar's 0 to 1 fill, so a hit of 0.1 takes the same
        // from both and the tenth hit empties them together.
        HealthBar.fillAmount -= amount;
        if (currentHealth <= 0) {
            anim.Play("Death");
            Controls.SetActive(false);
            Invoke("Wait", 3f);
        }
    }
    /// <summary>
    /// Setting Time.timeScale to 0 stops physics and scaled time, so play stays frozen behind
    /// YouLose.
    /// </summary>
    void Wait() {
        YouLose.SetActive(true);
        Time.timeScale = 0;
    }
    void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "EPunch"){
            anim.Play("HitReaction");
            audi.Play();
            TakeDamage(attackDamage, hitpoint);
        }
        // Entering water starts the particle system, and touching ground stops it.
        if(col.gameObject.tag =="Water") {
            par.Play();
        }
        if(col.gameObject.tag == "Ground") {
            par.Stop();
        }
    }
    /// <summary>
    /// Bullets are handled here as solid collisions, while enemy punches arrive as triggers above.
    /// </summary>
    void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag == "Bullet") {
            TakeDamage(attackDamage, hitpoint);
        }
    }
}
