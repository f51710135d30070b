/*
 * Makes a street prop break loose when the player car drives into it, then snap back later. In its
 * original state the prop's colliders are triggers. The first player-car contact makes them solid,
 * adds a rigidbody, plays any effect and fires OnCrash for its crashType, and schedules recovery
 * for 20 seconds later. Recovery resets the prop to its recorded pose once the car is at least
 * safeDistance away, retrying every 10 seconds until then. Assignmen must have been run first,
 * because only it fills the recorded pose and the collider list.
 */
using UnityEngine;

public class CrashDetect : MonoBehaviour {

    public delegate void CrashDelegate(CrashType crashType, Vector3 position);
    /// <summary>
    /// Static and shared by every CrashDetect, so listeners hear crashes from all props and stay
    /// attached across scene loads until removed.
    /// </summary>
    public static CrashDelegate OnCrash;


    public CrashType crashType = CrashType.Common;

    public Vector3 originPosition;
    public Vector3 originEulerAngles;
    public float safeDistance = 50;
    public float rigidbodyMass = 20;

    private Transform tranCollision;

    private Rigidbody m_rigidbody;

    public Collider[] myColliders;

    /// <summary>
    /// Guards both the trigger handler and recovery, so a prop reacts to only one hit at a time.
    /// </summary>
    bool isOriginal = true;


    public void Assignmen()
    {
        myColliders = this.gameObject.GetComponents<Collider>();
        originPosition = this.transform.position;
        originEulerAngles = this.transform.eulerAngles;
    }

    void OnTriggerEnter(Collider other)
    {
        if (isOriginal && LayerMask.NameToLayer("PlayerCar") == other.gameObject.layer)
        {
            
            tranCollision = other.gameObject.transform;

            for (int i = 0; i < this.myColliders.Length; i++)
            {
                myColliders[i].isTrigger = false;
            }
            m_rigidbody = this.gameObject.AddComponent<Rigidbody>();
            this.m_rigidbody.mass = rigidbodyMass;
            this.Invoke("recoveryOriginal", 20);

            switch (crashType)
            {
                case CrashType.Common:
                    break;
                case CrashType.FireHydrant:
                    if (isOriginal && null != Singleton<SenceEffectControl>.Instance.m_fireHydrantEffectControl)
                    {
                        Singleton<UIEffect>.Instance.createEffectWater();
                        // The effect and the event use the recorded origin rather than where the
                        // prop now lies.
                        Singleton<SenceEffectControl>.Instance.m_fireHydrantEffectControl.Play(this.originPosition);  
                        if(OnCrash !=null)
                        {
                            OnCrash(CrashType.FireHydrant, this.originPosition);
                        }
                    }
                    break;
                case CrashType.StreetLight:
                    if (isOriginal)
                    {
                        if (OnCrash != null)
                        {
                            OnCrash(CrashType.StreetLight, this.originPosition);
                        }
                    }
                    break;
                default:
                    break;
            }

            // Set only after the switch, so the isOriginal checks inside it are still true at that
            // point.
            isOriginal = false;
        }
    }

    private void recoveryOriginal()
    {
        if (isOriginal)
            return;

        // Unity's null check is also true once the car object has been destroyed, which sends
        // recovery down the direct reset path below.
        if (null != tranCollision)
        {
            float distance = Vector3.Distance(this.transform.position, tranCollision.position);

            if (distance >= this.safeDistance)
            {
                for (int i = 0; i < this.myColliders.Length; i++)
                {
                    myColliders[i].isTrigger = true;
                } 
                if (m_rigidbody)
                {
                    DestroyImmediate(this.m_rigidbody);
                }
                this.m_rigidbody = null;
                this.transform.position = this.originPosition;
                this.transform.eulerAngles = this.originEulerAngles;

                isOriginal = true;
            }
            else
            {
                Invoke("recoveryOriginal",10);
            }
        }
        else//当意外碰撞其他碰撞原物体，但是不知道与那个元机体碰时，直接恢复回原来的状态
        {
            for (int i = 0; i < this.myColliders.Length; i++)
            {
                myColliders[i].isTrigger = true;
            }
            if (m_rigidbody)
            {
                DestroyImmediate(this.m_rigidbody);
            }
            this.m_rigidbody = null;
            this.transform.position = this.originPosition;
            this.transform.eulerAngles = this.originEulerAngles;

            isOriginal = true;        
        }

    }

    public static void RegisterCrashListener(CrashDelegate OnCrashListener)
    {
        // A delegate added twice is called twice and must be removed twice.
        OnCrash += OnCrashListener;
    }
    

    public static void UnRegisterCrashListener(CrashDelegate OnCrashListener)
    {
        OnCrash -= OnCrashListener;
    }
}
