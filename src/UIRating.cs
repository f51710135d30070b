/*
 * Rate-the-app popup. Opening it pauses the game, and either button closes it and resumes; the
 * rate button first hands off to Platform.Rating.
 */
using UnityEngine;

public class UIRating : UISpecialEffectUser
{
    public UIButton btnRate;
    public UIButton btnExit;
    private UIControl m_uiControl;

    void OnEnable()
    {
        // The GameControl checks let the popup work when no such instance exists.
        if (Singleton<GameControl>.Instance)
        {
            Singleton<GameControl>.Instance.setPause();
        }
        m_uiControl.RegisterOnEscListener(OnClickEsx);
    }

    void OnDisable()
    {
        m_uiControl.UnRegisterOnEscListener(OnClickEsx);
    }

    void OnClickEsx()
    {
    }

    void Awake()
    {
        // Found in Awake because OnEnable, which runs after it, registers with it.
        m_uiControl = gameObject.GetComponentInParent<UIControl>();

        UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
        UIEventListener.Get(btnRate.gameObject).onClick += OnClickRate;
    }

    void OnClickExit(GameObject button)
    {
        SpecialEffectControl.SetActive(gameObject, false);
        if (Singleton<GameControl>.Instance)
        {
            Singleton<GameControl>.Instance.setResume();
        }
    }

    void OnClickRate(GameObject button)
    {
        Platform.Rating();
        SpecialEffectControl.SetActive(gameObject, false);
        if (Singleton<GameControl>.Instance)
        {
            Singleton<GameControl>.Instance.setResume();
        }

    }
}
