/*
 * Counts cocoons whose colliders stopped being triggers, which WebCocoon does at zero health. At
 * four, it flags the loss, stops music and plays the lose sound once.
 */
using UnityEngine;

public class LoseManager : MonoBehaviour
{
    [Header("Cocoons")]
    [SerializeField] private CircleCollider2D[] _cocoons;
    [SerializeField] private int _colCheck;

    [Header("Position/Bool")]
    [SerializeField] private int _position;

    [SerializeField] private bool _canCheck = true;

    [Header("LoseSound")]
    [SerializeField] private AudioClip _loseSound;
    private bool _alreadyPlayed;

    void Start()
    {
        
    }

    void Update()
    {
        if (_canCheck)
        {
            // Cocoons are checked in array order, so a later cocoon that breaks first isn't
            // counted until every earlier one has.
            if (_cocoons[_position].isTrigger == false)
            {
                _position += 1;
                _colCheck += 1;
                // Stopping at 4 keeps _cocoons[_position] from reading index 4.
                if (_position == 4)
                {
                    _canCheck = false;
                }
            }
        }
        

        if (_colCheck == 4)
        {
            PointManager.pointInstance.lose = true;

            SoundManager.instance.StopMusic();

            // The count check stays true every frame after a loss, so this flag stops the sound
            // repeating.
            if (_alreadyPlayed == false)
            {
                SoundManager.instance.PlaySound(_loseSound);
                _alreadyPlayed = true;
            }
            
        }
    }
}
