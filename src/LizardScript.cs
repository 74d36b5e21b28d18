/*
 * Hazard that, on reaching a cocoon, lowers its health by one, spawns an effect and plays a sound.
 */
using UnityEngine;

public class LizardScript : MonoBehaviour
{
    [SerializeField] private GameObject _lizardEffect; 

    [SerializeField] private AudioClip _lizardSound;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Cocoon"))
        {
            collision.GetComponent<WebCocoon>().health--;
            // Destroy waits until the frame ends, so the position read for the effect below is
            // still valid.
            Destroy(gameObject);

            Instantiate(_lizardEffect, transform.position, transform.rotation);

            SoundManager.instance.PlaySound(_lizardSound); 
        }
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
