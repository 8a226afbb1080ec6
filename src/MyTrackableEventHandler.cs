/*
 * Shows one prefab instance per image target and keeps the last tracked one on screen after its
 * target is lost. Vuforia calls OnTrackableStateChanged, which sends found states to
 * OnTrackingFound and every other state to OnTrackingLost. The static sActiveGameObject is shared
 * by all handlers. A newly found target hides the instance another handler left active, then
 * reuses or creates its own and places it on the target with a pose chosen by the clone's name. On
 * loss, only the handler that owns the active instance moves it under parent with a second
 * name-based pose, so the instance stays visible.
 */
using UnityEngine;
using Vuforia;

public class MyTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES

    private TrackableBehaviour mTrackableBehaviour;
    /// <summary>
    /// Instantiated only while this is null and then reused, so one handler never holds more than
    /// one instance.
    /// </summary>
    private GameObject mCreatedGameObject;
    /// <summary>
    /// Shared by every handler; holds the instance placed by the latest found event, which is how
    /// detections and losses on different targets agree on who owns the screen.
    /// </summary>
    private static GameObject sActiveGameObject;

    #endregion // PRIVATE_MEMBER_VARIABLES

    public GameObject prefab;
    /// <summary>
    /// Receives the instance on loss; the lost poses are local to it.
    /// </summary>
    public Transform parent;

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
            // Without a TrackableBehaviour on this object, registration is skipped and no state
            // changes reach this handler.
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    #endregion // UNITY_MONOBEHAVIOUR_METHODS

    #region PUBLIC_METHODS

    public void OnTrackableStateChanged(
        TrackableBehaviour.Status previousStatus,
        TrackableBehaviour.Status newStatus)
    {
        // Only these three statuses count as found. Any other status goes to OnTrackingLost, which
        // does nothing unless this handler owns the active instance.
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
        // 替换为当前位置
        if (sActiveGameObject != null)
        {
            // For example, if handler A's instance is active and target B is found, A's instance
            // is hidden here. If the same handler is found again, its own instance is left alone
            // and reactivated below.
            if(sActiveGameObject != mCreatedGameObject)
            {
                sActiveGameObject.SetActive(false);
            }

            sActiveGameObject = null;
        }

        // 创建实例并对齐马克点
        if (mCreatedGameObject != null)
        {
            mCreatedGameObject.SetActive (true);
        }
        else
        {
            // Instantiate appends "(Clone)" to the prefab's name, which is why the name checks
            // below include that suffix.
            mCreatedGameObject = GameObject.Instantiate (prefab);
        }
        // Setting parent keeps the world pose, so the local values written next are what actually
        // place the instance on the target.
        mCreatedGameObject.transform.parent = transform;

        // Each prefab name has its own pose relative to the target. The same names select the
        // matching branch in OnTrackingLost, so a renamed or new prefab falls to the final else
        // branch in both methods.
        if(mCreatedGameObject.gameObject.name == "1_jiewangbuyu(Clone)")
        {
            mCreatedGameObject.transform.localScale = new Vector3(0.37f, 0.37f, 0.37f);
            mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            mCreatedGameObject.transform.localPosition = new Vector3(-0.038f, 0.05f, 0f);
        }
        else if (mCreatedGameObject.gameObject.name == "2_xunyangshengchu(Clone)")
        {
            mCreatedGameObject.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
            mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            mCreatedGameObject.transform.localPosition = new Vector3(0.04f, -0.14f, 0f);
        }
        else if (mCreatedGameObject.gameObject.name == "3_shikeshuqi(Clone)")
        {
            mCreatedGameObject.transform.localScale = new Vector3(0.36f, 0.36f, 0.36f);
            mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            mCreatedGameObject.transform.localPosition = new Vector3(-0.01f, 0f, 0f);
        }
        else if (mCreatedGameObject.gameObject.name == "4_hunjiazhidu(Clone)")
        {
            mCreatedGameObject.transform.localScale = new Vector3(0.085f, 0.085f, 0.085f);
            mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            mCreatedGameObject.transform.localPosition = new Vector3(0f, 0.181f, 0f);
        }
        else if (mCreatedGameObject.gameObject.name == "5_zhaoxingliyue(Clone)")
        {
            mCreatedGameObject.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
            mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            mCreatedGameObject.transform.localPosition = new Vector3(-0.05f, 0f, 0f);
        }
        else if (mCreatedGameObject.gameObject.name == "6_zhidinglifa(Clone)")
        {
            mCreatedGameObject.transform.localScale = new Vector3(0.52f, 0.52f, 0.52f);
            mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 220f, 0f);
            mCreatedGameObject.transform.localPosition = new Vector3(0.03f, 0f, 0f);
        }
        else if (mCreatedGameObject.gameObject.name == "7_yilongjiguan(Clone)")
        {
            mCreatedGameObject.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            mCreatedGameObject.transform.localPosition = new Vector3(0.13f, 0f, 0f);
        }
        else
        {                           
            // Fallback pose for any prefab name not listed above.
            mCreatedGameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            mCreatedGameObject.transform.localPosition = new Vector3(0.02f, 0f, 0f);
        }

        // Marks this instance as the one on screen, which OnTrackingLost checks before moving it.
        sActiveGameObject = mCreatedGameObject;      
    }

    void OnTrackingLost()
    {
        // Skipped when nothing was created yet or when another target was found later, since the
        // instance was then already hidden. After a loss the instance stays active and is only
        // reparented.
        if (mCreatedGameObject == sActiveGameObject && sActiveGameObject != null)
        {
            // Each branch reparents before writing local values, so those values are relative to
            // parent and not to the target.
            if(mCreatedGameObject.gameObject.name == "1_jiewangbuyu(Clone)")
            {
                mCreatedGameObject.transform.parent = parent.transform;
                mCreatedGameObject.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
                mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                mCreatedGameObject.transform.localPosition = new Vector3(-0.33f, -0.6f, 6f);
            }
            else if (mCreatedGameObject.gameObject.name == "2_xunyangshengchu(Clone)")
            {
                mCreatedGameObject.transform.parent = parent.transform;
                mCreatedGameObject.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
                mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                mCreatedGameObject.transform.localPosition = new Vector3(0.02f, -1.51f, 6f);
            }
            else if (mCreatedGameObject.gameObject.name == "3_shikeshuqi(Clone)")
            {
                mCreatedGameObject.transform.parent = parent.transform;
                mCreatedGameObject.transform.localScale = new Vector3(0.22f, 0.22f, 0.22f);
                mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                mCreatedGameObject.transform.localPosition = new Vector3(-0.01f, -0.1f, 0f);
            }
            else if (mCreatedGameObject.gameObject.name == "4_hunjiazhidu(Clone)")
            {
                mCreatedGameObject.transform.parent = parent.transform;
                mCreatedGameObject.transform.localScale = new Vector3(0.045f, 0.045f, 0.045f);
                mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                mCreatedGameObject.transform.localPosition = new Vector3(0f, -0.01f, 0f);
            }
            else if (mCreatedGameObject.gameObject.name == "5_zhaoxingliyue(Clone)")
            {
                mCreatedGameObject.transform.parent = parent.transform;
                mCreatedGameObject.transform.localScale = new Vector3(0.22f, 0.22f, 0.22f);
                mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                mCreatedGameObject.transform.localPosition = new Vector3(-0.03f, -0.12f, 0f);
            }
            else if (mCreatedGameObject.gameObject.name == "6_zhidinglifa(Clone)")
            {
                mCreatedGameObject.transform.parent = parent.transform;
                mCreatedGameObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 220f, 0f);
                mCreatedGameObject.transform.localPosition = new Vector3(0f, -0.1f, 0f);
            }
            else if (mCreatedGameObject.gameObject.name == "7_yilongjiguan(Clone)")
            {
                mCreatedGameObject.transform.parent = parent.transform;
                mCreatedGameObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                mCreatedGameObject.transform.localPosition = new Vector3(0.05f, -0.12f, 0f);
            }
            else
            {
                mCreatedGameObject.transform.parent = parent.transform;
                mCreatedGameObject.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                mCreatedGameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                mCreatedGameObject.transform.localPosition = new Vector3(0f, -0.12f, 0f);
            }
        }
    }

    #endregion // PRIVATE_METHODS

}
