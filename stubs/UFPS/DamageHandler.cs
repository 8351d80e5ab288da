// Stand-in for the UFPS first-person kit: damage info, damage handlers (health, death, reset) and the respawner.
using System;
using UnityEngine;

public class vp_DamageInfo
{
    public enum DamageType { None, Melee }

    public float Damage;
    public Transform Source;
    public Transform OriginalSource;
    public DamageType Type;

    public vp_DamageInfo(float damage, Transform source, DamageType type = DamageType.None)
    {
        Damage = damage;
        Source = source;
        OriginalSource = source;
        Type = type;
    }
}

// Health of an object. Damage lowers it; at zero "Die" is sent as a message, once, so every
// component's Die runs. Reset (sent by the game or the respawner) fills it up again.
public class vp_DamageHandler : MonoBehaviour
{
    public float MaxHealth = 1f;
    public float CurrentHealth;
    public GameObject[] DeathSpawnObjects = new GameObject[0];
    public AudioClip DeathSound;

    protected AudioSource m_Audio;
    protected Transform m_Source;
    protected Transform m_OriginalSource;
    protected float LastDamageTime;
    // Whether the next death skips UFPS's death delay; deaths here always come at once.
    protected bool m_InstaKill;
    vp_Respawner m_Respawner;

    public Transform Transform => transform;
    public Transform Source { get => m_Source; protected set => m_Source = value; }
    public Transform OriginalSource { get => m_OriginalSource; protected set => m_OriginalSource = value; }
    protected vp_Respawner Respawner
    {
        get { if (m_Respawner == null) m_Respawner = GetComponent<vp_Respawner>(); return m_Respawner; }
    }

    protected virtual void Awake()
    {
        m_Audio = GetComponent<AudioSource>();
        CurrentHealth = MaxHealth;
    }

    public virtual void Damage(float damage)
    {
        if (!enabled || !vp_Utility.IsActive(gameObject)) return;
        Damage(new vp_DamageInfo(damage, null));
    }

    public virtual void Damage(vp_DamageInfo damageInfo)
    {
        if (damageInfo == null || !enabled || !vp_Utility.IsActive(gameObject)) return;
        if (CurrentHealth <= 0f) return; // already dead: Die was sent once
        if (damageInfo.Source != null) Source = damageInfo.Source;
        if (damageInfo.OriginalSource != null) OriginalSource = damageInfo.OriginalSource;
        // Negative damage heals, never above the maximum.
        CurrentHealth = Mathf.Min(CurrentHealth - damageInfo.Damage, MaxHealth);
        LastDamageTime = Time.time;
        if (CurrentHealth <= 0f) SendMessage("Die", SendMessageOptions.DontRequireReceiver);
    }

    // Death sound, death spawns, then destroyed (no respawner) or hidden until the respawner brings it back.
    public virtual void Die()
    {
        if (!enabled || !vp_Utility.IsActive(gameObject)) return;
        if (m_Audio != null)
        {
            m_Audio.pitch = Time.timeScale;
            m_Audio.PlayOneShot(DeathSound);
        }
        foreach (GameObject obj in DeathSpawnObjects)
        {
            if (obj == null) continue;
            var instance = (GameObject)vp_Utility.Instantiate(obj, Transform.position, Transform.rotation);
            if (Source != null && instance != null)
                vp_TargetEvent<Transform>.Send(instance.transform, "SetSource", OriginalSource, vp_TargetEventOptions.DontRequireReceiver);
        }
        if (Respawner == null) vp_Utility.Destroy(gameObject);
        else
        {
            RemoveBulletHoles();
            vp_Utility.Activate(gameObject, false);
        }
        m_InstaKill = false;
    }

    // No weapon of this stand-in leaves bullet holes on targets, so there are none to remove.
    protected void RemoveBulletHoles() { }

    protected virtual void Reset()
    {
        CurrentHealth = MaxHealth;
    }
}

public class vp_PlayerDamageHandler : vp_DamageHandler { }

public class vp_FPPlayerDamageHandler : vp_PlayerDamageHandler
{
    public float CameraShakeFactor = 0.02f;
    vp_FPPlayerEventHandler m_FPPlayer;

    protected vp_FPPlayerEventHandler FPPlayer
    {
        get { if (m_FPPlayer == null) m_FPPlayer = GetComponent<vp_FPPlayerEventHandler>(); return m_FPPlayer; }
    }
}

// Brings a dead (hidden) object back at its first pose after a while, with its health reset.
public class vp_Respawner : MonoBehaviour
{
    const float RespawnTime = 3f;
    Vector3 m_SpawnPosition;
    Quaternion m_SpawnRotation;

    void Awake()
    {
        m_SpawnPosition = transform.position;
        m_SpawnRotation = transform.rotation;
    }

    // Receives the death message; the object is hidden, so the wait runs on the engine's frame tick.
    void Die()
    {
        float due = Time.time + RespawnTime;
        Action tick = null;
        tick = () =>
        {
            if (this == null) { Engine.BeforeUpdate -= tick; return; }
            if (Time.time < due) return;
            Engine.BeforeUpdate -= tick;
            transform.position = m_SpawnPosition;
            transform.rotation = m_SpawnRotation;
            gameObject.SetActive(true);
            gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        };
        Engine.BeforeUpdate += tick;
    }
}
