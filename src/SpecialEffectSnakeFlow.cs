/*
 * Animates a chain of copied segments that crawls clockwise around the inside edge of a Rect_Width
 * by Rect_Height rectangle. Awake lays out snakeLength copies of partSnake, one side length apart,
 * turning near each edge, and queues them in order. Each time the accumulated time passes 1,
 * Update takes the oldest segment off the queue and places it one step past the newest. The chain
 * therefore advances without creating objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialEffectSnakeFlow : MonoBehaviour {

	//各个组件所在方位的定义
	public enum MoveDirection{
		Right=1,
		Down=2,
		Left=3,
		Up=4,
	}

	/// <summary>
	/// The direction of the next step is shared by Awake's layout and Update, so the moving end
	/// continues the path where the layout stopped.
	/// </summary>
	private MoveDirection moveDirection=MoveDirection.Right;

	public GameObject partSnake;					//蛇身体的一部分

	public float Rect_Width=10;						//当前矩形的宽度
	public float Rect_Height=10;					//当前矩形的高度
	public float partSide_Length=5;					//蛇身体一部分的边长

	public int snakeLength=20;						//蛇的长度（其实是蛇的个数）

	public float flowSpeed=10;						//蛇身体移动的速度

	private GameObject queueTail=null;				//队尾
	private GameObject queueHead=null;				//队首

	private Vector3 offsetDistance=Vector3.zero;		//相对偏移距离

	private Queue<GameObject> queue_Snake=new Queue<GameObject>();

	private float time=0;


	//********************
	// Unity API
	//*******************
	void Awake() {
		for(int i=0;i<snakeLength;++i)
		{
			GameObject snake=Instantiate(partSnake) as GameObject;
			snake.transform.SetParent(transform);
			snake.transform.localScale=Vector3.one;
			
			queue_Snake.Enqueue(snake);
			if(i==0)
			{
				// The first segment sits half a side below the top edge and 1.5 sides in from the
				// left; for a 100 by 50 rectangle with side 5, that is (-42.5, 22.5).
				snake.transform.localPosition=
					new Vector3(-Rect_Width/2+1.5f*partSide_Length,Rect_Height*0.5f-partSide_Length*0.5f,0);
				queueTail=snake;
			}
			else
			{
				Vector3 previousPosition=queueTail.transform.localPosition;
				switch (moveDirection) {
				case MoveDirection.Right:
					// The turn is decided from the previous segment, but this step still goes the
					// old way, so one more segment lands before the path turns. With width 100 and
					// side 5 the threshold is 40: from x=42.5 the next segment goes to 47.5, and
					// the one after that goes down.
					if(previousPosition.x>Rect_Width*0.5f-partSide_Length*2)
					{
						moveDirection=MoveDirection.Down;
					}
					offsetDistance=Vector3.right;
					break;
				case MoveDirection.Down:
					if(previousPosition.y<-Rect_Height*0.5f+partSide_Length*2)
					{
						moveDirection=MoveDirection.Left;
					}
					offsetDistance=Vector3.down;
					break;
				case MoveDirection.Left:
					if(previousPosition.x<-Rect_Width*0.5f+partSide_Length*2)
					{
						moveDirection=MoveDirection.Up;
					}
					offsetDistance=Vector3.left;
					break;
				case MoveDirection.Up:
					if(previousPosition.y>Rect_Height*0.5f-partSide_Length*2)
					{
						moveDirection=MoveDirection.Right;
					}
					offsetDistance=Vector3.up;
					break;
					
				}
				snake.transform.localPosition=previousPosition+offsetDistance*partSide_Length;
				queueTail=snake;
				
			}
		}
		// The template is hidden so that only the copies show.
		partSnake.gameObject.SetActive(false);
	}

	void Update () {
		// flowSpeed is roughly steps per second, so 10 moves the chain one segment about every 0.1
		// s.
		time+=Time.deltaTime*flowSpeed;
		if(time>1)
		{
			// The oldest segment becomes the new front, and the step is taken from queueTail,
			// which still holds the newest segment.
			queueHead=queue_Snake.Dequeue();
			Vector3 previousPos=queueTail.transform.localPosition;
			
			switch (moveDirection) {
			case MoveDirection.Right:
				if(previousPos.x>Rect_Width*0.5f-partSide_Length*2)
				{
					moveDirection=MoveDirection.Down;
				}
				offsetDistance=Vector3.right;
				break;
			case MoveDirection.Down:
				if(previousPos.y<-Rect_Height*0.5f+partSide_Length*2)
				{
					moveDirection=MoveDirection.Left;
				}
				offsetDistance=Vector3.down;
				break;
			case MoveDirection.Left:
				if(previousPos.x<-Rect_Width*0.5f+partSide_Length*2)
				{
					moveDirection=MoveDirection.Up;
				}
				offsetDistance=Vector3.left;
				break;
			case MoveDirection.Up:
				if(previousPos.y>Rect_Height*0.5f-partSide_Length*2)
				{
					moveDirection=MoveDirection.Right;
				}
				offsetDistance=Vector3.up;
				break;
				
			}
			queueHead.transform.localPosition=previousPos+offsetDistance*partSide_Length;
			queue_Snake.Enqueue(queueHead);
			
			queueTail=queueHead;
			time=0;
		}
	}
}
