// Stand-in for Behavior Designer (BehaviorDesigner.Runtime and .Tasks): tasks, shared variables,
// Sequence and Selector, and the BehaviorTree component that ticks its tree every Update. Plain rule:
// conditions are checked again each tick, and a running task that a tick no longer reaches is
// aborted (OnEnd); a running task is not restarted. A higher branch takes over only when one of its
// leading conditions has turned to Success since it last ran, as a lower-priority abort does.
using System;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    public abstract class Task
    {
        protected internal GameObject gameObject;
        protected Transform transform => gameObject.transform;
        internal bool running;
        internal TaskStatus status;

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() => TaskStatus.Success;
        public virtual void OnEnd() { }
        public virtual void OnPause(bool paused) { }
        public virtual void OnReset() { }

        protected T GetComponent<T>() => gameObject.GetComponent<T>();
        protected static void Destroy(UnityEngine.Object obj) => UnityEngine.Object.Destroy(obj);
    }

    public class Action : Task { }

    public class Conditional : Task { }

    /// <summary>
    /// Wait declares no OnUpdate here, so in this stub it returns Success on its first tick;
    /// Behavior Designer's Wait stays Running until its wait time has passed.
    /// </summary>
    public class Wait : Action
    {
        public SharedFloat waitTime = 1;
        public SharedBool randomWait = false;
        public SharedFloat randomWaitMin = 1;
        public SharedFloat randomWaitMax = 1;
        protected float startTime, waitDuration, pauseTime;
    }

    public abstract class ParentTask : Task
    {
        public List<Task> children = new List<Task>();
        internal int index;
        public ParentTask(params Task[] tasks) { children.AddRange(tasks); }
    }

    public class Sequence : ParentTask
    {
        public Sequence(params Task[] tasks) : base(tasks) { }
    }

    public class Selector : ParentTask
    {
        public Selector(params Task[] tasks) : base(tasks) { }
    }
}

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedVariable<T>
    {
        public T Value;
    }

    [Serializable] public class SharedGameObject : SharedVariable<GameObject> { public static implicit operator SharedGameObject(GameObject v) => new SharedGameObject { Value = v }; }
    [Serializable] public class SharedString : SharedVariable<string> { public static implicit operator SharedString(string v) => new SharedString { Value = v }; }
    [Serializable] public class SharedFloat : SharedVariable<float> { public static implicit operator SharedFloat(float v) => new SharedFloat { Value = v }; }
    [Serializable] public class SharedBool : SharedVariable<bool> { public static implicit operator SharedBool(bool v) => new SharedBool { Value = v }; }

    public class BehaviorTree : Behaviour
    {
        public Task root;
        bool awoken;

        void Update()
        {
            if (root == null) return;
            if (!awoken) { awoken = true; AwakeTask(root); }
            Run(root);
        }

        void AwakeTask(Task t)
        {
            t.gameObject = gameObject;
            Call(t.OnAwake);
            if (t is ParentTask p) foreach (var c in p.children) AwakeTask(c);
        }

        static void Call(System.Action a)
        {
            try { a(); }
            catch (Exception e) { Engine.Report(e); }
        }

        static TaskStatus Run(Task t)
        {
            if (t is ParentTask p) return p is Selector ? RunSelector(p) : RunSequence(p);
            if (!t.running) { t.running = true; Call(t.OnStart); }
            TaskStatus s = TaskStatus.Failure;
            Call(() => s = t.OnUpdate());
            if (s != TaskStatus.Running) { t.running = false; Call(t.OnEnd); }
            return t.status = s;
        }

        static TaskStatus RunSequence(ParentTask p)
        {
            if (p.running)
                for (int i = 0; i < p.index; i++)
                    if (p.children[i] is Conditional c && Run(c) == TaskStatus.Failure) { Abort(p); return TaskStatus.Failure; }
            p.running = true;
            for (; p.index < p.children.Count; p.index++)
            {
                TaskStatus s = Run(p.children[p.index]);
                if (s == TaskStatus.Running) return s;
                if (s == TaskStatus.Failure) { Abort(p); return s; }
            }
            Abort(p);
            return TaskStatus.Success;
        }

        static TaskStatus RunSelector(ParentTask p)
        {
            if (p.running)
                for (int i = 0; i < p.index; i++)
                    if (Guard(p.children[i])) { Abort(p); p.index = i; break; }
            p.running = true;
            for (; p.index < p.children.Count; p.index++)
            {
                TaskStatus s = Run(p.children[p.index]);
                if (s == TaskStatus.Running) return s;
                if (s == TaskStatus.Success) { Abort(p); return s; }
            }
            Abort(p);
            return TaskStatus.Failure;
        }

        /// <summary>A higher branch takes over when its leading conditions pass and one of them did not before.</summary>
        static bool Guard(Task t)
        {
            if (t is Conditional) return Turned(t);
            if (!(t is Sequence s) || !(s.children[0] is Conditional)) return false;
            bool turned = false;
            foreach (var c in s.children)
            {
                if (!(c is Conditional)) break;
                if (Turned(c)) turned = true;
                else if (c.status != TaskStatus.Success) return false;
            }
            return turned;
        }

        /// <summary>Runs a condition: true when it now succeeds and its last result was another.</summary>
        static bool Turned(Task c)
        {
            TaskStatus was = c.status;
            return Run(c) == TaskStatus.Success && was != TaskStatus.Success;
        }

        static void Abort(Task t)
        {
            if (t is ParentTask p)
            {
                foreach (var c in p.children) Abort(c);
                p.index = 0;
                p.running = false;
            }
            else if (t.running) { t.running = false; Call(t.OnEnd); }
        }
    }
}
