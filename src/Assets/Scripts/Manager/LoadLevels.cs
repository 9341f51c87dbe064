/*
 * Rebuilds the level list each time the object is enabled: clears Scroll View/Viewport/Content,
 * then adds one button per sprite in Resources "Levels/Images", numbered from 1, and stores the
 * count in HelperInfo.LevelTotal. A click calls Data.LevelsXmlInit, then starts that level through
 * SelectLevels.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevels : MonoBehaviour
{
    Dialog dialog;
    void OnEnable()
    {
        LoadingLevels();      
    }

    public void LoadingLevels()
    {
        Transform content = transform.Find("Scroll View/Viewport/Content");

        foreach (Transform item in content)
        {
            Destroy(item.gameObject);
        }

        Sprite[] sprites = Resources.LoadAll<Sprite>("Levels/Images");
        int count = 0;
        foreach (Sprite sprite in sprites)
        {
            count++;
            GameObject go = Instantiate(Resources.Load("Levels/Prefab/LevelPfb") as GameObject);
            go.name = "Level" + count;
            go.GetComponent<Image>().sprite = sprite;
            go.transform.Find("Text").GetComponent<Text>().text = "第" + count + "关";

            // Setting transform.parent keeps world scale, so local scale is reset to 1 afterwards.
            go.transform.parent = content;
            go.transform.localScale = new Vector3(1, 1, 1);
            var sl = go.AddComponent<SelectLevels>();
            sl.Levels = count;
            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                new Data().LevelsXmlInit();
                sl.LoadingLevelsScenes();
            });
        }

        HelperInfo.LevelTotal = count;

    }

}
