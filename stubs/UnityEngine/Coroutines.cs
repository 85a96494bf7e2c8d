// Stand-in for Unity's yield instructions: YieldInstruction, Coroutine, AsyncOperation, CustomYieldInstruction, WaitForEndOfFrame.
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
    internal bool done;
}

public class AsyncOperation : YieldInstruction
{
    internal bool done;
    internal int readyFrame = int.MaxValue;
    public bool isDone => done || Time.frameCount >= readyFrame;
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
