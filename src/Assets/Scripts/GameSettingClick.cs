/*
 * Wires the header buttons whenever this object is enabled: ReturnHome shows Home and GameSetting
 * under GameUI, and Menu shows Details under GameSetting.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingClick : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnEnable()
    {
        Button Header_ReturnHome = transform.Find("Header/ReturnHome").GetComponent<Button>();
        Button Menu = transform.Find("Header/Menu").GetComponent<Button>();
        // Listeners are cleared before adding, so each enable leaves exactly one handler per
        // button.
        Header_ReturnHome.onClick.RemoveAllListeners();
        Menu.onClick.RemoveAllListeners();
        Header_ReturnHome.onClick.AddListener(() => {
            PageSwitching.Show("GameUI", new string[] { "Home", "GameSetting" });
        });
        Menu.onClick.AddListener(() => {
            PageSwitching.Show("GameSetting", new string[] { "Details" });
        });


    }
}
