/*
 * Shows the shared "DialogMessage" panel under "GameUI" with a DialogDto's text and wires its
 * Confirm and Cancel buttons to the DTO's callbacks according to dialogType. Each button handler
 * calls AddHide before running the DTO callback, so a callback that calls Show again issues its
 * AddShow after the hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialog
{
    /// <summary>
    /// 显示提示框
    /// </summary>
    /// <param name="dialogDto">提示框内容</param>
    public void Show(DialogDto dialogDto)
    {
        PageSwitching.AddShow("GameUI", "DialogMessage");
        Button confirm, cancel;
        Rect rect = GameObject.Find("DialogMessage").GetComponent<RectTransform>().rect;
        Debug.Log(rect.size);
        GameObject text = PageSwitching.SelectGameObject("DialogMessage", "Text");
        confirm = PageSwitching.SelectGameObject("DialogMessage", "Confirm").GetComponent<Button>();
        cancel = PageSwitching.SelectGameObject("DialogMessage", "Cancel").GetComponent<Button>();
        // The same two buttons serve every dialog, so handlers from an earlier Show are cleared
        // here; otherwise one click would also run old callbacks.
        confirm.onClick.RemoveAllListeners();
        cancel.onClick.RemoveAllListeners();
        text.GetComponent<Text>().text = dialogDto.Text;
        // Only the two listed types set up buttons; any other value leaves them without listeners.
        switch (dialogDto.dialogType)
        {
            case DialogType.确认和取消:
                confirm.gameObject.SetActive(true);
                cancel.gameObject.SetActive(true);
                confirm.onClick.AddListener(() =>
                {
                    PageSwitching.AddHide("GameUI", "DialogMessage");
                    dialogDto.Confirm?.Invoke();
                });
                cancel.onClick.AddListener(() =>
                {
                    PageSwitching.AddHide("GameUI", "DialogMessage");
                    dialogDto.Cancel?.Invoke();
                });
                break;
            case DialogType.确认:
                confirm.gameObject.SetActive(true);
                cancel.gameObject.SetActive(false);
                confirm.onClick.AddListener(() =>
                {
                    PageSwitching.AddHide("GameUI", "DialogMessage");
                    dialogDto.Confirm?.Invoke();
                });
                break;
        }
    }
}
