/*
 * Contract for step-driven objects: Tick advances one step, Stop halts, and HasEnded reports
 * whether the object is finished.
 */
using UnityEngine;

public interface ITickable
{
    void Tick();

    void Stop();

    bool HasEnded();
}
