/*
 * Sends SDKManager an ad request of type 2 with index m_ADIndex at a single lifecycle event chosen
 * by m_type: awake, enable, start, disable or destroy. In UPDATE mode it instead repeats the
 * request every m_ADTime seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class LifeShowAD : MonoBehaviour
{
    [SerializeField]
    public LifeType m_type;
    [SerializeField]
    public float m_ADTime;
    [SerializeField]
    public int m_ADIndex;
    /// <summary>
    /// Seconds left before the next timed request; filled from m_ADTime in Awake.
    /// </summary>
    float CountTime;
	private void Awake()
	{
        CountTime = m_ADTime;
        if (m_type== LifeType.AWKE)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, string.Empty);
        }
    }

	private void OnEnable()
    {
        if (m_type== LifeType.ONENABLE)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, string.Empty);
        }
    }

    void Start()
    {
        if (m_type == LifeType.START)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, string.Empty);
        }
    }

    void Update()
    {
        if (m_type == LifeType.UPDATE)
        {
            CountTime -= Time.deltaTime;
            if (CountTime <=0)
            {
                SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, string.Empty);
                // The timer resets to the full interval and drops any overshoot, so with m_ADTime
                // 30 a frame ending at -0.02 restarts at 30. An m_ADTime of zero or less makes a
                // request every frame.
                CountTime = m_ADTime;
            }
        }
    }

    private void OnDisable()
    {
        if (m_type == LifeType.ONDISABLE)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, string.Empty);
        }
    }

    private void OnDestroy()
    {
        if (m_type == LifeType.ONDESTROY)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, string.Empty);
        }
    }
}
