using System;

/// <summary>
/// Either callback may be null; Dialog hides the panel and then invokes them with ?.
/// </summary>
public class DialogDto
{
    public Action Confirm;//确认回调
    public Action Cancel;//取消回调
    public DialogType dialogType { get; set; }//提示框类型
    public string Text { get; set; }//提示内容
}
