/*
 * Singleton that shows the current and best score. After a loss it copies a higher score into
 * GameManager's maxScore, which persists across reloads.
 */
using UnityEngine;
using TMPro;

public class PointManager : MonoBehaviour
{
    [Header("Score")]
    public int currScore;
    public int highscore;

    [SerializeField] private TextMeshProUGUI _scoreboard, _highscore, _highscoreMenu;

    [Header("Lose")]
    public bool lose;

    public static PointManager pointInstance;

    void Start()
    {
        // Start runs after the Awake calls, so GameManager.instance is already set here.
        highscore = GameManager.instance.maxScore;
    }

    private void Awake()
    {
        pointInstance = this;
    }

    void Update()
    {
        _highscore.text = "HIGHSCORE: " + highscore.ToString();
        _highscoreMenu.text = "HIGHSCORE: " + highscore.ToString();

        _scoreboard.text = "SCORE: " + currScore;

        if (lose == true && highscore < currScore)
        {
            highscore = currScore;
            GameManager.instance.maxScore = highscore;
        }
            
    }
}
