/*
 * Once zoomParticleScale is set, each frame scales this object uniformly to 2.5 times its
 * grandparent's x scale; for example, a grandparent scale of 0.22 gives 0.55.
 */
using UnityEngine;

public class BaGuaScaleZoom : MonoBehaviour {

	[HideInInspector]
	public bool zoomParticleScale = false;

	float selfLocalScale;
	float parentLocalScale;

	void Start () {
		selfLocalScale = transform.localScale.x;
	}
	
	void Update () {
		parentLocalScale = transform.parent.parent.localScale.x;

		if(zoomParticleScale == true)
		{
			selfLocalScale = 2.5f * parentLocalScale ;
			transform.localScale =  selfLocalScale * Vector3.one;
		}
	}
}
