// Stand-in for Unity's yield instructions: YieldInstruction, Coroutine, AsyncOperation, CustomYieldInstruction, WaitForEndOfFrame, WaitForSeconds.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator root;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal object wait;
    internal int frame;
    internal double since;
    internal bool done;
}

public class AsyncOperation : YieldInstruction
{
    internal bool done;
    internal int readyFrame = int.MaxValue;
    public bool isDone => done || Time.frameCount >= readyFrame;
    public float progress => isDone ? 1f : 0f;
}

// A yielded one resumes the coroutine once keepWaiting is false.
public abstract class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }
    public object Current => null;
    public bool MoveNext() => keepWaiting;
    public virtual void Reset() { }
}

public sealed class WaitForEndOfFrame : YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
