using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// 说明该脚本需要挂载在首部返回按钮上
/// </summary>
public class Home : MonoBehaviour
{
    private Dialog dialog;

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
        //显示顶部
        dialog = new Dialog();
        // Runs on every enable, so the header pages are shown again each time this object
        // activates.
        PageSwitching.Show("GameUI", new string[] {"Home","GameSetting" });
        Button button = GameObject.Find("Return").GetComponent<Button>();
        // Cleared first so one click opens one dialog, however many times OnEnable has run.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => {
            dialog.Show(new DialogDto { dialogType = DialogType.确认和取消,Text="是否要退出游戏吗？",Confirm=()=> {
                Application.Quit();
            } });
        });
      
    }
}
