/*
 * Animates the wheels and steering of a traffic car from its controller each frame. Wheel spin
 * follows the speed of whichever mover is active, the agent or the rigidbody. The steering angle
 * is applied either to a head transform or to the two front wheel parents.
 */
using UnityEngine;

public class CarAIVisualShow : MonoBehaviour
{
    /// <summary>
    /// 左前
    /// </summary>
    public Transform mesh_wheelFL;
    /// <summary>
    /// 右前
    /// </summary>
    public Transform mesh_wheelFR;
    /// <summary>
    /// 左后
    /// </summary>
    public Transform mesh_wheelBL;
    /// <summary>
    /// 右后
    /// </summary>
    public Transform mesh_wheelBR;
    public Transform parent_mesh_wheelFL;
    public Transform parent_mesh_wheelFR;
    public Transform parent_mesh_wheelBL;
    public Transform parent_mesh_wheelBR;
    public Transform carHead;


    private Rigidbody m_rigidbody;
    private CarAIController m_carAIController;
    private NavMeshAgent navMeshAgent;
    private float[] m_wheelRadius;

    private void Awake()
    {
        m_carAIController = transform.GetComponent<CarAIController>();
        m_rigidbody = transform.GetComponent<Rigidbody>();
        navMeshAgent = transform.GetComponent<NavMeshAgent>();

        // Each radius is the vertical half-extent of a wheel's renderer bounds, measured once in
        // world space at Awake.
        m_wheelRadius = new float[4];
        m_wheelRadius[0] = mesh_wheelFL.GetComponent<Renderer>().bounds.extents.y;
        m_wheelRadius[1] = mesh_wheelFR.GetComponent<Renderer>().bounds.extents.y;
        m_wheelRadius[2] = mesh_wheelBL.GetComponent<Renderer>().bounds.extents.y;
        m_wheelRadius[3] = mesh_wheelBR.GetComponent<Renderer>().bounds.extents.y;
    }


    void Update()
    {
        // The agent's velocity is used while the agent drives the position, and the rigidbody's
        // otherwise, so stopped, crashed and overtaking cars still spin their wheels.
        float speed = navMeshAgent.updatePosition ? navMeshAgent.velocity.magnitude : m_rigidbody.velocity.magnitude;

        setWheelVisual(speed);
        if (null != carHead)
        {
            setHeadPosition(carHead, m_carAIController.steerAngle);
        }
        else
        {
            setWheelPosition(parent_mesh_wheelFL, m_carAIController.steerAngle);
            setWheelPosition(parent_mesh_wheelFR, m_carAIController.steerAngle);
        }
    }

    private void setWheelVisual(float speed)
    {
        // The rolling angle is speed over radius times the frame time, in degrees. At 10 units a
        // second on a 0.5 radius with 0.02 seconds, that is about 22.9 degrees. Only the
        // front-left radius is used, and the other three wheels copy its local rotation, so the
        // rear wheels spin without the steering of the front wheels' parents.
        float angle = speed / m_wheelRadius[0] * Time.deltaTime * Mathf.Rad2Deg;
        mesh_wheelFL.Rotate(angle, 0, 0);
        mesh_wheelBR.localRotation = mesh_wheelFR.localRotation = mesh_wheelBL.localRotation = mesh_wheelFL.localRotation;
    }

    /// <summary>
    /// 设置前两个轮子的位置
    /// </summary>
    private void setWheelPosition(Transform parent_mesh_wheel, float steerAngle)
    {
        Vector3 pos = Vector3.zero;
        pos = parent_mesh_wheel.transform.localEulerAngles;
        // Only the local y angle is replaced by the steering angle, and x and z are kept.
        pos.y = steerAngle;
        parent_mesh_wheel.transform.localEulerAngles = pos;
    }
    private void setHeadPosition(Transform head, float steerAngle)
    {
        Vector3 pos = Vector3.zero;

        pos = head.transform.localEulerAngles;
        pos.y = steerAngle;
        head.transform.localEulerAngles = pos;
    }

}
