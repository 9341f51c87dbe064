/*
 * Fires bullets in a loop driven by the Animator: Start plays the Attack state and hands Attack to
 * the Attack_Animator behaviour, which calls it when that state exits, and Attack spawns a bullet
 * and replays the state.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(BoxCollider2D))]
public class AnythingAttack : MonoBehaviour
{
    private Animator animator;
    public GameObject Bullet;

    public delegate void Attack_D();
    
    public Transform AttackPosition;
    
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        animator.Play("Attack");
        animator.GetBehaviour<Attack_Animator>().attack = Attack;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Attack()
    {
        GameObject go = Instantiate(Bullet, AttackPosition.position, AttackPosition.rotation);
        go.transform.localScale = new Vector3(3, 3, 0);
        go.GetComponent<Bullet>().Call();
        // A bullet that no collision has destroyed is removed after 10 seconds.
        Destroy(go.gameObject, 10);
        animator.Play("Attack");
    }
}
