/*
 * Draws a square minimap texture on a quad that follows a target. Awake builds a quad of side
 * MapSize and gives mat_MiniMap the texture. Each LateUpdate moves the quad opposite to the
 * target's world X/Z, scaled by MapSize/mapLength. It also eases the parent toward the target's
 * yaw with a fixed 30-degree tilt, and counter-rotates the marker transform.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MiniMapRect : MonoBehaviour
{
    public Transform miniMapParent;
    public Transform point;

    public Material mat_MiniMap;
    public Texture miniMapTexture;

    public float MapSize = 1024f;
    public float mapLength = 2100;

    private Mesh mMapMesh;
    private Vector2[] mMapUV;

    public Transform target;

	public Vector2 offsetPosition = Vector2.zero;

    void Awake()
    {
        this.GenerateMesh();
        this.InitMaterial();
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
        // Same quad layout as the circular minimap: clockwise from -Z, with normals facing -Z.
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

        meshRenderer.material = mat_MiniMap;
        // mat_MiniMap must be assigned in the inspector; only its main texture is set here.
        mat_MiniMap.SetTexture("_MainTex", miniMapTexture);
    }

    void LateUpdate()
    {
        if (target)
        {
            Vector3 tempPosition = Vector3.zero;
            tempPosition.z = 0;
			// Negating X and Z makes the map slide against the target's movement. World Z feeds
			// local Y because the quad lies in XY.
			tempPosition.x = -target.position.x - offsetPosition.x;
			tempPosition.y = -target.position.z - offsetPosition.y;

            // With the defaults 1024 / 2100 ≈ 0.488: a target at world (2100, _, 0) with no offset
            // puts the quad at x = -1024, one full map width.
            tempPosition *= (MapSize / mapLength);

            this.transform.localPosition = tempPosition;

            // The factor Time.deltaTime makes the turn gradual, and the constant 30 on X keeps the
            // parent tilted.
            this.miniMapParent.rotation = Quaternion.Lerp(miniMapParent.rotation, Quaternion.Euler(new Vector3(30, 0, target.eulerAngles.y)), Time.deltaTime);
            this.point.localEulerAngles = new Vector3(0f, 0f, -target.eulerAngles.y);
        }
    }

}
