/*
 * Replaces whatever is on the marker with a fresh prefab instance each time its target is found,
 * then hands that instance to parent when tracking is lost. Found destroys every active
 * TrackObject in the scene, unloads unused assets, instantiates the prefab under this target and
 * applies the inspector-set found pose. Lost moves the first TrackObject under this target to
 * parent, using that object's own lost pose, and switches on particle scaling in the zoom scripts.
 */
using UnityEngine;
using Vuforia;

public class MyTrackableEventHandler1 : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES

    private TrackableBehaviour mTrackableBehaviour;
    
    #endregion // PRIVATE_MEMBER_VARIABLES

    public GameObject prefab;
    public Transform parent;

    public float foundPositionX;
    public float foundPositionY;
    public float foundRotationY;
    public float foundScale;

    #region UNITY_MONOBEHAVIOUR_METHODS

    void Start()
    {
        if (prefab == null)
        {
            Debug.LogError("Prefab is missing!");
        }

        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    #endregion // UNITY_MONOBEHAVIOUR_METHODS

    #region PUBLIC_METHODS

    public void OnTrackableStateChanged(
        TrackableBehaviour.Status previousStatus,
        TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    #endregion // PUBLIC_METHODS

    #region PRIVATE_METHODS

    void OnTrackingFound()
    {
        // 删除马克点上的全部子物体
        TrackObject[] trackObjects = GameObject.FindObjectsOfType<TrackObject>();
        // Destroy takes effect at the end of the frame, so the old objects still exist while the
        // new instance is created below.
        foreach (TrackObject t in trackObjects)
        {
            Destroy(t.gameObject);
        }

        //释放没有使用过的资源
        Resources.UnloadUnusedAssets();

        // 创建实例并对齐马克点
        GameObject mCreatedGameObject = Instantiate(prefab);
        mCreatedGameObject.transform.parent = transform;
        mCreatedGameObject.transform.localPosition = new Vector3(foundPositionX, foundPositionY, 0);
        mCreatedGameObject.transform.localEulerAngles = new Vector3(0, foundRotationY, 0);
        mCreatedGameObject.transform.localScale = foundScale * Vector3.one;
    }

    void OnTrackingLost()
    {
        // Only a TrackObject on this object or an active child is found, so the prefab must carry
        // one for a loss to move anything.
        TrackObject trackObject = GetComponentInChildren<TrackObject>();
        if (trackObject != null)
        {
            trackObject.transform.parent = parent;
            trackObject.transform.localPosition = new Vector3(trackObject.lostPositionX, trackObject.lostPositionY, trackObject.lostPositionZ);
            trackObject.transform.localEulerAngles = new Vector3(0, trackObject.lostRotationY, 0);
            trackObject.transform.localScale = trackObject.lostScale * Vector3.one;

            // Each Call method flags only the first matching component that FindObjectOfType
            // returns, and nothing here clears the flag again.
            CallBaGuaScaleZoom();
            CallSunScaleZoom();
            CallWaterScaleZoom();
        }
    }

    //ZoomParticleScale
    void CallBaGuaScaleZoom()
    {
        BaGuaScaleZoom s = GameObject.FindObjectOfType<BaGuaScaleZoom>();
        if (s != null)
        {
            s.zoomParticleScale = true;

        }
    }
    void CallSunScaleZoom()
    {
        SunScaleZoom s = GameObject.FindObjectOfType<SunScaleZoom>();
        if (s != null)
        {
            s.zoomParticleScale = true;

        }
    }

    void CallWaterScaleZoom()
    {
        WaterScaleZoom s = GameObject.FindObjectOfType<WaterScaleZoom>();
        if (s != null)
        {
            s.zoomParticleScale = true;

        }
    }

    #endregion // PRIVATE_METHODS

}
