using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Owns lives, score and brick count, and swaps in randomly chosen brick layouts.
/// </summary>
public class GameManager : MonoBehaviour
{
    public int lives;
    public int score;
    public TextMesh livesTest;
    public TextMesh scoreText;
    public bool gameOver;
    public GameObject gameOverPanel;
    public int numberOfBricks;
    public Transform[] SpawnNewLevel;
    public Transform RandomlyChosenLevel;
    public UnityEvent pointsToExtraLife;
    public UnityEvent ClearedAllBricks;

    void Start()
    {
        // Fixed portrait window of 506 by 900, not full screen.
        Screen.SetResolution(506, 900, false);
        livesTest.text = "" + lives;
        scoreText.text = "" + score;
        // Counts bricks tagged in the scene at start; a brick without the tag never counts toward
        // clearing.
        numberOfBricks = GameObject.FindGameObjectsWithTag("Brick").Length;

    }


    public void UpdateLives(int changeInLives)
    {
        lives += changeInLives;

        // Lives never show below zero; reaching zero ends the game.
        if (lives <= 0)
        {
            lives = 0;
            GameOver();
        }

        livesTest.text = "" + lives;
    }

    public void UpdateScore(int points)
    {
        score += points;
        scoreText.text = "" + score;

        // At 500 the score wraps: from 490, 20 points gives 510, shown as 10, and one extra life is
        // granted.
        if (score >= 500)
        {
            score -= 500;
            scoreText.text = "" + score;
            pointsToExtraLife.Invoke();
            extraLife();
        }

    }

    public void UpdateNumberOfBricks()
    {
        numberOfBricks--;
        // Clearing the last brick grants a life before the clear event, so listeners see the new
        // total.
        if (numberOfBricks <= 0)
        {
            extraLife();
            ClearedAllBricks.Invoke();

        }
    }


    public void extraLife()
    {
        lives += 1;
        livesTest.text = "" + lives;
    }

    void GameOver()
    {
        gameOver = true;
        gameOverPanel.SetActive(true);
    }

    public void Restart()
    {
        SceneManager.LoadScene("Level1");
    }

    /// <summary>
    /// Picks one layout at random; the array must not be empty.
    /// </summary>
    public void CreateNewLevel()
    {
        int levelNumber = Random.Range(0, SpawnNewLevel.Length);
        RandomlyChosenLevel = Instantiate(SpawnNewLevel[levelNumber], transform.position, transform.rotation);
        // Recounts by tag; hit bricks are already gone, but the old layout goes only at the end of
        // the frame, so bricks of it that were never hit are included.
        numberOfBricks = GameObject.FindGameObjectsWithTag("Brick").Length;

    }

    public void DestroyOldLevel()
    {
        Destroy(RandomlyChosenLevel.gameObject, 0f);
    }
}
