/*
 * Runs inside the loading scene. LoadScene stores the target scene and the display style in static
 * fields, then switches to this scene, where Start and Update read them. Update first fakes
 * progress up to a random threshold, then starts an asynchronous load with activation held back.
 * It eases the shown value toward the real progress and activates the scene once the shown value
 * reaches full. Enter mode shows a fill bar and a percentage; Switch mode shows only animated
 * "Loading" dots.
 */
using UnityEngine;
using System.Collections;

public class UILoading : Singleton<UILoading>
{
    public UISprite loadingSprite;
    public UILabel loadingInfo;
    public UILabel loadingText;

    private AsyncOperation operation;
    private float targetValue;
    private float sliderValue;
    private float randomValue;
    public float loadingSpeed = 1f;

    private float time = 0f;
    public float intervalTime = 0.1f;

    private static string sceneName = SceneLoadingManage.Main;

    public enum LoadingType
    {
        Enter = 1,
        Switch = 2,
    }
    private static LoadingType loadingType = LoadingType.Enter;

    void Start()
    {
        // The main scene's bar moves twice as fast.
        loadingSpeed = (SceneLoadingManage.Main == sceneName) ? 2 : 1;
        // Gives a threshold in [0.1, 0.4); the bar visibly advances this far before the real load
        // starts.
        randomValue = Random.value * 0.3f + 0.1f;
        if (loadingType == LoadingType.Switch)
        {
            NGUITools.SetActive(loadingSprite.gameObject, false);
            NGUITools.SetActive(loadingInfo.gameObject, false);
        }
    }

    IEnumerator AsyncLoading()
    {
        // The coroutine runs up to this yield inside StartCoroutine, so operation is set in the
        // same frame and Update stops starting new loads.
        operation = Application.LoadLevelAsync(sceneName);
        operation.allowSceneActivation = false;
        yield return operation;
    }

    void Update()
    {
        if (operation == null)
        {
            sliderValue = Mathf.Lerp(sliderValue, 1f, Time.deltaTime * loadingSpeed);
            if (sliderValue >= randomValue)
            {
                StartCoroutine("AsyncLoading");
            }
        }
        else
        {
            targetValue = operation.progress;
            // Unity holds progress at 0.9 while allowSceneActivation is false, so 0.9 counts as
            // finished.
            if (operation.progress >= 0.9f)
            {
                targetValue = 1f;
            }
            // The bar never moves backward.
            if (targetValue >= sliderValue)
            {
                // Each frame closes a share of the gap, about 3.3% at 60 fps and speed 2. The 0.01
                // snap below lets the bar reach 1 exactly instead of only approaching it.
                sliderValue = Mathf.Lerp(sliderValue, targetValue, Time.deltaTime * loadingSpeed);
                if (Mathf.Abs(sliderValue - targetValue) < 0.01f)
                {
                    sliderValue = targetValue;
                }
            }
            int percent = (int)(sliderValue * 100f);
            // percent is an integer, so this holds only at 100, that is once sliderValue has snapped
            // to 1.
            if (percent >= 99.9f)
            {
                operation.allowSceneActivation = true;
            }
        }
        if (loadingType == LoadingType.Enter)
        {
            UpdateLoadingEnter();
        }
        else
        {
            UpdateLoadingSwitch();
        }
    }

    void UpdateLoadingEnter()
    {
        loadingSprite.fillAmount = sliderValue;
        loadingInfo.text = ((int)(sliderValue * 100)).ToString() + "%";
    }

    void UpdateLoadingSwitch()
    {
        RefreshLoadingText();
    }

    void RefreshLoadingText()
    {
        time += Time.deltaTime;
        // With intervalTime 0.1, the text gains a dot every 0.1 s and repeats every 0.4 s.
        switch ((int)(time / intervalTime) % 4)
        {
            case 0:
                loadingText.text = "Loading";
                break;

            case 1:
                loadingText.text = "Loading .";
                break;

            case 2:
                loadingText.text = "Loading . .";
                break;

            case 3:
                loadingText.text = "Loading . . .";
                break;
            default:
                break;
        }
    }

    public static void SetLoadScene(string _sceneName)
    {
        sceneName = _sceneName;
    }

    public static void LoadScene(string _sceneName, LoadingType _loadingType = LoadingType.Enter)
    {
        loadingType = _loadingType;
        sceneName = _sceneName;
        Application.LoadLevel(SceneLoadingManage.Loading);
    }
}
