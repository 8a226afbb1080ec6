/*
 * Once zoomParticleScale is set, each frame sets this object's uniform scale to 0.10 times its
 * great-grandparent's x scale plus 0.05; for example, 0.3 gives 0.08.
 */
using UnityEngine;

public class SunScaleZoom : MonoBehaviour
{

	[HideInInspector]
	public bool zoomParticleScale = false;  
	
	private float selfLocalScale;
	private float parentLocalScale;
	
	void Start ()
	{
		selfLocalScale = transform.localScale.x;
	}
	
	void Update ()
	{
		parentLocalScale = transform.parent.parent.parent.localScale.x;
		
		if (zoomParticleScale == true) {
			selfLocalScale = 0.10f * parentLocalScale + 0.05f;
			transform.localScale = selfLocalScale * Vector3.one;
		}
	}
	
	
}
