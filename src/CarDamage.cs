/*
 * Deforms the car's meshes when it hits something and can ease them back later. Start stores each
 * mesh's starting vertices and gathers spark particle systems from the shared CarCommonSetting
 * prefabs. OnCollisionEnter drops weak hits and dents vertices near non-wheel contacts through
 * DeformMesh when memory quality allows. If no contact involves a WheelCollider, it also plays
 * sparks and notifies the follow camera and CarAudio. UseRepair starts a coroutine that pulls the
 * vertices back toward the stored start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CarDamage : MonoBehaviour
{
    #region 可变参数
    public MeshFilter[]   DeformMeshes;
    /// <summary>
    /// Starting vertices, indexed like DeformMeshes; they are the reference both for the maxDeform
    /// clamp and for repair.
    /// </summary>
    Vector3[][]           m_meshVertices;
    int                   length;
    #endregion
    #region 碰撞
    public float         minForce = 2.5f;//碰撞接触需要产生的碰撞力
    public float         multiplier = 0.1f;//碰撞形变倍率
    public float         deformRadius = 1f;//碰撞影响半径
    public float         deformNoise = 0.1f;//碰撞后噪波倍率 产生杂波
    public float         maxDeform = 0.2f;//最大变形
    public int           maxContactSparkleCount = 5;//粒子数量
    public List<ParticleSystem> contactSparkeList = new List<ParticleSystem>();//粒子特效
    public GameObject    allContactSparkles;//所有的特效

    private CarControl   m_carControl;
    private CarAudio     m_carAudio;

    private Quality      MemoryQuality = Quality.High;
    #endregion

    #region Main Functions
    void Awake()
    {
        m_carControl         = this.transform.GetComponent<CarControl>();
        m_carAudio           = this.gameObject.GetComponent<CarAudio>();
        // Keeps whichever of the two quality values has the lower integer value, so one low
        // setting is enough to turn deformation off.
        MemoryQuality        = (Quality)Mathf.Min((int)QuailtyManage.GetCMemoryQuality(), (int)QuailtyManage.GetGMemoryQuality());
    }
    void Start()
    {
        length               = DeformMeshes.Length;
        m_meshVertices       = new Vector3[length][];
        for (int i = 0; i < length; i++)
        {
            m_meshVertices[i]        = new Vector3[DeformMeshes[i].mesh.vertices.Length];
            m_meshVertices[i]        = DeformMeshes[i].mesh.vertices;
        }
        if (null != CarCommonSetting.Instance)
        {
            // Takes at most maxContactSparkleCount prefabs and no more than the shared setting
            // holds; their child particle systems are stopped and appended after any entries set
            // in the inspector.
            for (int i = 0; i < maxContactSparkleCount && i < CarCommonSetting.Instance.contactSparkles.Length; i++)
            {
                GameObject go        = CarCommonSetting.Instance.contactSparkles[i];
                ParticleSystem[] ps  = go.GetComponentsInChildren<ParticleSystem>();
                for (int j = 0; j < ps.Length; j++)
                {
                    ps[j].Stop();//关闭火花
                }
                contactSparkeList.AddRange(ps);
            }
        }
    }
    void DeformMesh(Mesh mesh, Vector3[] originalMesh, Transform localTransform, ContactPoint[] contactPoints, Vector3 contactForce)
    {
        Vector3[] vertices = mesh.vertices;
        for (int i = 0; i < contactPoints.Length; i++)
        {
            ContactPoint contactPoint = contactPoints[i];
            if( contactPoint.thisCollider.GetType() == typeof(WheelCollider) || contactPoint.otherCollider.GetType() == typeof(WheelCollider) )continue;
            //世界坐标碰撞点  转换为本地碰撞点
            Vector3 transformedPoint = localTransform.InverseTransformPoint(contactPoint.point);
            for (int j = 0; j < vertices.Length; j++)
            {
                //当前碰撞点距离与半径的碰撞值
                float dist = (transformedPoint - vertices[j]).magnitude;
                if (dist < deformRadius)
                {
                    // Push falls off linearly with distance: with deformRadius 1, a vertex 0.25
                    // away gets 0.75 of contactForce, plus a random offset of length deformNoise.
                    vertices[j] += contactForce * (deformRadius - dist) / deformRadius + Random.onUnitSphere * deformNoise;
                    Vector3 deform = vertices[j] - originalMesh[j];
                    // The total offset from the starting vertex is capped, not this hit's push, so
                    // repeated hits never move a vertex farther than maxDeform.
                    if (deform.magnitude > maxDeform)
                    {
                        vertices[j] = originalMesh[j] + deform.normalized * maxDeform;
                    }
                }
            }
        }
        this.rigidbody.centerOfMass = new Vector3(m_carControl.m_centerOfMass.localPosition.x, m_carControl.m_centerOfMass.localPosition.y, m_carControl.m_centerOfMass.localPosition.z);
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.contacts.Length < 1 || collision.relativeVelocity.magnitude < minForce)
            return;
        if( (int)MemoryQuality >= (int)Quality.Medium )
        {
            // Relative velocity in the car's local axes, scaled by multiplier times 0.1; with the
            // default 0.1, a 20 m/s hit gives a push of length 0.2 before falloff.
            Vector3 localRelativeVelocity = transform.InverseTransformDirection( collision.relativeVelocity ) * multiplier * 0.1f;
            for (int i = 0; i < length; i++)
            {
                DeformMesh(DeformMeshes[i].mesh, m_meshVertices[i], DeformMeshes[i].transform, collision.contacts, localRelativeVelocity);
            }
        }
        // A single wheel contact anywhere in the collision suppresses sparks, camera and audio for
        // the whole hit.
        bool noWheelContact  = true;
        for (int j = 0; j < collision.contacts.Length; j++)
        {
            ContactPoint contactPoint = collision.contacts[j];
            if( contactPoint.thisCollider.GetType() == typeof(WheelCollider) || contactPoint.otherCollider.GetType() == typeof(WheelCollider) )
            {
                noWheelContact = false;
                break;
            }
        }
        if (noWheelContact)
        {
            // Sparks are placed only at the first contact point.
            CollisionParticles(collision.contacts[0].point);
            Singleton<CamCarControl>.Instance.m_camSmoothFollow.Collision(collision);
            m_carAudio.MyOnCollisionEnter(collision);
        }
    }
    #endregion

    #region Function
    void CollisionParticles(Vector3 contactPoint)
    {
        // Stopping first means a burst still running from an earlier hit starts over at the new
        // point.
        for (int i = 0; i < contactSparkeList.Count; i++)
        {
            if (contactSparkeList[i].isPlaying)
                contactSparkeList[i].Stop();
            contactSparkeList[i].transform.position = contactPoint;
            contactSparkeList[i].Play();
        }
    }
    public void UseRepair()
    {
        StartCoroutine(DynamicUseRepair());
    }
    IEnumerator DynamicUseRepair()
    {
        float time = 0f;
        while( time < 1f )
        {
            // time grows by 0.05 per second, so the loop lasts about 20 seconds; because each
            // frame lerps the current vertices by a growing fraction, the shape is near its start
            // well before then.
            time = time + Time.deltaTime * 0.05f;
            for (int i = 0; i < length; i++)
            {
                Vector3[] tempVertices   = new Vector3[DeformMeshes[i].mesh.vertices.Length];
                tempVertices             = DeformMeshes[i].mesh.vertices;
                for (int j = 0; j < tempVertices.Length; j++)
                {
                    tempVertices[j]      = Vector3.Lerp(tempVertices[j], m_meshVertices[i][j], time);
                }
                DeformMeshes[i].mesh.vertices = tempVertices;
                DeformMeshes[i].mesh.RecalculateNormals();
                DeformMeshes[i].mesh.RecalculateBounds();
            }
            yield return new WaitForSeconds(0);
        }
    }
    #endregion
}
