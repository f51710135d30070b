/*
 * Cycles the skybox between day and night by driving the material's _Blend float from 0 to 1 and
 * back. UpdateTime counts the stay time for the current state, then starts a transition coroutine.
 * The transition lerps _Blend, sets the end state and starts UpdateTime again, so each coroutine
 * starts the next before it ends. SettingScene re-applies the blend value for the stored state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _DayNightControl : SingletonDontDestroy<_DayNightControl>
{
    public enum SceneState
    {
        Day = 1,
        Night = 2
    };
    
    [Header("StayTime")]
    public float StayTimeDay;
    public float StayTimeNight;

    [Header("AmbientLight")]
    public Color ambientLightDay;
    public Color ambientLightNight;

    /// <summary>
    /// A transition lasts about 1000 / TransitionSpeed seconds, because each frame adds deltaTime *
    /// TransitionSpeed * 0.001. A speed of 100 takes about 10 seconds, and the range floor of 1
    /// takes about 1000.
    /// </summary>
    [Header("TransitionSpeed")]
    [Range(1, 1000)]
    public float TransitionSpeed;

    public SceneState currentSceneState = SceneState.Day;

    [Header("Skybox")]
    public Material mat_Skybox;

    void Start()
    {
        SettingSceneDay();
        StartCoroutine(UpdateTime());
    }
    #region IEnumerator
    IEnumerator DayToNight()
    {
        float time = 0f;
        while (time <= 1f)
        {
            time += Time.deltaTime * TransitionSpeed * 0.001f;

            // Lerp clamps t, so the last step, where time passes 1, still writes exactly 1.
            mat_Skybox.SetFloat("_Blend", Mathf.Lerp(0f, 1f, time));

            // A zero wait resumes on a later frame.
            yield return new WaitForSeconds(0f);
        }
        // The state changes only after the blend finishes, so currentSceneState reads Day for the
        // whole day-to-night transition.
        SettingSceneNight();
        StartCoroutine(UpdateTime());
    }
    IEnumerator NightToDay()
    {
        float time = 0f;
        while (time <= 1f)
        {
            time += Time.deltaTime * TransitionSpeed * 0.001f;

            mat_Skybox.SetFloat("_Blend", Mathf.Lerp(1f, 0f, time));
            yield return new WaitForSeconds(0f);
        }
        SettingSceneDay();
        StartCoroutine(UpdateTime());
    }
    IEnumerator UpdateTime()
    {
        // Stay time restarts from zero after each transition and counts scaled seconds.
        float time = 0f;
        while (true)
        {
            time += Time.deltaTime;

            if (currentSceneState == SceneState.Day)//白天
            {
                if (time > StayTimeDay)
                {
                    StartCoroutine(DayToNight());
                    break;
                }
            }
            else//晚上
            {
                if (time > StayTimeNight)
                {
                    StartCoroutine(NightToDay());
                    break;
                }
            }
            yield return new WaitForSeconds(0f);
        }
    }
    #endregion
    private void SettingSceneDay()
    {
        mat_Skybox.SetFloat("_Blend", 0f);
        currentSceneState = SceneState.Day;
    }
    private void SettingSceneNight()
    {
        mat_Skybox.SetFloat("_Blend", 1f);
        currentSceneState = SceneState.Night;
    }
    /// <summary>
    /// Sets _Blend to the stored state's end value. A transition coroutine that is still running
    /// overwrites _Blend on its next frame.
    /// </summary>
    public void SettingScene()
    {
        if (currentSceneState == SceneState.Day)
        {
            SettingSceneDay();
        }
        else
        {
            SettingSceneNight();
        }
    }

}
