/*
 * Shows the level-complete or game-over panel when asked. Instance finds the scene's GameManager
 * once and caches it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject levelCompletePanel;
    public GameObject gameOverPanel;

    private static GameManager _instance;

    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GameManager>();
            }

            return _instance;
        }
    }

    public void LevelComplete()
    {
        Debug.Log("Level complete");
        // The panel must be assigned; nothing here hides it again.
        levelCompletePanel.SetActive(true);
    }

    public void GameOver()
    {
        Debug.Log("Game over");
        gameOverPanel.SetActive(true);
    }
}
