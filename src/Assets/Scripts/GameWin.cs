/*
 * Sets up the win panel's buttons each time it is enabled. Next level appears only while
 * HelperInfo.Levels is below LevelTotal and is hidden otherwise. Restart reloads the current
 * level, and return shows the GameUI page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameWin : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        // For example, with Levels 3 and LevelTotal 5, Next loads level 4; at Levels 5 the button
        // is hidden.
        if (HelperInfo.Levels < HelperInfo.LevelTotal)
        {
            Button NextLevel =
                PageSwitching.SelectGameObject("Canvas_GameWin", "Button_NextLevel").GetComponent<Button>();
            NextLevel.gameObject.SetActive(true);

            // Clearing the old handlers first stops repeated enables from stacking them, so one
            // click loads the scene once.
            NextLevel.onClick.RemoveAllListeners();
            NextLevel.onClick.AddListener(() =>
            {
                new SelectLevels() { Levels = HelperInfo.Levels + 1 }.LoadingLevelsScenes();
            });
        }
        else
        {
            transform.Find("Button_NextLevel").gameObject.SetActive(false);
        }


        var Restart = transform.Find("Button_Restart").GetComponent<Button>();
        var ReturnMenu = transform.Find("Button_ReturnMenu").GetComponent<Button>();

        Restart.onClick.RemoveAllListeners();
        ReturnMenu.onClick.RemoveAllListeners();

        // HelperInfo.Levels is read when the button is clicked, not when the handler is added.
        Restart.onClick.AddListener(() => { new SelectLevels() { Levels = HelperInfo.Levels }.LoadingLevelsScenes(); });

        ReturnMenu.onClick.AddListener(() => { PageSwitching.Show("GameUI", new string[] { "Home", "GameSetting" }); });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
