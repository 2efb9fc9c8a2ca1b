/*
 * Moves a bullet along x each physics step, scaled by direction. It is removed after deathtime
 * seconds or when it lands inside its target collider, where it deals 10 damage.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Collider2D target;
    public float velocity;
    public float direction;
    public float deathtime;
    float lifetime;
    void Awake()
    {
        lifetime = 0;
    }
    void FixedUpdate()
    {
        transform.position += direction * velocity * Vector3.right * Time.deltaTime;
        lifetime += Time.deltaTime;

        if(lifetime >= deathtime) {
            Destroy(gameObject);
        }

        if(target.OverlapPoint(transform.position) == true) {
            try {
                // A target without Player makes this access throw, so the catch charges its Enemy
                // instead.
                target.GetComponent<Player>().health -= 10;
            }
            catch {
                target.GetComponent<Enemy>().health -= 10;
            }
            Destroy(gameObject);
        }

    }
}
