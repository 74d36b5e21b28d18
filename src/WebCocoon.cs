/*
 * Feeds health to the animator each frame; at zero or below, its collider turns solid, which
 * LoseManager counts.
 */
using UnityEngine;

public class WebCocoon : MonoBehaviour
{
    [Header("Health")]
    public int health = 3;

    [Header("Animator")]
    [SerializeField] private Animator _anim;

    [Header("Collider")]
    [SerializeField] private CircleCollider2D _coll;

    void Start()
    {
        
    }

    void Update()
    {
        _anim.SetInteger("Health", health);

        if (health <= 0)
        {
            _coll.isTrigger = false;
        }
    }
}
