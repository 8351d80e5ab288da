/*
 * Spawns a gate-arrow item three units above this object when the animator leaves the kyotenArrow
 * state, and only after 10 souls are paid. The arrow's line points at the base after the currently
 * active one. If the current stage is not cleared, the line is switched off and an error text is
 * shown; the item itself stays spawned.
 */
using UnityEngine;

public class AIGirl : MonoBehaviour
{
    public GameObject _prefabKyotenArrow;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    [AnimatorStateMachineUtil.StateExitMethod("Base Layer.kyotenArrow")]
    public void Shot_KyotenArrow()
    {
        //[MyCustom]
        if (!uiInventry.Ins.TryUseItem(uiInventry.ITEM_TYPE.souls, 10))
        {
            return;
        }

        GameObject go = Instantiate(_prefabKyotenArrow, transform.position + Vector3.up * 3, Quaternion.identity);

        ItemGateArrow item = go.GetComponent<ItemGateArrow>();

        //解放できる最も奥の場所へ矢印を向ける

        int current = WorldManager.Ins.GetActiveKyotenNo();
        var pos = WorldManager.Ins.GetKyotenByIndex(current + 1).position;

        item.SetupLine(pos);

        //条件をクリアしてなければ敵の位置を指さない
        if (!uiStatas.Ins.IsStageClear(current)) {
            item.SetupLineOff();

            uiPanelGame.Ins.AddErrorText("餌を置いて敵を殲滅するまで機能しない");
            return;
        }
    }
}
