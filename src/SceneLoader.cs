/*
 * Loads the Game or Start scene by name on request. On Escape it saves the current GameStatus and
 * quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public void StartGame()
    {
        SceneManager.LoadScene("Game");
    }

    public void LoadStart()
    {
        SceneManager.LoadScene("Start");
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            SaveSystem.SaveData(FindObjectOfType<GameStatus>());
            Application.Quit();
        }
    }
}
