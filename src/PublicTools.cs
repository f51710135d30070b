/*
 * Stateless helpers: float tests against zero with a 0.000001 tolerance, a horizontal UI scale
 * taken from the screen aspect, compact number text and an in-place array shuffle. Each works only
 * on its arguments, the screen size or Unity's random generator.
 */
using UnityEngine;

public static class PublicTools 
{
    public static bool IsFloatEqualZero(float float_Value)
    {
        //*********************************
        //判断一个float类是否为0
        //PublicTools.IsFloatEqualZero（要判断的值）；返回bool
        //*********************************
        if (float_Value < 0.000001f && float_Value > -0.000001f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static bool IsFloatGreaterZero(float float_Value)
    {
        // The tolerance matches IsFloatEqualZero's band, so a value such as 0.0000005 counts as
        // zero and as neither greater nor less.
        if (float_Value > 0.000001f)
            return true;
        return false;
    }
    public static bool IsFloatLessZero(float float_Value)
    {
        if (float_Value < -0.000001f)
            return true;
        return false;
    }
    public static Vector3 CalculationUIAdapterScale(Vector3 currentScale)
    {
        if (Vector3.zero == currentScale)
        {
            return Vector3.zero;
        }
        float scaleFloat;
        scaleFloat = (float)Screen.width / (float)Screen.height;
        float fDevice = 1.66666666f;
        // Only x is scaled, by the screen aspect relative to 1.66666666; for example, 1920x1080
        // gives 1.7778 / 1.6667 ≈ 1.067, so x grows about 7% while y and z stay the same.
        scaleFloat = (scaleFloat / fDevice);
        return new Vector3(scaleFloat * currentScale.x, currentScale.y, currentScale.z);
    }
    public static void checkTargetDirForMe(Transform target,Transform myTransform)
    {
        Vector3 targetOffset = target.position - myTransform.position;

        //out 目标相对我的forward前 后 
        float dot_forward = Vector3.Dot(myTransform.forward, targetOffset.normalized);

        //out 目标相对我的right 左 右
        float dot_right = Vector3.Dot(myTransform.right, targetOffset.normalized);

        //获取角度
        float angle = Mathf.Acos(Vector3.Dot(myTransform.forward.normalized, targetOffset.normalized)) * Mathf.Rad2Deg;

        //out 目标相对我forward的左右夹角
        Vector3 cha_forward = Vector3.Cross(myTransform.forward, targetOffset.normalized);

        //out 目标相对我right的左右夹角
        Vector3 cha_right = Vector3.Cross(myTransform.right, targetOffset.normalized);

        // Asin of the cross-product length yields 0 to 90 degrees, so it cannot tell a target
        // ahead from one behind, unlike the Acos form, which spans 0 to 180.
        angle = Mathf.Asin(Vector3.Distance(Vector3.zero, Vector3.Cross(myTransform.forward.normalized, targetOffset.normalized))) * Mathf.Rad2Deg;
    }
    public static string FloatToString(float value)
    {
        string strValue = string.Empty;
        // Values under 1000 are truncated, so 999.9 shows as "999". Larger values get one decimal
        // and a k suffix, so 12345 becomes "12.3k".
        if (value < 1000)
        {
            strValue = string.Empty +(int)value;
        }
        else
        {
            strValue = string.Format("{0:0.0}k", value / 1000);
        }
        return strValue;
    }
    /// <summary>
    /// 打乱之前数组元素的顺序
    /// </summary>
    /// <param name="array"></param>
    public static void GetDisruptedItems(int[] array)
    {
        int arrayLength = array.Length;
        int tempRandomIndex = 0;//临时保存的随机位置
        int temp = 0;//临时保存的数据
        for (int i = 0; i < arrayLength; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so the index is always
            // valid. An empty array skips the loop.
            tempRandomIndex = UnityEngine.Random.Range(0, arrayLength);
            temp = array[i];
            array[i] = array[tempRandomIndex];
            array[tempRandomIndex] = temp;
        }
    }
}
