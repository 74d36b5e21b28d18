/*
 * Pauses the game when the scene starts and unpauses on the start button. It drives the lose menu
 * from PointManager's flag and forwards button actions to GameManager and SoundManager.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    [Header("Menu")]
    [SerializeField] private Animator _loseMenu;
    [SerializeField] private Animator _menu;

    [Header("Lose")]
    private bool _playerLose;

    [Header("Start")]
    private bool start;

    void Start()
    {
        Time.timeScale = 0; //Stache jocul dupa lose/start sau o restartat
        SoundManager.instance.PlayMusic();
    }

    void Update()
    {
        // Read every frame, so the Lose animator bool follows the flag that LoseManager sets.
        _playerLose = PointManager.pointInstance.lose;
        _loseMenu.SetBool("Lose", _playerLose);
    }

    public void RestartGame()
    {
        GameManager.instance.RestartGame();
    }
    public void StartGame()
    {
        _menu.SetBool("Start", true);
        Time.timeScale = 1f;
    }

    public void PlaySoundUI(AudioClip clip)
    {
        SoundManager.instance.PlaySound(clip);
    }
}
