using System;
using System.Collections.Generic;

/// <summary>
/// Event bus: a broadcast of a key calls every listener added under it, in the order added.
/// Each broadcast works on the listeners present when it began, so a listener added meanwhile
/// waits for the next one.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

    public static void AddListener(string key, Callback handler) {
        add(key, handler);
    }

    public static void AddListener<T>(string key, Callback<T> handler) {
        add(key, handler);
    }

    public static void Broadcast(string key) {
        foreach (Delegate d in listenersOf(key)) {
            ((Callback)d)();
        }
    }

    public static void Broadcast<T>(string key, T arg) {
        foreach (Delegate d in listenersOf(key)) {
            ((Callback<T>)d)(arg);
        }
    }

    private static void add(string key, Delegate handler) {
        Delegate d;
        listeners.TryGetValue(key, out d);
        listeners[key] = Delegate.Combine(d, handler);
    }

    /// <summary>
    /// Listeners of destroyed objects, left by an earlier scene, are dropped rather than called.
    /// </summary>
    private static List<Delegate> listenersOf(string key) {
        List<Delegate> live = new List<Delegate>();
        Delegate d;
        if (!listeners.TryGetValue(key, out d) || d == null) return live;
        foreach (Delegate listener in d.GetInvocationList()) {
            UnityEngine.Object target = listener.Target as UnityEngine.Object;
            if (target == null && !ReferenceEquals(target, null)) {
                listeners[key] = Delegate.Remove(listeners[key], listener);
            } else {
                live.Add(listener);
            }
        }
        return live;
    }
}
