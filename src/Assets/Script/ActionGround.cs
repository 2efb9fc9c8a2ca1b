/*
 * Runs the match HUD and referee. Update copies the clock, both health values, ammo and ult
 * cooldown into text every frame. FixedUpdate counts down the five-minute clock, ends the match on
 * time or health, handles pausing and hands out ammo.
 */
using UnityEngine;
using UnityEngine.UI;
public class ActionGround : MonoBehaviour
{
    public Text Clock;
    public Text PlayerHP;
    public Text EnemyHP;
    public Text PlayerAmmo;
    public Text UltCooldown;
    public GameObject PauseScreen;
    public Player player;
    public Enemy enemy;
    public EndGame EndScene;
    float TimeToEnd;
    // Start is called before the first frame update
    void Start()
    {
        TimeToEnd = 300f;
    }

    // Update is called once per frame
    void Update()
    {
        // Casts truncate, so 299.7 seconds shows as 299.
        int TimeForClock = (int) TimeToEnd;
        int Ultimate = (int) player.TimeToDT;

        Clock.text = "" + TimeForClock;
        PlayerHP.text = "HP: " + player.health;
        EnemyHP.text = "HP: " + enemy.health;
        PlayerAmmo.text = "Ammo: " + player.ammo;
        UltCooldown.text = "Ult: " + Ultimate;
    }
    void FixedUpdate()
    {
        TimeToEnd -= Time.deltaTime;
        // Order settles ties: running out of time outranks both health checks.
        if(TimeToEnd < 0){
            End("You have run out of time.\n You Lose.");
        }
        else if(player.health <= 0){
            End("You have run out of Health.\n You Lose.");
        }
        else if(enemy.health <= 0){
            End("You have defeated the AI.\n You Win.");
        }

        if(Input.GetKey(KeyCode.P)){
            Pause();
        }

        // also gives ammo lol
        if(TimeToEnd % 10f < Time.deltaTime){
            // This fires in the step where the clock crosses a multiple of ten. For example,
            // 290.01 % 10 = 0.01 < 0.02, which gives about one ammo every ten seconds.
            player.ammo += 1;
        }
    }
    public void Pause(){
        PauseScreen.SetActive(true);
        // Disabling this object stops its Update and FixedUpdate, so the clock freezes.
        gameObject.SetActive(false);
    }
    void End(string reason){
        EndScene.gameObject.SetActive(true);
        EndScene.SetBody(reason);
        gameObject.SetActive(false);
    }
}
