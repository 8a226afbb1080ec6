/*
 * Snaps a horizontally dragged strip to one of three x stops on release, with pointOfTime0 >
 * pointOfTime1 > pointOfTime2. RespondMouseDown records the start x, and RespondMouseUp compares
 * the release x with it. A move longer than halfWidth advances to the next stop in the drag
 * direction, while a shorter one returns to the nearer stop. A release past the end stop clamps to
 * it, and an unchanged x does nothing.
 */
using UnityEngine;

public class SliceControl : MonoBehaviour {

	public float halfWidth = 960f;

	public float moveSpeed = 3000f;

	public float pointOfTime0 ;
	public float pointOfTime1 ;
	public float pointOfTime2 ;

	private Vector2 first = Vector2.zero; 
	private Vector2 second = Vector2.zero;

	private bool isTranslate;
	
	void Start () {
	}
	
	void Update () {
	}

	//当鼠标第一次点击的时候执行(不是鼠标点下去的一瞬间，感觉反应有点慢)
	public void RespondMouseDown()
	{
		first = transform.localPosition;
	}
	
	//当鼠标抬起的时候执行（也就是放开鼠标按键的一瞬间）
	public void RespondMouseUp()
	{ 
		second = transform.localPosition; 

		//左手向右滑动
		if (second.x < first.x) 
		{
			// For example, with stops 0, -1920 and -3840, dragging from 0 to -1200 moves 1200 >
			// 960 and lands on -1920, while dragging to -500 returns to 0.
			if (second.x > pointOfTime1 && second.x <= pointOfTime0) 
			{
				if(Mathf.Abs(second.x - first.x) > halfWidth)
				{
					transform.localPosition = new Vector3(pointOfTime1,0,0);
				}
				else
					transform.localPosition = new Vector3(pointOfTime0,0,0);
			}
			
			else if (second.x >= pointOfTime2 && second.x <= pointOfTime1) 
			{
				if(Mathf.Abs(second.x - first.x) > halfWidth)
				{
					transform.localPosition = new Vector3(pointOfTime2,0,0);
				}
				else
					transform.localPosition = new Vector3(pointOfTime1,0,0);
			}
			
			else if (second.x < pointOfTime2) 
					transform.localPosition = new Vector3(pointOfTime2,0,0);
		} 

		//左手向左滑动
		else if (second.x > first.x) 
		{
			if (second.x > pointOfTime2 && second.x <= pointOfTime1) 
			{
				if(Mathf.Abs(second.x - first.x) > halfWidth)
				{
					transform.localPosition = new Vector3(pointOfTime1,0,0);
				}
				else
					transform.localPosition = new Vector3(pointOfTime2,0,0);
			}

			else if (second.x > pointOfTime1 && second.x <= pointOfTime0) 
			{
				if(Mathf.Abs(second.x - first.x) > halfWidth)
				{
					transform.localPosition = new Vector3(pointOfTime0,0,0);
				}
				else
					transform.localPosition = new Vector3(pointOfTime1,0,0);
			}
			
			else if (second.x > pointOfTime0) 
					transform.localPosition = new Vector3(pointOfTime0,0,0);
		}
		
		else
			return;
	}
}
