/*
 * Shows a loading screen while a scene loads asynchronously. StartLoading spawns a cover, a
 * background and a random animal sprite, switches GameUI to the LoadingScenes page and starts the
 * load with activation held back. Update eases a slider toward the load progress, moves the animal
 * along its handle and lets the scene activate once the slider is full. The sceneLoaded callback
 * then removes the loading visuals, sets the music, wires the Tips, Restart and Return buttons and
 * fits the camera to the Wall tilemap. IsLevel is read in that callback, so callers set it before
 * StartLoading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class LoadingScenes : MonoBehaviour
{
    private Slider loadingSlider;
    /// <summary>
    /// Lerp rate: each frame the slider moves Time.deltaTime * 3 of the way to targetValue.
    /// </summary>
    private float loadingSpeed = 3;
    private float targetValue;
    private AsyncOperation operation;
    /// <summary>
    /// Set once the load starts; Update does nothing until then and clears it again when it allows
    /// activation.
    /// </summary>
    private bool IsStart = false;
    private GameObject Animal;
    private Camera camera;
    public bool IsLevel;
    private GameObject newCover;
    private GameObject newBackground;

    private GameObject audioSource;
    /// <summary>
    /// Shared by StartLoading and MatchingAnimatorToCamera; each call overwrites it, and
    /// StartLoading sets it last to the animal's renderer.
    /// </summary>
    SpriteRenderer m_AnimatorSprite;
    public void StartLoading(string sceneName)
    {
        GameObject background = Resources.Load<GameObject>("Levels/LoadBackground/Background");
        GameObject cover = Resources.Load<GameObject>("Levels/LoadBackground/Cover");
        audioSource = GameObject.Find("bgm");
        newCover = Instantiate(cover);
        newBackground = Instantiate(background);
        MatchingAnimatorToCamera( newCover);
        MatchingAnimatorToCamera(newBackground);
        GameObject[] gos = Resources.LoadAll<GameObject>("Levels/LoadAnimation");
        // Random.Range with ints excludes the upper bound, so any loaded prefab can be picked; an
        // empty folder makes the next line throw.
        int index = UnityEngine.Random.Range(0,gos.Length);
        GameObject go = gos[index];
        Animal = Instantiate(go, new Vector3(99, 99, 0), go.transform.rotation);

        m_AnimatorSprite = Animal.GetComponent<SpriteRenderer>();
        Vector3 animatorScale = Animal.transform.localScale;
        float cameraWidth = Camera.main.orthographicSize * 2;
        // orthographicSize * 2 is the view height, so the sprite becomes 20% of it: size 5 gives
        // 10 units, and a sprite 4 units tall is scaled by 10 / 4 * 0.2 = 0.5 to become 2 units.
        animatorScale *= cameraWidth / m_AnimatorSprite.bounds.size.y * 0.2f;
        Animal.transform.localScale = animatorScale;

        camera = GameObject.Find("Main Camera").GetComponent<Camera>();



        // Shows LoadingScenes and Cover under GameUI and hides its other children, apart from the
        // names PageSwitching exempts.
        PageSwitching.Show("GameUI", new[] { "LoadingScenes", "Cover" });

        loadingSlider = PageSwitching.SelectGameObject("GameUI", "LoadingScenes").transform.Find("LoadingScenesSlider").GetComponent<Slider>();
        loadingSlider.value = 0;
        go = null;
        StartCoroutine(AsyncLoading(sceneName));
        // These must outlive the scene change, since Update keeps moving the animal and the
        // callback destroys or reuses them in the new scene.
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(Animal);
        DontDestroyOnLoad(newCover);
        DontDestroyOnLoad(newBackground);
        DontDestroyOnLoad(audioSource);

    }


    /// <summary>
    /// 异步场景切换
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    IEnumerator AsyncLoading(string sceneName)
    {
        operation = SceneManager.LoadSceneAsync(sceneName);
        // Removing first keeps a single subscription when loading runs more than once.
        SceneManager.sceneLoaded -= CallBack;
        //场景加载完成的回调
        SceneManager.sceneLoaded += CallBack;
        IsStart = true;
        // While activation is held, progress stops at 0.9; Update sets this back to true once the
        // slider is full.
        operation.allowSceneActivation = false;//设置是否允许切换
        yield return operation;
    }

    void CallBack(UnityEngine.SceneManagement.Scene scene, LoadSceneMode sceneType)
    {
        Data data = new Data();
        PageSwitching.AddShow("GameUI", "Canvas_Input");
        PageSwitching.AddShow("GameUI", "GameSetting");
        PageSwitching.AddHide("GameUI", "LoadingScenes");

        Destroy(Animal.gameObject);
        Destroy(newBackground.gameObject);
        Destroy(newCover.gameObject);
        audioSource.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("BGM/baba");
        if (!audioSource.GetComponent<AudioSource>().isPlaying)
            audioSource.GetComponent<AudioSource>().Play();

        Button BTips = GameObject.Find("GameSetting").transform.GetChild(0).Find("Tips").GetComponent<Button>();
        // Listeners are cleared before adding, here and for Restart and Return, so repeated loads
        // don't stack handlers.
        BTips.onClick.RemoveAllListeners();
        BTips.onClick.AddListener(() =>
        {
            UIClickEvent uIClickEvent = new UIClickEvent();
            uIClickEvent.GameSettingTips(true);
        });

        var Rest = PageSwitching.SelectGameObject(PageSwitching.SelectGameObject("GameUI", "GameSetting").transform.GetChild(0).gameObject, "Restart");
        var BRestart = Rest.GetComponent<Button>();

        // Non-level scenes hide Restart and return here, skipping the Return dialog and the camera
        // fit below.
        if (!IsLevel)
        {
            Rest.SetActive(false);
            return;
        }
        else
        {
            Rest.SetActive(true);
        }

        BRestart.onClick.RemoveAllListeners();
        BRestart.onClick.AddListener(() =>
        {
            HelperInfo.GameOver(false);
        });

        

        //返回
        var Return = GameObject.Find("Return").GetComponent<Button>();
        Return.onClick.RemoveAllListeners();
        Dialog dialog = new Dialog();
        var levelDoor = data.GetDoor("Level" + HelperInfo.Levels);
        string message = String.Empty;
        var levelLevel = data.GetLevel(HelperInfo.Levels);
        // The two conditions are complements, so exactly one message is chosen: the first when no
        // door entry exists for "Level"+N or GetLevel is true, the second when GetLevel is false
        // and a door exists. It is fixed now, not rechecked when Return is clicked.
        if (levelDoor == null || levelLevel)
        {
            message = "是否要退出本关返回选关界面？";
        }
        if ((!levelLevel) && levelDoor != null)
        {
            message = "本关卡未胜利，退出本关后本关前的门将自动关闭，且不退还钥匙！";

        }
        Return.onClick.AddListener(() =>
        {
            //是否要退出本关返回选关界面？如果进入本关的关口已经开启，增加提示：本关卡未胜利，退出本关后本关前的门将自动关闭，且不退还钥匙！

            dialog.Show(new DialogDto()
            {
                dialogType = DialogType.确认和取消,
                Text = message,
                Confirm = () =>
                {
                    var loadingScenes = new SelectLevels();
                    loadingScenes.LoadingSelectScenes();
                }
            });

        });

            var wallgo = GameObject.Find("Wall");
        float wx = wallgo.GetComponent<TilemapCollider2D>().bounds.size.x;
        float wy = wallgo.GetComponent<TilemapCollider2D>().bounds.size.y;
        // Scales the view by where the Wall collider's half-size point lands on screen: on
        // 1920x1080, a point at (960, 540) gives 960/540*1080/1920 = 1 and keeps the size, while
        // (1200, 540) gives 1.25. The expression runs left to right in float, so the int screen
        // sizes aren't truncated.
        Vector3 target = new Vector3(wx / 2, wy / 2, 0);
        float width = Camera.main.WorldToScreenPoint(target).x;
        float height = Camera.main.WorldToScreenPoint(target).y;
        print(width + "-" + height);
        Camera cam = FindObjectOfType<Camera>();
        cam.orthographicSize = cam.orthographicSize * width / height * Screen.height / Screen.width;

    }


    private void Update()
    {
        if (IsStart != true)
        {
            return;
        }

        // Progress stalls at 0.9 while activation is held, so anything from 0.9 up counts as
        // complete.
        targetValue = operation.progress;
        if (operation.progress >= 0.9f)
        {
            targetValue = 1.0f;
        }

        if (targetValue != loadingSlider.value)
        {
            // Lerp covers a fraction of the remaining gap each frame and never quite arrives, so
            // the value snaps once within 0.01.
            loadingSlider.value = Mathf.Lerp(loadingSlider.value, targetValue, Time.deltaTime * loadingSpeed);
            if (Mathf.Abs(loadingSlider.value - targetValue) < 0.01f)
            {
                loadingSlider.value = targetValue;
            }

            // The handle's position goes through ScreenToWorldPoint as screen coordinates, with z
            // then fixed.
            var position = loadingSlider.gameObject.transform.Find("Handle Slide Area/Handle").position;
            var vector3 = camera.ScreenToWorldPoint(position);
            vector3.z = -9;
            Animal.transform.localPosition = vector3;

        }
        // The cast truncates, so 0.999 gives 99; this holds only at exactly 1, and then the scene
        // may activate.
        if ((int)(loadingSlider.value * 100) == 100)
        {
            IsStart = false;
            operation.allowSceneActivation = true;

        }
    }

    /// <summary>
    /// Stretches a sprite to fill the main camera's view and centres it on the camera, keeping its
    /// own z: with orthographicSize 5 and aspect 16:9 the view is about 17.78 by 10 units, so a 5
    /// by 5 sprite is scaled by about 3.56 in x and 2 in y.
    /// </summary>
    private void MatchingAnimatorToCamera(GameObject _objanimator)
    {
        if (_objanimator != null)
        {
            m_AnimatorSprite = _objanimator.GetComponent<SpriteRenderer>();
        }

        Vector3 animatorScale = _objanimator.transform.localScale;
        float cameraHeight = Camera.main.orthographicSize * 2;
        float cameraWidth = cameraHeight * Camera.main.aspect;
        animatorScale.x *= cameraWidth / m_AnimatorSprite.bounds.size.x;
        animatorScale.y *= cameraHeight / m_AnimatorSprite.bounds.size.y;
        _objanimator.transform.localScale = animatorScale;
        _objanimator.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, _objanimator.transform.position.z);
    }


}
