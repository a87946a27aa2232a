/*
 * Handlers for UI buttons that start tower placement, toggle auto-run, set game speed, start
 * waves, show or hide objects, load a scene and quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIScript : MonoBehaviour
{
    public void SpawnTower(GameObject tower)
    {
        // Allows one placement model at a time. ModelTower sets the flag back when the model is
        // placed or cancelled.
        if(GameManager.canGetModelTower == true)
        {
            GameManager.canGetModelTower = false;
            Vector3 mousePos = Input.mousePosition;
            // Places the model 5 units in front of the camera, under the cursor.
            mousePos.z = 5;
            Vector3 worldPosition = Camera.main.ScreenToWorldPoint(mousePos);

            Instantiate(tower, worldPosition, Quaternion.identity);
        }
            
    }

    public void AutoRunBooleanSwitcher()
    {
        GameManager.Instance.isAutoRunEnabled = !GameManager.Instance.isAutoRunEnabled;
    }

    public void GameSpeedChanger(float newSpeed)
    {
        // Scales Time.deltaTime, so enemy movement and the tower timers speed up or slow down
        // together.
        Time.timeScale = newSpeed;
    }

    public void PlayWaveButton()
    {
        GameManager.Instance.ChangeGameState(GameManager.GameState.WaveSpawn);
    }

    public void EnablePanel(GameObject panel)
    {
        panel.SetActive(true);
    }

    public void DisablePanel(GameObject panel)
    {
        panel.SetActive(false);
    }

    public void EnableButton(GameObject button)
    {
        button.SetActive(true);
    }

    public void DisableButton(GameObject button)
    {
        button.SetActive(false);
    }

    public void LoadCastleLevel()
    {
        SceneManager.LoadScene("SampleScene");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
