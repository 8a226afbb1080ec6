using UnityEngine;

/// <summary>
/// The same snapping over any number of stops. numbers must be in descending x order, and index is
/// the current stop, starting at 0.
/// </summary>
public class SliceControl1 : MonoBehaviour {

	public float[] numbers;
	public float turnWidth;

	int index ;
	int length ;

	public float moveSpeed;
	bool isStartMoving;

	private Vector2 first = Vector2.zero; 
	private Vector2 second = Vector2.zero;

	void Start () {
		length = numbers.Length;
	}
	
	void Update () {

		if(isStartMoving == true)
		{
			// Glides toward the current stop at moveSpeed units per second until the next press
			// stops it.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(numbers[index],0,0), moveSpeed * Time.deltaTime);
		}
	}


	//当鼠标第一次点击的时候执行(不是鼠标点下去的一瞬间，感觉反应有点慢)
	public void RespondMouseDown()
	{
		isStartMoving = false;
		first = transform.localPosition; 

	}
	
	//当鼠标抬起的时候执行（也就是放开鼠标按键的一瞬间）
	public void RespondMouseUp()
	{
		second = transform.localPosition; 

		//左手向右滑动
		if (second.x < first.x) {
			// Released past the last stop, the strip jumps there at once with no glide, and index
			// becomes that stop.
			if(second.x < numbers[length - 1])
			{
				transform.localPosition = new Vector3(numbers[length - 1],0,0);
				index = length - 1;

			}
			// Pressed before the glide reached the current stop, the strip glides on to it.
			else if (second.x >= numbers[index])
			{
				isStartMoving = true;
			}
			else if (second.x > numbers[index + 1] && second.x <= numbers[index]) 
			{
				// Travel beyond turnWidth advances index; a shorter drag glides back to the
				// current stop.
				if(Mathf.Abs(second.x - first.x) > turnWidth)
				{
					isStartMoving = true;
					index = index + 1;

				}
				else{
					isStartMoving = true;
				}
			}

		}

		//左手向左滑动
		if (second.x > first.x) 
		{
			if(second.x > numbers[0])
			{
				transform.localPosition = new Vector3(numbers[0],0,0);
				index = 0;
			}
			else if (second.x <= numbers[index])
			{
				isStartMoving = true;
			}
			else if (second.x > numbers[index] && second.x <= numbers[index - 1]) 
			{
				if(Mathf.Abs(second.x - first.x) > turnWidth)
				{
					isStartMoving = true;				
					index = index - 1;

				}
				else
				{
					isStartMoving = true;
				}
			}
		}
	}
}
