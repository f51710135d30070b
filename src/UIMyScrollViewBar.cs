/*
 * Sizes and moves a horizontal scroll indicator. OnEnable makes the bar the same fraction of the
 * floor as the visible width is of the grid's total width. LateUpdate then shifts the bar by the
 * scroll offset scaled by that fraction and carried from view to floor units.
 */
using UnityEngine;

public class UIMyScrollViewBar : MonoBehaviour
{
    public UISprite sprProgressBar;
    public UISprite sprFloor;
    public UIScrollView scrollView;

    private UIGrid grid;

    public float scrollViewLength;
    private float progressBarToFloorRatio;
    private float progressBarFloorLength;
    private float progressBarLength;

    void OnEnable()
    {
        grid = scrollView.gameObject.GetComponentInChildren<UIGrid>();

        scrollViewLength = scrollView.gameObject.GetComponent<UIPanel>().GetViewSize().x;
        // Example: a view of 600 and 6 children of cellWidth 200 give 600/1200 = 0.5, so a
        // 400-wide floor gets a 200-wide bar. With no children the ratio is infinite and clamps to
        // 1.
        progressBarToFloorRatio = scrollViewLength / (grid.cellWidth * grid.transform.childCount);
        progressBarToFloorRatio = Mathf.Clamp01(progressBarToFloorRatio);

        progressBarFloorLength = sprFloor.width;
        progressBarLength = progressBarToFloorRatio * progressBarFloorLength;
        sprProgressBar.width = (int)progressBarLength;
    }

    void LateUpdate()
    {
        Vector3 ProgressBarPos = sprProgressBar.transform.localPosition;
        // The panel moves left as the content scrolls, hence the minus sign. The offset is scaled
        // from view to floor units: a view of 600 and a 200-wide bar put a panel x of -300 at 100,
        // always kept between 0 and the floor's free length.
        ProgressBarPos.x = Mathf.Clamp(-scrollView.transform.localPosition.x * progressBarLength / scrollViewLength, 0, progressBarFloorLength - progressBarLength);
        sprProgressBar.transform.localPosition = ProgressBarPos;
    }
}
