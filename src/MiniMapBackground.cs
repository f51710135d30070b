/*
 * Builds a flat black disc mesh for the minimap backdrop. Awake passes half of MapSize as the
 * radius and IntSements as the slice count to GenerateMesh, then gives the renderer a new black
 * Diffuse material.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class MiniMapBackground : MonoBehaviour
{
    public float MapSize = 120f;
    public int IntSements = 60;

    void Awake()
    {
        this.GenerateMesh(MapSize * 0.5f, IntSements);
        this.InitMaterial();
    }

    private void GenerateMesh(float radius, int segments)
    {
        MeshFilter filter = base.gameObject.GetComponent<MeshFilter>();
        Mesh mesh = filter.mesh;
        if (mesh)
        {
            mesh.Clear();
        }
        else
        {
            mesh = new Mesh();
        }

        // One centre vertex plus one rim vertex per segment, with no repeated closing vertex, so
        // 60 segments give 61 vertices.
        int n = segments + 1;

        //确定顶点
        Vector3[] vectorArray = new Vector3[n];
        vectorArray[0] = Vector3.zero;




        // The angle starts at a full turn and drops by 360/segments degrees per rim vertex, so the
        // rim runs clockwise seen from above and the fan faces up.
        float angle = 360f;
        float angleRadian = angle * Mathf.Deg2Rad; //角度到弧度的转化
        float t = angleRadian;
        float angleStep = angleRadian / segments;
        for (int i = 1; i < n; i++)
        {
            float x = Mathf.Cos(t);
            float y = Mathf.Sin(t);
            vectorArray[i] = new Vector3(radius * x, 0, radius * y);
            t -= angleStep;
        }

        //确定索引  3 * n   vertexID
        int number = segments * 3;
        int[] indexNum = new int[number];

        int numTemp = 0;
        int vertexIndex = 1;

        // Each pass writes (centre, k, k+1). The last pass names vertex n, which is past the end,
        // so the lines after the loop overwrite it with (0, n-1, 1). For 60 segments the last
        // triple becomes (0, 60, 1).
        while (numTemp <= (number - 1))
        {
            indexNum[numTemp] = 0; //中心点
            indexNum[numTemp + 1] = vertexIndex;
            indexNum[numTemp + 2] = vertexIndex + 1;

            numTemp += 3;
            vertexIndex++;
        }
        indexNum[number - 3] = 0;
        indexNum[number - 2] = n - 1;
        indexNum[number - 1] = 1;

        Vector2[] uv = new Vector2[n];
        for (int i = 0; i < n; i++)
        {
            // Maps x and z from [-radius, radius] onto [0, 1]: the centre gives (0.5, 0.5) and rim
            // vertex (radius, 0, 0) gives (1, 0.5).
            uv[i] = new Vector2(vectorArray[i].x / radius / 2 + 0.5f, vectorArray[i].z / radius / 2 + 0.5f);
        }


        mesh.vertices = vectorArray;
        mesh.triangles = indexNum;
        mesh.uv = uv;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }


    private void InitMaterial()
    {
        MeshRenderer meshRenderer = base.gameObject.GetComponent<MeshRenderer>();
        Material mat_MiniMap_Background = new Material(Shader.Find("Diffuse"));
        mat_MiniMap_Background.SetColor("_Color", Color.black);
        meshRenderer.material = mat_MiniMap_Background;
    }
}
