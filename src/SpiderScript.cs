/*
 * Creature that scores a point on reaching a cocoon, plays a bounce sound on hitting a drawn line,
 * and removes itself off screen.
 */
using UnityEngine;

public class SpiderScript : MonoBehaviour
{
    [SerializeField] private GameObject _particlePrefab;

    [SerializeField] private AudioClip _spiderSound, _jumpSound;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Cocoon"))
        {
            PointManager.pointInstance.currScore += 1;
            // Destroy waits until the frame ends, so the position read for the particles below is
            // still valid.
            Destroy(gameObject);

            Instantiate(_particlePrefab, transform.position, transform.rotation);
            SoundManager.instance.PlaySound(_spiderSound);
        }


    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Line"))
        {
            SoundManager.instance.PlaySound(_jumpSound);
        }
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
