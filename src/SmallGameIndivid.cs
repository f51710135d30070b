/*
 * Holds one small game's entrance and its spawned entity. The entrance can be shown or hidden. On
 * the first install the entity is instantiated from perfabEntity, parented under this object and
 * given zero local position and rotation. Later installs reactivate the same copy until it is
 * uninstalled.
 */
using UnityEngine;

/// <summary>
/// 小游戏单例个体.
/// </summary>
public class SmallGameIndivid : MonoBehaviour
{
    public SmallGameInfoStruct smallGameInfoStruct;
	public SmallGameEntrance m_entrance;
	[Header("PerfabEntity")]
	public SmallGameEntity perfabEntity;
	public SmallGameEntity m_entity;

	/// <summary>
	/// Sets the active entrance.
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public virtual void setActiveEntrance(bool state)
	{
		if (m_entrance) {
			m_entrance.setActiveEntrance (state);	
		}
	}

    /// <summary>
    /// 安装实体对象.
    /// </summary>
	public virtual void InstallEntity()
	{
		// ReferenceEquals compares the raw reference and bypasses Unity's overloaded null check.
		// UninstallEntity clears the field after destroying, so the next install builds a fresh
		// copy.
		if (object.ReferenceEquals(m_entity, null)) {
			m_entity = Object.Instantiate (perfabEntity) as SmallGameEntity;
			m_entity.transform.SetParent(transform);
			m_entity.transform.localPosition = Vector3.zero;
			m_entity.transform.localEulerAngles = Vector3.zero;
			m_entity.setActiveEntity (true);
		} else {
			m_entity.setActiveEntity (true);
		}
	}
    /// <summary>
    /// 卸载实体对象.
    /// </summary>
    public virtual void UninstallEntity()
	{
        if (!object.ReferenceEquals(m_entity, null)) {
            Destroy(m_entity.gameObject);
            m_entity = null;
        }	
	}
}
