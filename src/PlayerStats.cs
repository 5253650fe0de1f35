/*
 * Tracks the player's lives and energy and draws both as fill bars every frame. Update recharges
 * energy while the shared GameMode is Normal and runs the invincibility window that follows each
 * hit. PlayerHit spends a life only once that window has ended; at zero lives it sets the mode to
 * Dead and swaps the model for death effects once. Start must run before Update, which reads the
 * GameMode cached there.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    private GameMode gameMode;
    private int currentLives = 3;

    public int MaxLives = 3;

    private int currentEnergy = 10;

    public int maxEnergy = 10;

    float oneSecondtimer = 1;

    float currentTimer = 0;

    bool deathEffectDone = false;

    public GameObject deathParticle;
    public GameObject particleTrail;
    public GameObject baseModel;
    public GameObject deadModel;

    float currentInvincibilityTimer = 0;
    public float invincTimerLength = 1f;

    /// <summary>
    /// Starts false, so the player also cannot be hit for the first invincTimerLength seconds after
    /// spawning.
    /// </summary>
    bool canTakeDamage = false;

    public Image healthFill;
    public Image energyFill;

    // Start is called before the first frame update
    void Start()
    {
        gameMode = GameMode.instance;
    }

    // Update is called once per frame
    void Update()
    {
        if(gameMode.mode == GameMode.GMode.Normal)
        {
            RechargeEnergy();
        }

        if(canTakeDamage == false)
        {
            // When the window ends, the timer goes back to zero, so the next hit starts a full new
            // window.
            if(currentInvincibilityTimer < invincTimerLength)
            {
                currentInvincibilityTimer += Time.deltaTime;
                if(currentInvincibilityTimer >= invincTimerLength)
                {
                    canTakeDamage = true;
                    currentInvincibilityTimer = 0;
                }
            }
        }

        //UI things
        healthFill.fillAmount = (float)currentLives / MaxLives;

        energyFill.fillAmount = (float)currentEnergy / maxEnergy;
    }

    public void PlayerHit()
    {
        if(canTakeDamage == true)
        {
            currentLives--;

            GameSFXController.instance.PlayPlayerHitSFX(false);

            canTakeDamage = false;

            if(currentLives <= 0)
            {
                Debug.Log("HE NEED SOME MILK");
                gameMode.mode = GameMode.GMode.Dead;
    
                // Hits can land again after the invincibility window, so this flag keeps the model
                // swap and death sound from repeating.
                if(deathEffectDone == false)
                {
                    Destroy(baseModel);
                    Destroy(particleTrail);
                    Instantiate(deathParticle, transform);
                    Instantiate(deadModel, transform);

                    deathEffectDone = true;

                    GameSFXController.instance.PlayPlayerDeadSFX(false);

                }
            }
        }
    }

    public void GainLife()
    {
        if(currentLives < MaxLives)
        {
            currentLives++;
        }  
        else
        {
            Debug.Log("Already at max lives");
        }
    }

    /// <summary>
    /// Empties all stored energy at once.
    /// </summary>
    public void RemoveEnergry()
    {
        currentEnergy = 0;
    }

    /// <summary>
    /// True only at exactly maxEnergy.
    /// </summary>
    public bool IsMaxEnergy()
    {
        bool answer = false;
        
        if(currentEnergy == maxEnergy)
        {
            answer = true;
        }

        return answer;
    }

    public void RechargeEnergy()
    {
        if(currentEnergy < maxEnergy)
        {
            if(currentTimer < oneSecondtimer)
            {
                currentTimer += Time.deltaTime;
                // On the frame the timer passes one second, it resets to zero and the leftover
                // time is dropped, so each point takes slightly over a second.
                if(currentTimer > oneSecondtimer)
                {
                    currentEnergy++;

                    if(currentEnergy == maxEnergy)
                    {
                        GameSFXController.instance.PlayXmitChargedSFX(false);
                        currentEnergy = maxEnergy;
                    }

                    currentTimer = 0;
                } 
            }
        } 
    }




}
