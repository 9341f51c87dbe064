/*
 * Moves a bullet in a fixed direction once it is launched. Start turns attackD and FlySpeed into a
 * velocity, Call enables movement, Update translates by that velocity each frame, and any 2D
 * collision stops and destroys the bullet.
 */
using UnityEngine;
using UnityEngine.Events;

public class Bullet : MonoBehaviour 
{
    public enum AttackDirection { 上, 下, 左, 右 }

    public AttackDirection attackD;

    [Range(1, 10)]
    public float FlySpeed;

    private bool IsCall;

    private Vector3 vector3;


    // Start is called before the first frame update
    void Start()
    {
        // FlySpeed 4 with attackD 右 gives (4, 0, 0) units per second. Start runs before the first
        // Update even when Call comes right after Instantiate, so the velocity is set before any
        // movement.
        switch (attackD)
        {
            case AttackDirection.上:
                vector3 = Vector3.up * FlySpeed;
                break;
            case AttackDirection.下:
                vector3 = Vector3.down * FlySpeed;
                break;
            case AttackDirection.左:
                vector3 = Vector3.left * FlySpeed;
                break;
            case AttackDirection.右:
                vector3 = Vector3.right * FlySpeed;
                break;
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(IsCall)
        {
            transform.Translate(vector3 * Time.deltaTime);
        }
    }

    public void Call()
    {
        IsCall = true;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        IsCall = false;
        Destroy(gameObject);
    }
}
