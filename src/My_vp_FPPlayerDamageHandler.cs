using UnityEngine;
using UnityEngine.UI;

public class My_vp_FPPlayerDamageHandler : vp_FPPlayerDamageHandler
{

    public override void Damage(float damage)
    {
        Debug.Log("Damage : " + damage);

        // debug:かくせい
        if (app.Ins._opt_muteki) return;

        if (!enabled) return;

        if (!vp_Utility.IsActive(gameObject))
        {
            return;
        }
        _DamageLocal(new vp_DamageInfo(damage, null, vp_DamageInfo.DamageType.None));
        FPPlayer.HUDDamageFlash.Send(new vp_DamageInfo(damage, null, vp_DamageInfo.DamageType.None));
        // The shake direction is picked at random, with a size that grows with the damage.
        FPPlayer.HeadImpact.Send(UnityEngine.Random.value < 0.5f ? damage * CameraShakeFactor : -(damage * CameraShakeFactor));
    }

    void _DamageLocal(vp_DamageInfo damageInfo)
        {
            if (!enabled) return;

            if (!vp_Utility.IsActive(gameObject))
            {
                return;
            }

            // ローカル分の減算処理
            if (vp_Gameplay.IsMaster == false)
            {
                return;
            }

            var hpSlider = uiStatas.Ins.GetBar(uiStatas.BAR_TYPE.hp);


            // 出来たら、もう死んでるので…、なもりで
            if (hpSlider.value <= 0f)
            {
                return;
            }


            if (damageInfo != null)
            {
                if (damageInfo.Source != null)
                {
                    Source = damageInfo.Source;
                }
                if (damageInfo.OriginalSource != null)
                {
                    OriginalSource = damageInfo.OriginalSource;
                }
            }



            // A melee hit whose source is this player's own transform is ignored.
            if (damageInfo.Type == vp_DamageInfo.DamageType.Melee && m_Source == Transform)
            {
                return;
            }



            LastDamageTime = Time.time;

            // Takes off the damage and keeps the result at or below the maximum; negative damage
            // heals up to the maximum.
            hpSlider.value = Mathf.Min(hpSlider.value - damageInfo.Damage, hpSlider.maxValue);

            // A new vp_DamageInfo built with a null source is never passed on.
            if (vp_Gameplay.IsMultiplayer && damageInfo.Source != null)
            {
                vp_GlobalEvent<Transform, Transform, float>.Send("TransmitDamage", Transform.root, damageInfo.OriginalSource, damageInfo.Damage);
            }




        }
}
