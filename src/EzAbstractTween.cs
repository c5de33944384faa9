using System;
using UnityEngine;

/// <summary>
/// Common part of a tween and of a collection of tweens: the clock over its loops, the loop type,
/// the direction and the controls. One loop lasts duration; loops -1 runs forever.
/// </summary>
public abstract class EzAbstractTween
{
    public float duration;

    public int loops = 1;

    public EzLoopType loopType;

    public bool isReversed { get; private set; }

    public bool isPaused { get; private set; }

    public bool isComplete { get; private set; }

    /// <summary>
    /// Time run over all loops so far, from 0 to totalDuration.
    /// </summary>
    public float elapsed { get; private set; }

    public float totalDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

    Action<EzAbstractTween> onComplete;

    public EzAbstractTween OnComplete(Action<EzAbstractTween> onComplete)
    {
        this.onComplete += onComplete;
        return this;
    }

    /// <summary>
    /// Applies the state at a time inside one loop, from 0 to duration.
    /// </summary>
    protected abstract void SetTime(float time);

    /// <summary>
    /// Advances by deltaTime (backwards when reversed); returns true once complete.
    /// </summary>
    public bool Update(float deltaTime)
    {
        if (isComplete) return true;
        if (isPaused) return false;

        float next = elapsed + (isReversed ? -deltaTime : deltaTime);
        bool done = isReversed ? next <= 0f : next >= totalDuration;
        Goto(Mathf.Clamp(next, 0f, loops < 0 ? float.MaxValue : totalDuration));
        if (done) Finish();
        return isComplete;
    }

    /// <summary>
    /// Moves the clock to time, passing through the end and start of every loop on the way so
    /// that restarts jump back and ping-pong loops turn round.
    /// </summary>
    public void Goto(float time)
    {
        int from = Loop(elapsed);
        int to = Loop(time);
        while (from < to)
        {
            SetTime(LocalTime(from, (from + 1) * duration));
            from++;
            SetTime(LocalTime(from, from * duration));
        }
        while (from > to)
        {
            SetTime(LocalTime(from, from * duration));
            from--;
            SetTime(LocalTime(from, (from + 1) * duration));
        }
        elapsed = time;
        SetTime(LocalTime(to, time));
    }

    int Loop(float time)
    {
        if (duration <= 0f) return 0;
        int loop = (int)(time / duration);
        if (loops >= 0 && loop >= loops) loop = loops - 1;
        return Mathf.Max(loop, 0);
    }

    float LocalTime(int loop, float time)
    {
        float local = Mathf.Clamp(time - loop * duration, 0f, duration);
        return loopType == EzLoopType.PingPong && loop % 2 == 1 ? duration - local : local;
    }

    void Finish()
    {
        isComplete = true;
        if (onComplete != null) onComplete(this);
    }

    public void Play()
    {
        if (isComplete)
        {
            Restart();
            return;
        }
        isPaused = false;
        EzTweenManager.AddTween(this);
    }

    public void Pause()
    {
        isPaused = true;
    }

    /// <summary>
    /// Turns the direction round; a complete tween plays back from where it ended.
    /// </summary>
    public void Reverse()
    {
        isReversed = !isReversed;
        if (isComplete)
        {
            isComplete = false;
            EzTweenManager.AddTween(this);
        }
    }

    public void Restart()
    {
        isReversed = false;
        isPaused = false;
        isComplete = false;
        elapsed = 0f;
        SetTime(0f);
        EzTweenManager.AddTween(this);
    }

    /// <summary>
    /// Jumps to the end (to the start when reversed; to the end of the current loop when it loops
    /// forever) and completes.
    /// </summary>
    public void Complete()
    {
        if (isComplete) return;
        if (isReversed || loops >= 0)
        {
            Goto(isReversed ? 0f : totalDuration);
        }
        else
        {
            int loop = Loop(elapsed);
            Goto(loop * duration);
            elapsed = (loop + 1) * duration;
            SetTime(LocalTime(loop, elapsed));
        }
        Finish();
    }
}
