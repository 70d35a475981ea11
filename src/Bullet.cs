/*
 * Fire places the bullet and sets its velocity to speed along the normalized direction. On contact
 * it hits any Block for 1, and it destroys itself on the Floor tag.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;

    public void Fire(Vector3 position, Vector2 direction)
    {
        transform.position = position;
        GetComponent<Rigidbody2D>().velocity = direction.normalized * speed;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Block block = collision.gameObject.GetComponent<Block>();
        if (block != null)
            block.Hit(1);

        if (collision.gameObject.tag == "Floor")
            Destroy(gameObject);
    }
}
