// Stand-in for the UFPS first-person kit: the player event handler (values, attempts, messages, states) and the global and target events.
using System;
using System.Collections.Generic;
using UnityEngine;

// A value that the player event handler exposes: Get and Set go to its owner.
public class vp_Value<T>
{
    readonly Func<T> m_Get;
    readonly Action<T> m_Set;
    internal vp_Value(Func<T> get, Action<T> set) { m_Get = get; m_Set = set; }
    public T Get() => m_Get();
    public void Set(T value) => m_Set(value);
}

// An activity that may be refused: TryStart says whether it started.
public class vp_Attempt<T>
{
    readonly Func<T, bool> m_Try;
    internal vp_Attempt(Func<T, bool> tryStart) { m_Try = tryStart; }
    public bool TryStart(T arg) => m_Try(arg);
}

// A message: Send calls whoever listens (none is fine).
public class vp_Message
{
    internal Action Listeners;
    public void Send() => Listeners?.Invoke();
}

public class vp_Message<T>
{
    internal Action<T> Listeners;
    public void Send(T arg) => Listeners?.Invoke(arg);
}

public class vp_PlayerEventHandler : MonoBehaviour
{
    int m_WeaponIndex;
    readonly List<string> m_States = new List<string>();

    // Position moves the player; Rotation is (pitch, yaw) in degrees, the camera's pitch and the body's yaw.
    public vp_Value<Vector3> Position { get; }
    public vp_Value<Vector2> Rotation { get; }
    public vp_Value<int> CurrentWeaponIndex { get; }
    // Weapon indices: 0 none, then the weapons in order.
    public vp_Attempt<int> SetWeapon { get; }
    // Stops the player's motion (the controls drop their fall speed).
    public vp_Message Stop { get; } = new vp_Message();

    public vp_PlayerEventHandler()
    {
        Position = new vp_Value<Vector3>(() => transform.position, v => transform.position = v);
        Rotation = new vp_Value<Vector2>(GetRotation, SetRotation);
        CurrentWeaponIndex = new vp_Value<int>(() => m_WeaponIndex, v => m_WeaponIndex = v);
        SetWeapon = new vp_Attempt<int>(i => { if (i < 0) return false; m_WeaponIndex = i; return true; });
    }

    vp_FPCamera Camera => GetComponentInChildren<vp_FPCamera>(true);

    Vector2 GetRotation()
    {
        var cam = Camera;
        return cam != null ? cam.GetRotation() : new Vector2(0f, transform.eulerAngles.y);
    }

    void SetRotation(Vector2 v)
    {
        var cam = Camera;
        if (cam != null) cam.SetRotation(v);
        else transform.rotation = Quaternion.Euler(0f, v.y, 0f);
    }

    // States (e.g. "Swimming") are remembered while on.
    public void SetState(string state, bool enabled = true)
    {
        if (enabled) { if (!m_States.Contains(state)) m_States.Add(state); }
        else m_States.Remove(state);
    }
}

public class vp_FPPlayerEventHandler : vp_PlayerEventHandler
{
    public vp_Message<vp_DamageInfo> HUDDamageFlash { get; } = new vp_Message<vp_DamageInfo>();
    public vp_Message<float> HeadImpact { get; } = new vp_Message<float>();
}

// Events by name for the whole game.
public static class vp_GlobalEvent<T>
{
    static readonly Dictionary<string, Action<T>> s_Callbacks = new Dictionary<string, Action<T>>();
    public static void Register(string name, Action<T> callback)
    {
        s_Callbacks.TryGetValue(name, out var a);
        s_Callbacks[name] = a + callback;
    }
    public static void Send(string name, T arg)
    {
        if (s_Callbacks.TryGetValue(name, out var a)) a?.Invoke(arg);
    }
}

public static class vp_GlobalEvent<T, U, V>
{
    static readonly Dictionary<string, Action<T, U, V>> s_Callbacks = new Dictionary<string, Action<T, U, V>>();
    public static void Register(string name, Action<T, U, V> callback)
    {
        s_Callbacks.TryGetValue(name, out var a);
        s_Callbacks[name] = a + callback;
    }
    public static void Send(string name, T arg1, U arg2, V arg3)
    {
        if (s_Callbacks.TryGetValue(name, out var a)) a?.Invoke(arg1, arg2, arg3);
    }
}

[Flags]
public enum vp_TargetEventOptions { DontRequireReceiver = 1 }

// Events by name sent to one target object.
public static class vp_TargetEvent<T>
{
    static readonly Dictionary<(UnityEngine.Object, string), Action<T>> s_Callbacks = new Dictionary<(UnityEngine.Object, string), Action<T>>();
    public static void Register(UnityEngine.Object target, string eventName, Action<T> callback)
    {
        s_Callbacks.TryGetValue((target, eventName), out var a);
        s_Callbacks[(target, eventName)] = a + callback;
    }
    public static void Send(UnityEngine.Object target, string eventName, T arg, vp_TargetEventOptions options = 0)
    {
        if (target != null && s_Callbacks.TryGetValue((target, eventName), out var a) && a != null) a(arg);
        else if ((options & vp_TargetEventOptions.DontRequireReceiver) == 0)
            Debug.LogError("vp_TargetEvent: '" + eventName + "' has no receiver on " + target);
    }
}
