/*
 * Tracks one ball's outcome and plays its impact sounds. A grab event naming this ball's tag marks
 * it Missed and arms a floor check; if it reaches the floor trigger still Missed, that result is
 * sent through EventManager and the ball goes back to Idle. Passing both ring triggers is detected
 * in LateUpdate, which reports Scored, restarts the net animation and plays the net sound; since
 * Scored replaces Missed, a scored ball sends no miss when it lands.
 */
using UnityEngine;

public class BallPropScript : MonoBehaviour
{

    public const int BALL_STATE_IDLE = 0;
    public const int BALL_STATE_TOUCH_ACTIVE = 1;
    public const int BALL_STATE_SCORED = 2;

    private const int ALL_BALL_LAYER = 8;

    public int ballNumber;
    /// <summary>
    /// Set by the two ring triggers; a score needs both, and inside this class only the scored
    /// branch of LateUpdate clears them.
    /// </summary>
    public bool isHit1stLayer;
    public bool isHit2ndLayer;

    private Common.BallState m_currentState;
    private bool m_groundChecker;
    GameObject m_net;
    bool m_isShuttingDown;

    void Awake()
    {
        EventManager.AddTriggerListener(new EventHandler(TriggerListener));
        m_net = GameObject.Find("BoardRing");
    }

    void Start()
    {
        m_isShuttingDown = false;
        m_currentState = Common.BallState.Idle;
    }

    void TriggerListener(string p_callerName, EventObject p_event)
    {
        switch (p_event.ID)
        {
            case GameTriggerConstant.TRIGGER_BALL_TOUCHED:

                // The payload is compared with this ball's tag; a match assumes a miss from the
                // moment of the grab until a score overturns it.
                if (((string)p_event.data).Equals(this.transform.tag))
                {
                    m_currentState = Common.BallState.Missed;
                    m_groundChecker = true;
                }
                break;
        }
    }

    void OnTriggerEnter(Collider p_hit)
    {
        switch (p_hit.gameObject.tag)
        {
            case "RingHit":
                isHit1stLayer = true;
                break;
            case "RingHit2":
                isHit2ndLayer = true;
                break;
            case "FloorTrigger":
                // Every floor contact restores the free layer, whether or not the miss check is
                // armed.
                this.gameObject.layer = ALL_BALL_LAYER;
                if (m_groundChecker)
                {
                    if (m_currentState == Common.BallState.Missed)
                    {
                        EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_BALL_STATE, m_currentState);
                    }
                    m_currentState = Common.BallState.Idle;
                    m_groundChecker = false;
                }
                break;
        }
        switch (p_hit.gameObject.tag)
        {
            case "Ring":
                AudioManager.Instance.PlaySfx(AudioID.Sfx.ring);
                break;
            case "Board":
                AudioManager.Instance.PlaySfx(AudioID.Sfx.ring);
                break;
            case "leftwall":
                AudioManager.Instance.PlaySfx(AudioID.Sfx.bounce);
                break;
            case "rightwall":
                AudioManager.Instance.PlaySfx(AudioID.Sfx.bounce);
                break;
            case "Floor":
                AudioManager.Instance.PlaySfx(AudioID.Sfx.bounce);
                break;
            default:
                break;
            
        }
    }

    void LateUpdate()
    {
        if (isHit1stLayer && isHit2ndLayer)
        {
            m_currentState = Common.BallState.Scored;
            EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_BALL_STATE, m_currentState);
            isHit1stLayer = false;
            isHit2ndLayer = false;
            // A running clip is rewound to its start; an idle one is started.
            if (m_net.animation.isPlaying)
            {
                m_net.animation.Rewind();
            }
            else
            {
                m_net.animation.Play();
            }
            AudioManager.Instance.PlaySfx(AudioID.Sfx.net);
        }
    }
    void OnApplicationQuit()
    {
        m_isShuttingDown = true;
    }
    void OnDestroy()
    {
        // On quit the listener is left registered; Unity calls OnApplicationQuit before objects
        // are destroyed, so the flag is already set here.
        if (!m_isShuttingDown)
        {
            EventManager.RemoveTriggerListener(new EventHandler(TriggerListener));
        }
    }
}
