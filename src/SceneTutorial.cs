/*
 * Base tutorial step component holding its integer ID, its owning TutorialScenelControl, and three
 * hidden IDs that default to -1.
 */
using UnityEngine;

public class SceneTutorial : MonoBehaviour {
    
    [HideInInspector]
    public TutorialScenelControl thisControl;
    
    [Header("TutorialID")]
    public int sceneTutorialID = 1;
    
    [HideInInspector]
    public int nextSceneTurorialID = -1;
    [HideInInspector]
    public int nextUITurorialID = -1;
    [HideInInspector]
    public int sceneTutorialFlurryID = -1;

}
