/*
 * Tracks player health and shows it through a blood overlay that becomes more opaque as health
 * drops. Each frame, Update maps health in 10-point bands to an alpha from 0 to 1, clamps health
 * to 0–100, and regenerates it while the player is alive. Trigger contacts subtract a damage
 * amount that Damage looks up from the other object's tag. At zero health it disables every gun
 * found at Start and the gun camera, spawns a dead body once, and moves the FPS camera onto its
 * head. After 5 seconds it asks GameManager for game over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Health : MonoBehaviour {

    //Constant
    private const float maxHealth = 100;
    //End
    private float regen = 10f;
    /// <summary>
    /// Holds the amount from the most recent hit, which DamageGS exposes.
    /// </summary>
    private int damage = 10;

    //Variable
   
    public Image blood;
    public float health;
    public GameObject deadBody;
    public GameObject fpsCamera;
    public GameObject gunCamera;
    public GameObject FPSmain;
    public AudioClip[] clip;
    public bool isCreated;
    //End

    public static Health Instance;

    private Color guiColor;
    private float counter = 0;
    private int soundIndex;
    private Damage myDamage;
    private Gun[] guns;


    //Get Damage 
    public int DamageGS
    {
        get
        {
            return damage;
        }
        set
        {
            damage = value;
        }

    }
    // End

    void Start()
    {
        Instance = this;
        isCreated = false;
        // Guns are collected once here, so a Gun created later is not disabled on death.
        guns = FindObjectsOfType<Gun>();
        health = maxHealth;
        guiColor = Color.white;
        myDamage = Damage.Instance;
    }

    void Update()
    {
        UpdateHealth();

    }

    private void UpdateHealth()
    {
        if (blood == null)
        {
            Debug.LogError("Please add blood Image to the Script");
            return;
        }

        // The alpha rises 0.1 per 10 lost points; at health 75 the 70–80 band gives 0.2. Above 100
        // no branch matches and the previous alpha is kept.
        if (health > 90 && health <= maxHealth)
        {
            guiColor.a = 0;

        }
        else if (health > 80 && health <= 90)
        {
            guiColor.a = 0.1f;
        }
        else if (health > 70 && health <= 80)
        {
            guiColor.a = 0.2f;
        }
        else if (health > 60 && health <= 70)
        {
            guiColor.a = 0.3f;
        }
        else if (health > 50 && health <= 60)
        {
            guiColor.a = 0.4f;
        }
        else if (health > 40 && health <= 50)
        {
            guiColor.a = 0.5f;
        }
        else if (health > 30 && health <= 40)
        {
            guiColor.a = 0.6f;
        }
        else if (health > 20 && health <= 30)
        {
            guiColor.a = 0.7f;

        }
        else if (health > 10 && health <= 20)
        {
            guiColor.a = 0.8f;
        }
        else if (health > 0 && health <= 10)
        {
            guiColor.a = 0.9f;

        }
        else if (health <= 0)
        {
            // Game over
            guiColor.a = 1f;
            foreach (Gun g in guns)
            {
                g.enabled = false;
            }
            gunCamera.SetActive(false);



            // Update keeps entering this branch every frame after death, so isCreated makes sure
            // the body and the Dead coroutine are created only once.
            if (!isCreated)
            {
                GameObject copyOfPlayer = Instantiate(deadBody, FPSmain.transform.position, FPSmain.transform.rotation);
                // The FPS camera is parented to the head transform from the corpse's SpineInfo, so
                // the view follows the body.
                fpsCamera.transform.parent = copyOfPlayer.GetComponent<SpineInfo>().head;
                isCreated = true;

                StartCoroutine(Dead());
              
            }


        }


        blood.color = guiColor;
        // Clamping runs after the band check, so negative health still reaches the death branch
        // first and is then stored as 0.
        health = Mathf.Clamp(health, 0, maxHealth);

        if (!isCreated)
        {
            // The step is capped at Time.deltaTime toward health + regen, so health rises by
            // deltaTime each frame, about 1 point per second. This can pass 100 by one frame's
            // step, and the next frame's clamp pulls it back.
            health = Mathf.Abs(Mathf.MoveTowards(health, health + regen, Time.deltaTime));
        }
    }

    private void SaveData()
    {

    }

    IEnumerator Dead()
    {
        // WaitForSeconds uses scaled time, so this wait lasts longer while timeScale is below 1.
        yield return new WaitForSeconds(5f);
        SaveData();
        Debug.Log("CALL GAME OVER SCREEN (UI)");
        GameManager.Instance.SetNewGameStatus(GameManager.GameStatus.GameStatus_GAMEOVER);

    }

    void OnTriggerEnter(Collider other)
    {

        // Each collider entering the trigger replaces damage with the amount for its tag and
        // subtracts it once.
        damage = myDamage.CheckTag(other.gameObject.tag);
        health -= damage;

    }
}
