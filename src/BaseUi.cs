/*
 * Watches shared DataBase flags every frame and opens one of three child panels: pause (child 1),
 * game over (child 2) or level cleared (child 3). It writes DataBase.DC.Gametime into each panel's
 * text and freezes play by setting Time.timeScale to 0. The game-over and win panels appear after
 * a one-second DOTween delay. Restart, Continue and Escape are public handlers that reload the
 * scene and reset the static state, resume from pause, or quit.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BaseUi : MonoBehaviour
{
    /// <summary>
    /// Set once the game-over sequence is queued, so later frames where Playerdie is still true do
    /// not queue another one. Only a scene reload clears it.
    /// </summary>
    bool Gameover;
    bool GamePass;

    void Update()
    {
        // GetKey is true on every frame the key is held, so the panel is re-shown and time
        // re-frozen on each of those frames until Continue undoes it.
        if (Input.GetKey(KeyCode.Escape))
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(1).transform.GetChild(3).GetChild(0).GetComponent<Text>().text =
                DataBase.DC.Gametime.ToString();
            Time.timeScale = 0;
        }
        if (DataBase.Playerdie && !Gameover)
        {
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(1);
            sequence.AppendCallback(delegate
            {
                Time.timeScale = 0;
                transform.GetChild(2).gameObject.SetActive(true);
                transform.GetChild(2).transform.GetChild(2).GetChild(0).GetComponent<Text>().text =
                    DataBase.DC.Gametime.ToString();
            });
            Gameover = true;
        }

        if (!GamePass && DataBase.boss && DataBase.bossdie)
        {
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(1);
            sequence.AppendCallback(delegate
            {
                Time.timeScale = 0;
                transform.GetChild(3).gameObject.SetActive(true);
                transform.GetChild(3).transform.GetChild(2).GetChild(0).GetComponent<Text>().text =
                    DataBase.DC.Gametime.ToString();
            });
            GamePass = true;
        }
    }

    public void Restart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // LoadScene completes after this method returns, so these static resets are in place
        // before the reloaded scene's objects start.
        DataBase.GameBegin = false;
        DataBase.Playerdie = false;
        DataBase.bossdie = false;
        DataBase.boss = false;
        DataBase.PlayerHealthBar = 200;
        DataBase.NormalBar = 0;
        DataBase.AudioCenter = null;
        DataBase.Player = null;
        DataBase.MapCenter = null;
        DataBase.CanInteractive.Clear();
        DataBase.AllEnemy.Clear();
        DataBase.AllFx.Clear();
        DataBase.DC = null;
    }

    public void Continue()
    {
        transform.GetChild(1).gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public void Escape()
    {
        Application.Quit();
    }
}
