/*
 * Draws a textured square minimap that scrolls under a fixed circular window. Awake builds a quad
 * of side MapSize, hands the shared mat_MiniMap its texture and circle settings, and records the
 * starting local position. Each LateUpdate turns the target's world X/Z into a shifted, scaled
 * local position. SetPosition moves the quad there and pushes the opposite shift into the shader
 * centre, so the circle stays where the quad first sat.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MiniMapCircle : MonoBehaviour
{

    public Material mat_MiniMap;
    public Texture miniMap;
    public Transform miniMapParent;
    public Transform point;

    public float MapSize = 300f;
    public float mapLength = 2100;
    public float Radius = 100.0f;

    public Vector2 offsetPosition = Vector2.zero;
    private float miniMapRate = 0.1f;

    private Mesh mMapMesh;
    private Vector2[] mMapUV;
    private float _centerX = 0;
    private float _centerY = 0;

    [HideInInspector]
    public Transform target;

    private Vector3 originPosition = Vector3.zero;


    void Awake()
    {
        this.GenerateMesh();
        this.InitMaterial();
        originPosition = this.transform.localPosition;

        // Map units per world unit. With the defaults 300 / 2100 ≈ 0.143, this replaces the 0.1
        // field default, so moving mapLength world units shifts the quad one full MapSize.
        miniMapRate = MapSize / mapLength;
    }

    private void GenerateMesh()
    {
        MeshFilter filter = base.gameObject.GetComponent<MeshFilter>();
        mMapMesh = filter.mesh;
        if (mMapMesh)
        {
            mMapMesh.Clear();
        }
        else
        {
            mMapMesh = new Mesh();
        }
        mMapMesh.name = "MiniMap";
        Vector3[] points = new Vector3[4];
        int[] triangles = new int[6];
        Vector3[] normals = new Vector3[4];
        mMapUV = new Vector2[4];

        float t = MapSize / 2;
        // The triangles (0,2,1) and (0,3,2) wind clockwise when seen from -Z, matching the -Z
        // normals below.
        points[0] = new Vector3(-t, -t, 0);       //逆时针  
        points[1] = new Vector3(t, -t, 0);
        points[2] = new Vector3(t, t, 0);
        points[3] = new Vector3(-t, t, 0);
        mMapMesh.vertices = points;

        triangles[0] = 0;
        triangles[1] = 2;
        triangles[2] = 1;
        triangles[3] = 0;
        triangles[4] = 3;
        triangles[5] = 2;
        mMapMesh.triangles = triangles;

        normals[0] = -Vector3.forward;
        normals[1] = -Vector3.forward;
        normals[2] = -Vector3.forward;
        normals[3] = -Vector3.forward;
        mMapMesh.normals = normals;

        mMapUV[0] = new Vector2(0, 0);
        mMapUV[1] = new Vector2(1, 0);
        mMapUV[2] = new Vector2(1, 1);
        mMapUV[3] = new Vector2(0, 1);
        mMapMesh.uv = mMapUV;
    }

    private void InitMaterial()
    {
        MeshRenderer meshRenderer = base.gameObject.GetComponent<MeshRenderer>();

        // mat_MiniMap must be assigned in the inspector. Every SetFloat/SetTexture here and in
        // SetPosition goes to that same material object.
        meshRenderer.material = mat_MiniMap;

        mat_MiniMap.SetTexture("_MainTex", miniMap);
        // Radius as a fraction of the quad width: 100 / 300 ≈ 0.333.
        mat_MiniMap.SetFloat("_Radius", (Radius / MapSize));
        mat_MiniMap.SetFloat("_OutLine", 0);
        mat_MiniMap.SetFloat("_CenterX", 0.5f);
        mat_MiniMap.SetFloat("_CenterY", 0.5f);
    }


    void LateUpdate()
    {
        if (target)
        {
            Vector3 tempPosition = Vector3.zero;
            tempPosition.z = 0;

            // World X and Z are negated so the map slides opposite to the target's movement. World
            // Z becomes local Y because the quad lies in XY.
            tempPosition.x = -target.position.x - offsetPosition.x;
            tempPosition.y = -target.position.z - offsetPosition.y;
            tempPosition *= miniMapRate;

            // The lerp factor is deltaTime, so the parent eases toward the target's yaw over
            // several frames instead of snapping.
            this.miniMapParent.rotation = Quaternion.Lerp(miniMapParent.rotation, Quaternion.Euler(new Vector3(0, 0, target.eulerAngles.y)), Time.deltaTime);
            this.point.localEulerAngles = new Vector3(0, 0, -target.eulerAngles.y);

			this.SetPosition(tempPosition);
        }
    }

    public void SetPosition(Vector3 position)
    {
        transform.localPosition = position;

        // Example: origin (0,0), position (-100,-50), MapSize 300. The centre becomes (0.833,
        // 0.667) after adding 0.5, because the quad moved by the opposite amount.
        _centerX = (originPosition.x - position.x) / MapSize;
        _centerY = (originPosition.y - position.y) / MapSize;

        mat_MiniMap.SetFloat("_CenterX", (_centerX + 0.5f));
        mat_MiniMap.SetFloat("_CenterY", (_centerY + 0.5f));
    }
}
