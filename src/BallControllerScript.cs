/*
 * Grabs a ball under the pointer and throws it on release. Update raycasts from the touch or
 * mouse; a hit on layer 8 or 9 records the start point, makes the ball kinematic, moves it to
 * layer 9 and announces the grab. Each held frame stores the latest point and lowers the upward
 * speed; on release addForce turns the drag into a velocity. Grabbing waits for isControlReady,
 * set by TriggerListener, and every point is scaled by m_normRatio from Awake.
 */
using UnityEngine;

public class BallControllerScript : MonoBehaviour
{
    private const float MAX_FORWARD_VELOCITY = 2f;
    private const float MAX_UP_VELOCITY = 6.5f;
    private const float MIN_VELOCITY = 0.5f;
    private const int ALL_BALL_LAYER = 8;
    private const int SELECTED_BALL_LAYER = 9;
    private const float FORWARD_SENSITIVITY = 0.01f;
    private const float SIDE_SENSITIVITY = 0.002f;
    private const int BASE_WIDTH = 320;
    private const int BASE_HEIGHT = 480;

    float m_upVelocity = 0;
    float m_ballPosX;
    float m_ballPosY;
    float m_lastTouchPosX;
    float m_lastTouchPosY;
    RaycastHit m_raycastHit;
    bool m_isBallReady;
    float m_normRatio;
    GameObject m_currentBallObject;
    bool isControlReady;
   
	void Awake () 
    {
        EventManager.AddTriggerListener(new EventHandler(TriggerListener));
        // Screens with height/width of at least 1.6 scale by the mean axis ratio, e.g. 640x1136
        // gives (2 + 2.37) / 2 ≈ 2.18; other shapes use a fixed 2.
        float ratio = (float)Screen.height / Screen.width;

        float widthRatio = 0;
        float heightRatio = 0;
        if (ratio >= 1.6)
        {
            widthRatio = (Screen.width / (float)BASE_WIDTH);
            heightRatio = (Screen.height / (float)BASE_HEIGHT);
            m_normRatio = (widthRatio + heightRatio) / 2;
        }
        else
            m_normRatio = 2;
        isControlReady = false;
        m_currentBallObject = null;
    }

    /// <summary>
    /// Input is accepted only while the game state is Playing or Resume; any other state blocks grabbing
    /// a new ball.
    /// </summary>
    private void TriggerListener(string p_callerName, EventObject p_event)
    {
        if (p_event.ID == GameTriggerConstant.TRIGGER_GAMESTATE_CHANGE)
        {
            if((int)p_event.data == (int)Common.GameState.Playing || (int)p_event.data == (int)Common.GameState.Resume)
            isControlReady = true;
            else
                isControlReady = false;
        }
    }
	// Use this for initialization
	void Start () 
    {
        m_upVelocity = MAX_UP_VELOCITY;
	}

    /// <summary>
    /// Forward speed comes from vertical drag: at scale 2, a 150-pixel drag gives 300 * 0.01 = 3,
    /// clamped to 2, and the ball flies; a 20-pixel drag gives 0.4, so the ball is only dropped
    /// under gravity on layer 8. Sideways speed is not clamped.
    /// </summary>
    void addForce(Transform p_ball)
    {
        float _forward = (m_lastTouchPosY - m_ballPosY) * FORWARD_SENSITIVITY;
        float _sideWay = (m_lastTouchPosX - m_ballPosX) * SIDE_SENSITIVITY;

        if (_forward > MAX_FORWARD_VELOCITY)
        {
            _forward = MAX_FORWARD_VELOCITY;
        }
        if (_forward > MIN_VELOCITY)
        {
            p_ball.transform.rigidbody.velocity = new Vector3(_sideWay, m_upVelocity, _forward);
        }
        else
        {
            p_ball.transform.rigidbody.useGravity = true;
            p_ball.gameObject.layer = ALL_BALL_LAYER;
        }
    }

    void setPosition(Vector2 p_touch)
    {
        m_ballPosX = p_touch.x * m_normRatio;
        m_ballPosY = p_touch.y * m_normRatio;
    }


    // Update is called once per frame
    void Update()
    {
        if ((Input.GetMouseButton(0) || Input.touchCount > 0) && isControlReady)
        {
            Ray _vect;
            Vector2 _touch;
            if (Application.platform == RuntimePlatform.Android)
            {
                _touch = Input.GetTouch(0).position;
                _vect = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            }
            else
            {
                _touch = Input.mousePosition;
                _vect = Camera.main.ScreenPointToRay(Input.mousePosition);
            }
            if (Physics.Raycast(_vect, out m_raycastHit, 100))
            {
                if (m_isBallReady == false)
                {
                    if (m_raycastHit.transform.gameObject.layer == SELECTED_BALL_LAYER || m_raycastHit.transform.gameObject.layer == ALL_BALL_LAYER)
                    {
                        setPosition(_touch);
                        m_currentBallObject = m_raycastHit.transform.gameObject;
                        m_currentBallObject.rigidbody.isKinematic = true;
                        m_currentBallObject.layer = SELECTED_BALL_LAYER;
                        // Keeps the held ball from hitting free balls; the setting is global for
                        // both layers and this class never turns it back on.
                        Physics.IgnoreLayerCollision(SELECTED_BALL_LAYER, ALL_BALL_LAYER);
                        m_isBallReady = true;
                        EventManager.DispatchTriggerEvent(this.ToString(), GameTriggerConstant.TRIGGER_BALL_TOUCHED, m_currentBallObject.name);
                    }
                }
            }
            // Runs on every held frame, even with nothing grabbed, so 100 frames lower the launch
            // from 6.5 to 6.0.
            m_upVelocity -= 0.005f;
            m_lastTouchPosX = _touch.x * m_normRatio;
            m_lastTouchPosY = _touch.y * m_normRatio;
        }
        else
        {
            // Release is not gated by isControlReady: any frame outside the held branch with no
            // touches throws a held ball.
            if (Input.touchCount == 0)
            {
                if (m_isBallReady)
                {
                    // The ball must be non-kinematic before addForce, or the velocity it sets has
                    // no effect.
                    m_currentBallObject.rigidbody.isKinematic = false;
                    addForce(m_currentBallObject.transform);
                    m_isBallReady = false;
                }
                m_upVelocity = MAX_UP_VELOCITY;
            }
        }
    }
}
