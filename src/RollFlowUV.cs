/*
 * Scrolls the main texture of this object's material each frame. Offsets are kept in hundredths of
 * a texture repeat and advanced by the speeds in the chosen direction. They are then converted
 * with 0.01 and written back, and each axis wraps to zero once it passes ±99.
 */
using UnityEngine;

public class RollFlowUV : MonoBehaviour {

    public enum RollFlowDirection
    {
        Double = 1,
        X = 2,
        Y = 3,
    }


    public RollFlowDirection rollFlowDirection = RollFlowDirection.Double; 

    public float flowSpeedX = 0;
    public float flowSpeedY = 0;

    private float offsetX = 0;
    private float offsetY = 0;
    private float originOffsetX = 0;
    private float originOffsetY = 0;
    private Vector2 offset = Vector2.zero;

    Material material;

	void Awake ()
    {
        // Reading renderer.material gives this renderer its own material instance, so other
        // objects that share the asset do not scroll.
        material = renderer.material;
        this.originOffsetX = material.GetTextureOffset("_MainTex").x;
        this.originOffsetY = material.GetTextureOffset("_MainTex").y;
    }

    void Update()
    {
        switch (rollFlowDirection)
        { 
            case RollFlowDirection.Double:
                offsetX += flowSpeedX * Time.deltaTime;
                offsetY += flowSpeedY * Time.deltaTime;
                break;
            case RollFlowDirection.X:
                offsetX += flowSpeedX * Time.deltaTime;
                // The fixed axis keeps its starting offset: multiplying by 100 here and by 0.01
                // below gives back the original value.
                offsetY = originOffsetY * 100;
                break;
            case RollFlowDirection.Y:
                offsetX = originOffsetX * 100;
                offsetY += flowSpeedY * Time.deltaTime;
                break;
            default:
                break;
        }


        offset.x = offsetX * 0.01f;
        offset.y = offsetY * 0.01f;

        offsetX = offsetX > 99 ? 0 : offsetX;
        offsetY = offsetY > 99 ? 0 : offsetY;

        offsetX = offsetX < -99 ? 0 : offsetX;
        offsetY = offsetY < -99 ? 0 : offsetY;

        material.SetTextureOffset("_MainTex", offset);
    }
}
