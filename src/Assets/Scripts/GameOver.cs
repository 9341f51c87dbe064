/*
 * Wires the game-over panel's two buttons each time the panel is enabled: one reloads the level
 * stored in HelperInfo.Levels, and the other shows Home and GameSetting under GameUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
        Button Button_Restart = transform.Find("Button_Restart").GetComponent<Button>();
        Button Button_SelectiveClearance = transform.Find("Button_SelectiveClearance").GetComponent<Button>();
        // Clearing the listeners first keeps repeated enables from stacking duplicate handlers.
        Button_Restart.onClick.RemoveAllListeners();
        Button_SelectiveClearance.onClick.RemoveAllListeners();
        Button_Restart.onClick.AddListener(()=> {
            new SelectLevels { Levels= HelperInfo.Levels}.LoadingLevelsScenes();
        });
        Button_SelectiveClearance.onClick.AddListener(() => {
            PageSwitching.Show("GameUI",new string[] { "Home","GameSetting"});
        });
    }

    // Update is called once per frame
    void Update()
    {
    }
}
