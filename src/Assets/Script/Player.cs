/*
 * While active, reads the keyboard each physics step to jump, shoot, trigger the ultimate and
 * walk. It then advances any jump arc and counts down the shot and ultimate cooldowns, clamping
 * both at zero.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public Enemy Bossman;
    public Bullet bullet;
    public string state;
    public float MoveVelocity;
    public float gravity;
    public float JumpVelocity;
    Transform self;
    Collider2D col;
    bool jumped;
    float vertvel, ShootCD;
    public float TimeToDT;
    public int ammo;
    public int health;
    int facing;

    // Start is called before the first frame update
    void Start()
    {
        // setting all starting variables
        state = "active";
        facing = 1;
        self = GetComponent<Transform>();
        col = self.GetComponent<Collider2D>();
        health = 100;
        jumped = false;
        ammo = 30;
        TimeToDT = 25;
    }

    // Checks for player input
    void FixedUpdate()
    {
        // again statemachining
        if(state == "active" || state == "DTActive") {
            // testing for movement inputs
             if(Input.GetKey(KeyCode.W) && !jumped) {
                 jumped = true;
                vertvel = JumpVelocity;
            }

            // shoots
            if(Input.GetKey(KeyCode.X) && ShootCD == 0 && ammo > 0) {
                // The exact ShootCD == 0 test works because the cooldown is clamped to zero below.
                // Each shot costs one ammo and locks firing for 0.6 seconds.
                Bullet bul = Instantiate(bullet);
                ShootCD = 0.6f;
                bul.gameObject.SetActive(true);
                bul.transform.position = self.position;
                bul.direction = facing;
                ammo -= 1;
            }

            // Ulti batterino
            if(Input.GetKey(KeyCode.C) && TimeToDT == 0){
                // In the enemy's decay state, each of its physics steps removes 1 health, so 250
                // steps cost it 250 health. It then reappears on the side away from the player.
                Bossman.state = "decay";
                Bossman.decaytime = 250;
                // The ultimate cooldown restarts at 25 seconds; TimeToDT == 0 only holds after the
                // clamp at the end of a step.
                TimeToDT = 25;
                state = "DTActive";
            }

            if(Input.GetKey(KeyCode.W) && !jumped) {
                state = "rolling";
            }

            // all nyooms
            if (Input.GetKey(KeyCode.A)) {
                facing = -1;
                self.position += Vector3.left * MoveVelocity * Time.deltaTime;
                if(self.position.x < -8.2) {
                    // Clamps to the left wall: y is kept, x becomes -8.2 and z resets to 0.
                    self.position = (self.position.y) * Vector3.up + 8.2f * Vector3.left;
                }
            }
            if(Input.GetKey(KeyCode.D)) {
                facing = 1;
                self.position += Vector3.right * MoveVelocity * Time.deltaTime;
                if(self.position.x > 8.2) {
                    self.position = (self.position.y) * Vector3.up + 8.2f * Vector3.right;
                }
            }
        }
        // do the epic physics shittiness for height and stuff
        if(jumped) {
            self.position += Vector3.up * Time.deltaTime * vertvel;
            // Gravity lowers vertical speed each step, so the jump rises and then falls.
            vertvel -= Time.deltaTime * gravity;
            if(self.position.y < -3.4) {
                // Subtracting y and then 3.4 lands the jump at exactly y = -3.4, for example -3.5
                // - (-3.5) - 3.4 = -3.4.
                self.position -= Vector3.up * self.position.y + 3.4f * Vector3.up;
                jumped = false;
            }
        }

        // do bullet cooldown 
        ShootCD -= Time.deltaTime;
        // bullet cooldown warn
        if(ShootCD < 0) {
            // Clamping at zero lets the exact equality checks on both cooldowns succeed.
            ShootCD = 0;
        }
        TimeToDT -= Time.deltaTime;
        if(TimeToDT < 0) {
            TimeToDT = 0;
        }
    }
}
