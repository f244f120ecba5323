/*
 * Runs numbered timers that live in one static dictionary keyed by id, so every TimerHandler sees
 * the same timers. A timer is made with SetTimer, starts moving after StartTimer, and is stepped
 * on each FixedUpdate until it reaches its limit, when IsEnded turns true. EndTimer puts it back
 * to its freshly set state, and callers poll it through GetState, IsTimerEnd and the other
 * queries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Custom class to handle timer with unique ID.
/// </summary>
public class TimerHandler : MonoBehaviour
{
	public class TimerObject
	{
        /// <summary>
        /// CountDownDuration is the remaining time in seconds, Counter grows in milliseconds toward
        /// CountUpDuration, and ResetDurationValue keeps the starting value for EndTimer.
        /// </summary>
        public float CountDownDuration = 0f;
        public float CountUpDuration = 0f;
        public float Counter = 0f;
        public bool IsStarted = false;
        public bool IsEnded = false;
        public bool IsPaused = false;
        public int ID;
        public bool IsCountingUp = false;
        public float ResetDurationValue = 0.0f;
        public bool IsAvailable = false;
        public bool IsResume = false;
    }

    // Slots of the game's timers, by the ids Common keeps for them.
    public const int StartTimerSlot = Common.STARTING_TIMER_ID;
    public const int PlayTimerSlot = Common.GAME_PLAYING_TIMER_ID;
    public const int FinishTimerSlot = Common.GAME_TIMESUP_TIMER_ID;
    public const int ScoreTimerSlot = Common.SHOWSCORE_TIMER_ID;

    // Timer collections which stored all timer objects.
    private  static Dictionary<int, TimerObject> timerCollection = new Dictionary<int,TimerObject>();

    private  void FixedUpdate()
    {
        UpdateTimers();
    }

    public void ClearAllTimer()
    {
        // The collection is static, so calling this on any instance removes the timers of all of
        // them.
        timerCollection.Clear();
    }

    public void SetTimer(int p_timerID, int p_timerDuration, bool p_isCountUp)
    {
        TimerObject newTimer = new TimerObject();
        newTimer.IsAvailable = true;
        newTimer.ResetDurationValue = p_timerDuration;
        newTimer.CountDownDuration = p_timerDuration;
        newTimer.CountUpDuration = p_timerDuration;
        newTimer.Counter = 0.0f;
        newTimer.IsStarted = false;
        newTimer.IsEnded = false;
        newTimer.IsPaused = false;
        newTimer.IsResume = false;
        newTimer.IsCountingUp = p_isCountUp;
        newTimer.ID = p_timerID;
        // Dictionary.Add throws ArgumentException if the id is already present, so a timer must be
        // removed before its id is set again.
        timerCollection.Add(p_timerID, newTimer);
    }

    public bool IsTimerValid(int p_timerID)
    {
        try
        {
            // An unknown id throws KeyNotFoundException, caught here as not valid; the other
            // per-id methods, apart from GetTimerDuration and RemoveTimer, let that exception
            // escape.
            TimerObject currentTimer = timerCollection[p_timerID];
            return currentTimer.IsAvailable;
        }
        catch
        {
            return false;
        }
    }

    public float GetTimerDuration(int p_timerID)
    {
        try
        {
            TimerObject currentTimer = timerCollection[p_timerID];
            return currentTimer.CountDownDuration;
        }
        catch
        {
            return 0f;
        }
    }

    public void StartTimer(int p_timerID)
    {
        TimerObject currentTimer = timerCollection[p_timerID];
        currentTimer.IsStarted = true;
    }

    private void UpdateTimers()
    {
        if (timerCollection.Count > 0)
        {
            foreach (KeyValuePair<int, TimerObject> entry in timerCollection)
            {
                if (entry.Value.IsStarted && entry.Value.IsPaused == false && entry.Value.IsEnded == false)
                {
                    if (entry.Value.IsCountingUp)
                    {
                        // The same duration means milliseconds here but seconds when counting
                        // down: SetTimer(id, 3000, true) ends after about 3 seconds, while
                        // SetTimer(id, 60, false) ends after about 60. The check comes before the
                        // step, so IsEnded turns true one update after the limit is passed, and
                        // the value can overshoot it slightly.
                        if (entry.Value.Counter >= entry.Value.CountUpDuration)
                        {
                            entry.Value.IsEnded = true;
                        }
                        else
                        {
                            entry.Value.Counter += Time.deltaTime * 1000; // Convert to milisecond.
                        }
                    }
                    else
                    {
                        if (entry.Value.CountDownDuration <= 0)
                        {
                            entry.Value.IsEnded = true;
                        }
                        else
                        {
                            // Inside FixedUpdate, Time.deltaTime is the fixed step, e.g. 0.02, so
                            // a 1-second countdown takes about 50 updates and can end just below
                            // zero.
                            entry.Value.CountDownDuration -= Time.deltaTime;
                        }
                    }
                }
            }
        }
    }

    public void EndTimer(int p_timerID)
    {
        TimerObject currentTimer = timerCollection[p_timerID];
        // Restores the starting duration and clears every flag, so the timer stays in the
        // collection, stopped and ready for StartTimer.
        currentTimer.CountDownDuration = currentTimer.ResetDurationValue;
        currentTimer.CountUpDuration = currentTimer.ResetDurationValue;
        currentTimer.Counter = 0.0f;
        currentTimer.IsStarted = false;
        currentTimer.IsEnded = false;
        currentTimer.IsPaused = false;
        currentTimer.IsResume = false;
    }

    public void RemoveTimer(int p_timerID)
    {
        timerCollection.Remove(p_timerID);
    }

    public void PauseTimer(int p_timerID)
    {
        TimerObject currentTimer = timerCollection[p_timerID];
        currentTimer.IsPaused = true;
        currentTimer.IsResume = false;
    }

    public void ResumeTimer(int p_timerID)
    {
        TimerObject currentTimer = timerCollection[p_timerID];
        currentTimer.IsPaused = false;
        currentTimer.IsResume = true;
    }

    public bool IsTimerResume(int p_timerID)
    {
        TimerObject currentTimer = timerCollection[p_timerID];
        return currentTimer.IsResume;
    }
    public int GetState(int p_timerID)
    {
        int returnValue = 0;
        TimerObject currentTimer = timerCollection[p_timerID];

        if (currentTimer.IsCountingUp)
        {
            // The cast truncates toward zero: a countdown at 0.7 seconds reports 0, and one at
            // -0.02 also reports 0.
            returnValue = (int)currentTimer.Counter;
        }
        else
        {
            returnValue = (int)currentTimer.CountDownDuration;
        }

        return returnValue;
    }

    public void AddTime(int p_timerID, int p_value)
    {
        // Count-up timers ignore added time; for a countdown the value is in seconds.
        if(!(timerCollection[p_timerID].IsCountingUp))
        {
            timerCollection[p_timerID].CountDownDuration+= p_value;
        }
    }

    public bool IsTimerEnd(int p_timerID)
    {
        TimerObject currentTimer = timerCollection[p_timerID];
        return currentTimer.IsEnded;
    }

    public bool IsTimerPause(int p_timerID)
    {
        TimerObject currentTimer = timerCollection[p_timerID];
        return currentTimer.IsPaused;
    }
}
