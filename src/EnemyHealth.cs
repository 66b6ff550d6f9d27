/*
 * Tracks an enemy's hit points, plays a random hit sound and flags the AI controller while the
 * enemy survives a hit, and runs a one-time death sequence when health reaches zero. Awake resets
 * Health to TotalHealth, so any Health value set in the inspector is replaced. Death tells the AI
 * controller, hides the health display, turns on the burn-out effect and notifies the game
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour {
    
    public Image HealthBar;
    public float Armer;
    public float Health=100;
    public float TotalHealth=100;
    public AudioClip[] HitSound;             
    
    public BurnOutShader      ref_burnOutTexutre;
    public Enemy_AIController ref_EnemyAIController;  
    
    bool isDead;    
    public GameObject DisableHealth;
    
    void Awake () {
        Health = TotalHealth;        
    }
    
    public void TakeDamage (float damage) {
        if (isDead) {
            return;
        }
        
        Health -= damage;
        
        if (Health <= 0f) {
            // Clamping keeps the bar fill at zero instead of negative, e.g. 10 health minus 25
            // damage gives 0.
            Health = 0;
            if (!isDead) {
                Dead ();
                isDead = true;
            }
        } else {
            if (HitSound.Length > 0) {
                AudioSource.PlayClipAtPoint (HitSound [Random.Range (0, HitSound.Length)], transform.position);
            }
            // Only an enemy not already in the ATTACK state is told the player is attacking.
            if (Health > 0f && ref_EnemyAIController.states != ENEMY_STATE.ATTACK && !isDead) {
                ref_EnemyAIController.PlayerAttacking = true;
            }
        }        
        
        if (HealthBar != null) {            
            // The fill is the remaining fraction, e.g. 25 of 100 gives 0.25.
            HealthBar.fillAmount = Health / TotalHealth;
        }
    }
      
    void Dead () {        
        ref_EnemyAIController.Dead ();        
        
        DisableHealth.SetActive (false);   
        isDead = true;
        
        // With no assigned reference, a BurnOutShader on this same object is used; if none exists,
        // no burn effect runs.
        if (ref_burnOutTexutre == null)  {
            if(gameObject.GetComponent<BurnOutShader>()){
                ref_burnOutTexutre = GetComponent<BurnOutShader> ();           
                ref_burnOutTexutre.burnedMesh = true;
            }          
        } else {
            ref_burnOutTexutre.burnedMesh = true;
        }
              
        Singleton<GameController>.Instance._controller.EnemyDie();
    }
}
