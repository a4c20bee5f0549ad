/*
 * Counts ticks and invokes its listeners once, on the tick where the count equals the goal.
 */
using UnityEngine.Events;
using UnityEngine;

public class Timer : ITickable
{
    protected int goal_ticks;
    protected int curr_ticks;

    protected UnityEvent onGoalReached = new UnityEvent();

    public Timer(int _goal_ticks, UnityAction fun)
    {
        goal_ticks = _goal_ticks;
        
        onGoalReached.AddListener(fun);
    }

    public void Tick()
    {
        curr_ticks++;
        // With goal 3, ticks 1 and 2 return here, tick 3 fires and later ticks return below; a
        // goal of 0 or less never fires.
        if (curr_ticks < goal_ticks)
        {
            return;
        }
        else if(curr_ticks > goal_ticks)
        {
            return;
        }

        onGoalReached.Invoke();
    }

    public void OnGoalReached(UnityAction fun)
    {
        onGoalReached.AddListener(fun);
    }

    public void Stop()
    {
    }

    public bool HasEnded()
    {
        // Becomes true one tick after firing: with goal 3 it turns true at tick 4.
        if(curr_ticks <= goal_ticks)
        {
            return false;
        }

        return true;
    }
}
