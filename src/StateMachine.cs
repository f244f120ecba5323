using System.Collections.Generic;

/// <summary>
/// Named states, one current at a time. GoToState only records the wanted state; the next Run
/// enters it, calling its Init once, and every Run then calls that state's Run. A name that no
/// state is registered under parks the machine.
/// </summary>
public class StateMachine
{
	public class State
	{
		protected StateMachine m_machine;

		public virtual void Init(StateMachine p_machine)
		{
			m_machine = p_machine;
		}

		public virtual void Run(int p_depth)
		{
		}
	}

	private Dictionary<string, State> m_states = new Dictionary<string, State>();
	private string m_currState;
	private State m_state;
	private bool m_isStateChange;

	public void Add(string p_name, State p_state)
	{
		m_states[p_name] = p_state;
	}

	public void GoToState(string p_name)
	{
		m_currState = p_name;
		m_isStateChange = true;
	}

	public string GetCurrentState()
	{
		return m_currState;
	}

	public void Run(int p_depth)
	{
		if (m_isStateChange)
		{
			m_isStateChange = false;
			m_states.TryGetValue(m_currState, out m_state);
			if (m_state != null)
				m_state.Init(this);
		}
		if (m_state != null)
			m_state.Run(p_depth);
	}
}
