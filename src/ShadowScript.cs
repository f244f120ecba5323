/*
 * Keeps a shadow object under this object. Each physics step copies x and z and sets its height
 * from z. While touching a trigger named ShadowLimit, the shadow is moved to y = -1. It is
 * destroyed with this object, except during application quit.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour {
	
	private GameObject m_shadow;
	private Vector3 m_shadowPosition = new Vector3();
	private bool m_shadowAllow;
	private bool m_isShuttingDown;

	private Transform m_instance;
	private Transform m_shadowInstance;

	void Start () {

		m_isShuttingDown = false;
		m_instance = transform;
		m_shadow = Instantiate (Resources.Load ("prefabs/shadowprefab"), 
		                        new Vector3 (transform.position.x, 0.0f, transform.position.z), 
		                        Quaternion.Euler (349, 0, 0)) as GameObject;
		m_shadowAllow = true;
		m_shadowInstance = m_shadow.transform;
	}
	
	void FixedUpdate () {
		m_shadowPosition.x = m_instance.position.x;
		m_shadowPosition.z = m_instance.position.z;
		// For example, at z = 2 the shadow sits at y = 0.41 + 0.695 = 1.105.
		m_shadowPosition.y = m_shadowAllow ? (0.205f * m_instance.position.z + 0.695f) : -1;
		m_shadowInstance.position = m_shadowPosition;
	}

	void OnApplicationQuit() {
		m_isShuttingDown = true;
	}

	void OnDestroy(){
		// During quit the shadow is left for the engine to tear down, not destroyed here.
		if (m_shadow != null && !m_isShuttingDown)
		{
			Destroy(m_shadow);
		}
	}

	void OnTriggerEnter(Collider p_collider) {

		string objName = p_collider.name;

		if (objName == "ShadowLimit") {
			m_shadowAllow = false;
		}
	}

	void OnTriggerExit(Collider p_collider) {

		string objName = p_collider.name;
		
		if (objName == "ShadowLimit") {
			m_shadowAllow = true;
		}
	}
}
