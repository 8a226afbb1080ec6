/*
 * Once zoomParticleScale is set, each frame copies the great-grandparent's x scale as this
 * object's uniform scale and, for two parent names, pins a fixed local position.
 */
using UnityEngine;

public class WaterScaleZoom : MonoBehaviour {
	
	[HideInInspector]
	public bool zoomParticleScale = false;

	ParticleSystem.MainModule mainModule;

	private float selfLocalScale;
	private float parentLocalScale;
	
	void Start () {

		mainModule = GetComponent<ParticleSystem>().main;

		selfLocalScale = transform.localScale.x;
	}
	
	void Update () {
		parentLocalScale = transform.parent.parent.parent.localScale.x;
		
		if(zoomParticleScale == true)
		{
			selfLocalScale = parentLocalScale ;
			transform.localScale =  selfLocalScale * Vector3.one;

			// The two name checks are independent; a parent with any other name keeps its current
			// local position.
			if(transform.parent.name == "5_zhaoxingliyue")
			{
				transform.localPosition = new Vector3(-0.41f , 0.26f, 0.67f);
			}
			if(transform.parent.name == "8_famingbagua")
			{
				transform.localPosition = new Vector3(-0.2225f , 0.042f, 0.52f);
			}
		}
	}
}
