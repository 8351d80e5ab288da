using UnityEngine;

public class My_vp_EnemyDamageHandller : vp_DamageHandler
{

    HpBar _hpbar; // debug : シリアライズしてアタッチしても取れなかったので、直接取得して対応

    protected override void Awake()
    {
        base.Awake();

        // The enemy needs a child object named "HpBar" holding an HpBar component, or Awake
        // throws.
        _hpbar = transform.Find("HpBar").GetComponent<HpBar>();
        // Bar values start from the handler's health so the first frame shows the right width.
        _hpbar._Hp = CurrentHealth;
        _hpbar._HpMax = MaxHealth;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void Damage(vp_DamageInfo damageInfo)
    {
        base.Damage(damageInfo);

        // Read after base.Damage so the bar shows health after the hit.
        _hpbar._Hp = CurrentHealth;

        // Pops the damage as a red negative number at the bar's position, e.g. "-25".
        Popup3DTextManager.Ins.DoPopUpText(_hpbar.transform.position, "-" + damageInfo.Damage, Color.red);
    }

    /// <summary>
    /// Overridden in full without calling base, so base Die behaviour must be repeated here.
    /// </summary>
    public override void Die()
    {
        if (!enabled || !vp_Utility.IsActive(gameObject))
        {
            return;
        }
        if (m_Audio != null)
        {
            m_Audio.pitch = Time.timeScale;
            m_Audio.PlayOneShot(DeathSound);
        }
        foreach (GameObject obj in DeathSpawnObjects)
        {
            if (obj != null)
            {
                GameObject instance = (GameObject)vp_Utility.Instantiate(obj, Transform.position, Transform.rotation);
                if (Source != null && instance != null)
                {
                    vp_TargetEvent<Transform>.Send(instance.transform, "SetSource", OriginalSource, vp_TargetEventOptions.DontRequireReceiver);
                }
            }
        }
        // With no respawner the enemy is destroyed; otherwise it is only hidden so it can come
        // back.
        if (Respawner == null)
        {
            vp_Utility.Destroy(gameObject);
        }
        else
        {
            RemoveBulletHoles();
            vp_Utility.Activate(gameObject, false);
        }
        m_InstaKill = false;

        // Only the master reports the kill in multiplayer.
        if (vp_Gameplay.IsMultiplayer && vp_Gameplay.IsMaster)
        {
            vp_GlobalEvent<Transform>.Send("TransmitKill", transform.root);
        }
    }

    protected override void Reset()
    {
        base.Reset();

        // Keeps the bar in step after a respawn puts health back.
        _hpbar._Hp = CurrentHealth;

    }
}
