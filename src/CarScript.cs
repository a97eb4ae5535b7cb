/*
 * Tracks car health out of 100 and shows it as a fraction on HealthBar. At zero or below it plays
 * the particle system and shows youLose.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class CarScript : MonoBehaviour
{
    public Image HealthBar;
    float cur_health;
    float passingHealth;
    float health = 100;
    public GameObject youLose;
    ParticleSystem par;
    // Use this for initialization
    void Start()
    {
        cur_health = health;
        par =GetComponent<ParticleSystem>();
    }
    // Update is called once per frame
    void Update()
    {
       
    }
    public void CarDamage(float amount, Vector3 hitpoint) {
        cur_health -= amount;
        // For example, 25 damage from full health leaves 75, which gives 0.75 as the bar fill.
        float healthPassed = cur_health / health;
        Debug.Log(healthPassed);
        if(healthPassed <= 0) {
            par.Play();
            youLose.SetActive(true);
        }
        this.HealthBarControl(healthPassed);
    }
    public void HealthBarControl(float myHealth) {
        HealthBar.fillAmount = myHealth;
    }
}
