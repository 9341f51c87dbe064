using UnityEngine;
/// <summary>
/// 小蜗牛按原地打转
/// </summary>
public class Snail_Walk : MonoBehaviour
{
    private Vector2 vector2;
    

    // Start is called before the first frame update
    void Start()
    {
        vector2 = Vector2.left;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along its own local left, so the turn set on a wall hit reverses the walking
        // direction.
        transform.Translate(vector2 * 1f * Time.deltaTime, transform);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Wall names must match exactly; any other trigger is ignored.
        if(collision.name.Equals("LeftWall_Snail"))
        {
            transform.localRotation = new Quaternion(0, 180, 0, 0);
            return;
        }
        if(collision.name.Equals("RightWall_Snail"))
        {
            transform.localRotation = Quaternion.identity;
        }
    }
}
