/*
 * Holds an interaction's state as detecting, active, finished or canceled. Only subclasses can
 * construct it, and the public setters switch state with no transition check and never return to
 * DETECTING.
 */
using UnityEngine;
using UnityEngine.Events;


public class InteractionResult
{
    public enum State
    {
        DETECTING, ACTIVE, FINISHED, CANCELED
    }

    /// <summary>
    /// Subclasses may also assign this directly.
    /// </summary>
    protected State state;

	// Protected Constructor
	protected InteractionResult(State startState)
    {
		state = startState;
	}

    // Public code

    public void SetCanceled()
    {
        state = State.CANCELED;
    }
	
	public void SetFinished()
	{
		state = State.FINISHED;
	}
    public void SetActive()
    {
        state = State.ACTIVE;
    }

    public bool IsDetecting()
    {
        return state == State.DETECTING;
    }
    public bool IsActive()
    {
        return state == State.ACTIVE;
    }
    public bool IsFinished()
    {
        return state == State.FINISHED;
    }
    public bool IsCanceled()
    {
        return state == State.CANCELED;
    }

    /// <summary>
    /// FINISHED counts both as having results and as having ended.
    /// </summary>
    public bool HasResults()
    {
        return IsActive() || IsFinished();
    }

    public bool HasEnded()
    {
        return IsCanceled() || IsFinished();
    }
	
}
