using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Player player;
    public Bullet bullet;
    public string Difficulty;
    /// <summary>
    /// One of "seek", "target", "shoot", "ult", "static" or "decay".
    /// </summary>
    public string state;
    public float MoveVelocity;
    /// <summary>
    /// UltCooldown is never set in Start, so it starts at 0 and the ult is ready at once.
    /// </summary>
    private float ShootCooldown, UltCooldown;
    public int decaytime;
    public float ImmuneFreezeTime;
    Transform self;
    Collider2D col;
    public int health;
    int facing;
    // Start is called before the first frame update
    void Start()
    {
        health = 1000;
        facing = -1;
        ImmuneFreezeTime = 0;
        decaytime = 0;
        ShootCooldown = 10;
        state = "seek";
        self = GetComponent<Transform>();
        col = GetComponent<Collider2D>();
    }


    // State machine
    void FixedUpdate()
    {

        // Both cooldowns pause while decaying.
        if(state != "decay"){
            ShootCooldown -= Time.deltaTime;
            UltCooldown -= Time.deltaTime;
        }
        

        // Checks if immunity is active
        if(state == "static") {
            // "static" freezes the enemy until ImmuneFreezeTime drops below zero, then it goes
            // back to seek.
            ImmuneFreezeTime -= Time.deltaTime;
            if(ImmuneFreezeTime < 0){
                ImmuneFreezeTime = 0;
                state = "seek";
                return;
            }
        }
        // checks if deathtimed
        else if(state == "decay") {
            // The enemy is parked off-screen and loses 1 health per fixed step, so a decaytime of
            // 250 costs 250 health.
            self.position = new Vector3(0,-10,0);
            health -= 1;
            decaytime -= 1;
            if(decaytime <= 0) {
                state = "seek";
                print(player.transform.position);
                // It respawns on the side opposite the player.
                if(player.transform.position.x < 0) {
                    self.position = new Vector3(7.5f,-3.2f,0);
                }
                else {
                    self.position = new Vector3(-7.5f,-3.2f,0);
                }
                return;
            }
        }
        // this is if they use their ultimate
        else if (state == "ult") {
            // Only the timers are set, and the enemy freezes for 10 s. The cooldown keeps counting
            // during the freeze.
            ImmuneFreezeTime = 10;
            UltCooldown = 60;
            state = "static";
            return;
        }
        // what ai does when they shoot
        else if(state == "shoot") {
            ImmuneFreezeTime = 10;
            ShootCooldown = 50;
            state = "static";
            return;
        }
        // whan they target you for the spray
        else if(state == "target") {
            // Fires one bullet along facing, then freezes for 2.1 s.
            Bullet bul = Instantiate(bullet);
            bul.gameObject.SetActive(true);
            bul.transform.position = self.position;
            bul.direction = facing;
            ImmuneFreezeTime = 2.1f;
            state = "static";
            return;
        }
        // the normal state they sit in
        else if(state == "seek") {
            // makes sure that you are far enough away
            if(((self.position.x - player.transform.position.x) > 2  || ((self.position.x - player.transform.position.x) < -2))){
                // sets facing based on what direction it is moving in
                if(self.position.x > player.transform.position.x) {
                    facing = -1;
                    self.position += Vector3.left * MoveVelocity * Time.deltaTime;
                }
                else {
                    facing = 1;
                    self.position += Vector3.right * MoveVelocity * Time.deltaTime;
                }
                // "difficult" may ult and anything but "easy" may shoot. The ult is checked first.
                if (Difficulty == "difficult" && UltCooldown <= 0) {
                    state = "ult";
                    return;
                }
                else if(Difficulty != "easy" && ShootCooldown <= 0){
                    state = "shoot";
                    return;
                }
                
            }
            // makes sure that they are within range to shoot.
            if(state == "seek" && ((self.position.x - player.transform.position.x) <= 2 && (self.position.x - player.transform.position.x) >= -2)) {
                state = "target";
            }
            
        }
    }
}
