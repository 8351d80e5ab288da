// Stand-in for the UFPS first-person kit: the first-person camera, land and water controls with the attack button, the inventory's unit banks and the utility helpers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_Component : MonoBehaviour
{
    public Transform Transform => transform;
}

// The view: pitch on the camera, yaw on its parent (the player's body).
public class vp_FPCamera : vp_Component
{
    public void SetRotation(Vector2 eulerAngles)
    {
        float pitch = Mathf.Clamp(Signed(eulerAngles.x), -90f, 90f), yaw = eulerAngles.y;
        var body = Transform.parent;
        if (body == null) { Transform.rotation = Quaternion.Euler(pitch, yaw, 0f); return; }
        body.rotation = Quaternion.Euler(0f, yaw, 0f);
        Transform.localRotation = Quaternion.Euler(pitch, 0f, 0f);
    }

    // (pitch in [-180, 180), yaw) of the camera in the world.
    internal Vector2 GetRotation()
    {
        var e = Transform.eulerAngles;
        return new Vector2(Signed(e.x), e.y);
    }

    static float Signed(float a) => Mathf.Repeat(a + 180f, 360f) - 180f;
}

// Shared by the controls: walking along the body's facing on the XZ plane, and the attack button.
public class vp_FPInput : vp_Component
{
    // Damage of a hit by each weapon, and how far it reaches.
    const float KnifeDamage = 5f, PistolDamage = 4f, AssaultRifleDamage = 3f;
    const float KnifeReach = 2f, FirearmReach = 100f;
    protected const float Speed = 4f; // units per second
    protected float m_FallSpeed;

    protected virtual void Awake()
    {
        var player = GetComponent<vp_PlayerEventHandler>();
        if (player != null) player.Stop.Listeners += OnStop;
    }

    void OnStop() => m_FallSpeed = 0f;

    // This frame's step from the Horizontal/Vertical axes.
    protected Vector3 Walk(float dt)
    {
        Vector3 f = Transform.forward, r = Transform.right;
        f.y = 0f;
        r.y = 0f;
        Vector3 m = r.normalized * Input.GetAxis("Horizontal") + f.normalized * Input.GetAxis("Vertical");
        if (m.sqrMagnitude > 1f) m = m.normalized;
        return m * (Speed * dt);
    }

    // "Fire1" makes the current weapon (numbered none, knife, pistol, assault rifle, destruction tool) hit,
    // once a press, the first thing on the camera's ray through the screen centre. A firearm shot takes
    // one unit from the first unit bank; with none left there is no shot.
    protected void Attack()
    {
        if (!Input.GetButtonDown("Fire1")) return;
        var player = GetComponent<vp_PlayerEventHandler>();
        if (player == null || Camera.main == null) return;
        int weapon = player.CurrentWeaponIndex.Get();
        float damage;
        switch (weapon)
        {
            case 1: damage = KnifeDamage; break;
            case 2: damage = PistolDamage; break;
            case 3: damage = AssaultRifleDamage; break;
            default: return;
        }
        if (weapon != 1)
        {
            var inventory = GetComponent<vp_PlayerInventory>();
            if (inventory == null || inventory.InternalUnitBanks.Count == 0 || inventory.InternalUnitBanks[0].Count <= 0) return;
            inventory.InternalUnitBanks[0].Count--;
        }
        var ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
        if (Physics.Raycast(ray, out RaycastHit hit, weapon == 1 ? KnifeReach : FirearmReach, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
            hit.collider.SendMessageUpwards("Damage", new vp_DamageInfo(damage, Transform, weapon == 1 ? vp_DamageInfo.DamageType.Melee : vp_DamageInfo.DamageType.None),
                SendMessageOptions.DontRequireReceiver);
    }
}

// On land: walks, stands on Ground/CraftGround below or overlapping the body, falls where there is none.
public class vp_FPInputET : vp_FPInput
{
    const float Gravity = 9.8f, MaxFallSpeed = 20f;
    const float Snap = 0.2f; // how far below the feet ground is looked for

    void OnEnable() => m_FallSpeed = 0f;

    void Update()
    {
        Attack();
        float dt = Time.deltaTime;
        Vector3 p = Transform.position + Walk(dt);
        var cc = GetComponent<CharacterController>();
        float half = cc != null ? cc.height * 0.5f : 0f;
        float fall = Mathf.Min(m_FallSpeed + Gravity * dt, MaxFallSpeed);
        // Looked for from the top of the body, so ground that the body overlaps pushes it out on top, as Unity's CharacterController does.
        var top = new Vector3(p.x, p.y + half, p.z);
        if (Physics.Raycast(top, Vector3.down, out RaycastHit hit, half * 2f + Mathf.Max(Snap, fall * dt), LayerMask.GetMask("Ground", "CraftGround")))
        {
            p.y = hit.point.y + half;
            m_FallSpeed = 0f;
        }
        else
        {
            m_FallSpeed = fall;
            p.y -= fall * dt;
        }
        Transform.position = p;
    }
}

// In water: swims on the axes, up with Jump, down with Crouch; no gravity.
public class vp_FPInputWaterET : vp_FPInput
{
    void Update()
    {
        Attack();
        float dt = Time.deltaTime;
        Vector3 step = Walk(dt);
        step.y = ((Input.GetButton("Jump") ? 1f : 0f) - (Input.GetButton("Crouch") ? 1f : 0f)) * Speed * dt;
        Transform.position += step;
    }
}

// Item types are assets; a unit type names what a bank counts (e.g. bullets).
public class vp_UnitType : UnityEngine.Object { }

// A count of units of one type, up to Capacity (-1: no limit).
[Serializable]
public class vp_UnitBankInstance
{
    public vp_UnitType UnitType;
    public int Count;
    public int Capacity = -1;
    public vp_UnitBankInstance(vp_UnitType unitType) { UnitType = unitType; }
}

public class vp_Inventory : MonoBehaviour
{
    public List<vp_UnitBankInstance> InternalUnitBanks = new List<vp_UnitBankInstance>();

    // Adds up to the bank's capacity; false when nothing could be added.
    public virtual bool TryGiveUnits(vp_UnitBankInstance bank, int amount)
    {
        if (bank == null || amount <= 0) return false;
        int room = bank.Capacity < 0 ? amount : Math.Min(amount, bank.Capacity - bank.Count);
        if (room <= 0) return false;
        bank.Count += room;
        return true;
    }
}

public class vp_PlayerInventory : vp_Inventory { }

public static class vp_Utility
{
    public static bool IsActive(GameObject obj) => obj != null && obj.activeInHierarchy;
    public static void Activate(GameObject obj, bool activate = true) => obj.SetActive(activate);
    public static void Destroy(UnityEngine.Object obj) => UnityEngine.Object.Destroy(obj);
    public static UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3 position, Quaternion rotation)
        => UnityEngine.Object.Instantiate(original, position, rotation);
}

// Single player: this machine is the master, never multiplayer.
public static class vp_Gameplay
{
    public static bool IsMaster => true;
    public static bool IsMultiplayer => false;
}
