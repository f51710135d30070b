/*
 * Makes a set of boxes fall apart together. When any box reports the player car, every box gets a
 * rigidbody. After 20 seconds the group measures the distance between that box and the car's
 * collider and resets all boxes once it reaches safeDistance; until then it checks again every 10
 * seconds. GetBoxDetect must run first to link the boxes and record their start poses.
 */
using UnityEngine;

public class BoxGroup : MonoBehaviour
{
    public BoxDetect[] group_Boxs;

    public float safeDistance = 50;

    private Transform currentDetectBox;
    private Transform carCollider;

    public void DetectTriggerEnter(Transform detectBox, Transform _carCollider)
    {
        this.currentDetectBox = detectBox;
        this.carCollider = _carCollider;

        for (int i = 0, group_BoxsAmount = this.group_Boxs.Length; i < group_BoxsAmount; i++)
        {
            this.group_Boxs[i].addRigidbody();
        }
        Invoke("recoveryOriginal", 20);
    }

    private void recoveryOriginal()
    {
        // The distance uses the struck box's current position, so recovery keeps being put off
        // while the car stays within range of where that box now lies.
        float distance = Vector3.Distance(this.currentDetectBox.position, this.carCollider.position);
        if (distance >= this.safeDistance)
        {
            for (int i = 0, group_BoxsAmount = this.group_Boxs.Length; i < group_BoxsAmount; i++)
            {
                this.group_Boxs[i].recoveryOriginal();
            }
        }
        else
        {
            Invoke("recoveryOriginal", 10);
        }
    }

    public void GetBoxDetect()
    {
        group_Boxs = this.gameObject.GetComponentsInChildren<BoxDetect>();
        for (int i = 0, group_BoxsAmount = this.group_Boxs.Length; i < group_BoxsAmount; i++)
        {
            group_Boxs[i].thisParent = this;
            group_Boxs[i].originPosition = group_Boxs[i].transform.position;
            group_Boxs[i].originEulerAngles = group_Boxs[i].transform.eulerAngles;

            #region 设置大小箱子的质量不一样，方便模拟受力能够一起被推开或者成组的状态
            // Names must match exactly; any other box keeps its own rigidbodyMass, 40 by default.
            if (group_Boxs[i].gameObject.name == "Box1X1")
            {
                group_Boxs[i].rigidbodyMass = 200;
            }

            if (group_Boxs[i].gameObject.name == "Box1X2")
            {
                group_Boxs[i].rigidbodyMass = 400;
            }

            if (group_Boxs[i].gameObject.name == "Box2X2")
            {
                group_Boxs[i].rigidbodyMass = 1600;
            }

            if (group_Boxs[i].gameObject.name == "YT01" || group_Boxs[i].gameObject.name == "YT02" || group_Boxs[i].gameObject.name == "YT03")
            {
                group_Boxs[i].rigidbodyMass = 300;
            }
            #endregion
        }
    }
}
