/*
 * Runs a scene tutorial step on the player's current car. Start finds the play UI and the car,
 * hides the UI behind a white effect, hides the car's direction arrow, and points the watch camera
 * at cameraPosition. It also starts ResetCarRigid, which places the car at carFromPosition and
 * adds TutorialPlayerCar afterwards. RecycleAICar undoes these steps: it shows the UI and arrow,
 * moves the car to carToPosition, removes TutorialPlayerCar and closes the watch camera. It then
 * returns the step to thisControl. RecycleAICar relies on the references Start stored, so it must
 * run after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneTutorial_AICar : SceneTutorial {

    UIPlay m_uiPlay;
    CarControl m_carControl;

    public Transform cameraPosition;

    public Transform carFromPosition;
    public Transform carToPosition;

    void Start () {
        m_uiPlay = FindObjectOfType(typeof(UIPlay)) as UIPlay;
        m_carControl = Singleton<GameControl>.Instance.currentCarControl;

        if (m_uiPlay)
        {
            Singleton<UIEffect>.Instance.createEffectWhite();
            SpecialEffectControl.SetActive(m_uiPlay.gameObject, false);
        }

        if (m_carControl)
        {
            CarArrow thisCarArrow = m_carControl.gameObject.GetComponent<CarArrow>();
            if (null != thisCarArrow)
            {
                thisCarArrow.HideDirArrow();
            }
            StartCoroutine(ResetCarRigid());
        }

        if (Singleton<CamCarControl>.Instance)
        {
            Singleton<CamCarControl>.Instance.m_camWatchScene.watchPosition = cameraPosition;
            Singleton<CamCarControl>.Instance.OpenWatchScene();
        }
    }

    /// <summary>
    /// Re-applies the car's own current pose every frame for about 0.3 seconds of frame time.
    /// WaitForSeconds(0) resumes on the next frame. TutorialPlayerCar is added only once this loop
    /// ends.
    /// </summary>
    IEnumerator ResetCarRigid()
    {
        float time = 0f ;
        CarSetting thisCarSetting = m_carControl.gameObject.GetComponent<CarSetting>();
        // The first placement uses carFromPosition; the later calls in the loop keep the car
        // wherever it now stands.
        thisCarSetting.SetPosition(carFromPosition.position, carFromPosition.eulerAngles, true);

        while (time < 0.3f)
        {
            time += Time.deltaTime;
            thisCarSetting.SetPosition(thisCarSetting.transform.position, thisCarSetting.transform.eulerAngles, true);
            yield return new WaitForSeconds(0);
        }
        
        m_carControl.gameObject.AddComponent<TutorialPlayerCar>();
    }

    public void RecycleAICar()
    {
        if (m_uiPlay)
        {
            Singleton<UIEffect>.Instance.createEffectWhite();
            SpecialEffectControl.SetActive(m_uiPlay.gameObject, true);
        }

        if (m_carControl)
        {
            CarSetting thisCarSetting = m_carControl.gameObject.GetComponent<CarSetting>();
            // Adds 180 degrees about the z axis to carToPosition's Euler angles before placing the
            // car there.
            thisCarSetting.SetPosition(carToPosition.position, carToPosition.eulerAngles + new Vector3(0,0,180), true);
            // Removes the component that ResetCarRigid added. If RecycleAICar runs before that
            // coroutine finishes, GetComponent finds nothing to remove.
            Destroy(m_carControl.gameObject.GetComponent<TutorialPlayerCar>());

            CarArrow thisCarArrow = m_carControl.gameObject.GetComponent<CarArrow>();
            if (null != thisCarArrow)
            {
                thisCarArrow.ShowDirArrow();
            }
        }

        if (Singleton<CamCarControl>.Instance)
        {
            Singleton<CamCarControl>.Instance.CloseWatchScene();
        }


        // This step runs last, after the UI, car and camera are restored. thisControl is hidden in
        // the inspector, so the owning controller must assign it.
        thisControl.Recycle(this);
    }

}
