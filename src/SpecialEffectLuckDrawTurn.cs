/*
 * Runs a lucky-draw highlight that steps round the child SpecialEffectLuck slots and stops on a
 * chosen one. Awake numbers the slots in child order and initialises them. setEndOptionIndex must
 * set a valid target before startLuckDraw. startLuckDraw gathers the slots taking part, picks a
 * start slot and a random lap count, and launches the stepping coroutine. Each step resets the
 * previous slot, highlights the current one and fires OnDrawTurn. Once enough laps are done and
 * the highlighted slot is the target, finishLuckDraw confirms it.
 */
using UnityEngine;
using System.Collections;

public class SpecialEffectLuckDrawTurn : MonoBehaviour {
	public enum DirectionTurnType{
		Clockwise = 1,
		AntiClockwise = 2,
	}
	
	//	顺逆
	public DirectionTurnType directionTurn = DirectionTurnType.Clockwise;
	//	转圈数，最小-最大
	public int minTurnCircleNum = 2;
	public int maxTurnCircleNum = 5;
	//	当前需要转圈数
	private int currentTurnCircleNum = 1;
	//	每次转动间隔
	public float intervalTime = 0.05f;
	//	起始索引号，目标终止索引号
	private int startOptionIndex = -1;
	private int endOptionIndex = -1;
	//	转动过程中上次、这次索引号
	private int lastIndex = -1;
	private int currentIndex = -1;
	
	//	选项
	private SpecialEffectLuck[] m_specialEffectLuck;
	//	长度
	private int length;
	
	//	转盘总格数
	private int curretnTrunCount;
	
	//	随机数组
	private int[] arrayRandom;
	//	可转动总格数
	private int realLength;
	
	//	转动过程中转圈计数
	private int turnCircleSum = 0;
	
	private bool isTurning = false;

	public System.Action OnDrawTurn;

	private void Awake()
	{
		m_specialEffectLuck = gameObject.GetComponentsInChildren<SpecialEffectLuck>();
		length = m_specialEffectLuck.Length;
		
		arrayRandom = new int[length];
		
		for(int i=0;i<length;i++)
		{
			m_specialEffectLuck[i].optionIndexID = i;
			m_specialEffectLuck[i].InitInfo();
		}
	}
	
	//	转动选项协程
	IEnumerator EffectLuckDrawTurn()
	{
		float time = 0;
		int count = 1;
		while(isTurning)
		{
			time += Time.deltaTime;
			// The step delay follows a sine over the planned steps: intervalTime at the start,
			// down to a fifth of it halfway. With 0.05 seconds it falls to 0.01 when count is half
			// of curretnTrunCount. Past that total the sine turns negative and steps take longer
			// than intervalTime.
			if(time > intervalTime - 0.8f*intervalTime*Mathf.Sin((float)count / curretnTrunCount * Mathf.PI))
			{
				// On the first step both indices name the start slot, so it is reset and then
				// highlighted.
				m_specialEffectLuck[arrayRandom[lastIndex]].recoveryNormal();
				m_specialEffectLuck[arrayRandom[currentIndex]].specialShow();
				lastIndex = currentIndex;
				findCurrentIndex();
				
				// Laps are counted in findCurrentIndex each time the index wraps round.
				if(turnCircleSum >= currentTurnCircleNum)
				{
					if(arrayRandom[lastIndex] == endOptionIndex)
					{
						finishLuckDraw();
					}
				}
				
				count++;
				time = 0;
				
				if(null != OnDrawTurn)
				{
					OnDrawTurn();
				}
			}
			yield return new WaitForSeconds(0);
		}
	}
	
	//	找到下一个选项
	private void findCurrentIndex()
	{
		if(directionTurn == DirectionTurnType.Clockwise)
		{
			currentIndex++;
			if(currentIndex >= realLength)
			{
				currentIndex = 0;
				turnCircleSum++;
			}
		}
		else  //逆时
		{
			currentIndex--;
			if(currentIndex < 0)
			{
				currentIndex = realLength - 1;
				turnCircleSum++;
			}
		}
	}
	
	//	开始抽奖
	public void startLuckDraw()
	{
		if(endOptionIndex < 0 || endOptionIndex >= length)
		{
			return ;
		}
		
		// The integer Random.Range leaves out its upper bound, hence the +1; the defaults give 2
		// to 5 laps.
		currentTurnCircleNum = Random.Range(minTurnCircleNum,maxTurnCircleNum + 1);
		
		realLength = 0;
		for(int i=0;i<length;i++)
		{
			// The target is always included even when it no longer takes part, so the spin can
			// land on it. arrayRandom maps each position in the spin to a slot index.
			if(i == endOptionIndex || m_specialEffectLuck[i].isAttendTurn())
			{
				arrayRandom[realLength++] = i;
			}
		}
		
		startOptionIndex = Random.Range(0,realLength);
		
		// Planned step count used by the easing, e.g. 4 slots and 3 laps give 12. It is at least 1
		// so the division above never divides by zero.
		curretnTrunCount = realLength*currentTurnCircleNum <= 0 ? 1 : realLength*currentTurnCircleNum;
		
		isTurning = true;
		lastIndex = currentIndex = startOptionIndex;
		turnCircleSum = 0;
		
		StartCoroutine("EffectLuckDrawTurn");
	}
	
	//	保证停在目标选项的处理
	public void finishLuckDraw()
	{
		// Clearing isTurning ends the coroutine's loop when it next checks.
		isTurning = false;
		
		m_specialEffectLuck[endOptionIndex].checkedShow();
	}
	
	public void setEndOptionIndex(int endIndex = -1)
	{
		// An out-of-range index is ignored, and the previous target stays in place.
		if(endIndex < 0 || endIndex >= length)
		{
			return ;
		}
		endOptionIndex = endIndex;
	}
	
	public void Refresh()
	{
		for(int i=0;i<length;i++)
		{
			// Sets each slot's resting look: greyed when out of the spin, normal otherwise.
			if(!m_specialEffectLuck[i].isAttendTurn())
			{
				m_specialEffectLuck[i].unableShow();
			}
			else
			{
				m_specialEffectLuck[i].recoveryNormal();
			}
		}
	}
}
