/*
 * Grants a fixed set of resources when Die is called. It plays a world-to-UI item effect at this
 * object's position, and in that effect's callback it adds each of the six counts to the
 * inventory.
 */
using UnityEngine;

public class AddItemOnDie : MonoBehaviour
{
    public int food;
    public int wood;
    public int scrap;
    public int water;
    public int cloth;
    public int souls;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Die()
    {
        uiEffectManager.Ins.DoEffect_ItemGetBy3dWorld(transform.position,
            () =>
            {
                uiInventry.Ins.AddItem(uiInventry.ITEM_TYPE.food, this.food);
                uiInventry.Ins.AddItem(uiInventry.ITEM_TYPE.wood, this.wood);
                uiInventry.Ins.AddItem(uiInventry.ITEM_TYPE.scrap, this.scrap);
                uiInventry.Ins.AddItem(uiInventry.ITEM_TYPE.water, this.water);
                uiInventry.Ins.AddItem(uiInventry.ITEM_TYPE.cloth, this.cloth);
                uiInventry.Ins.AddItem(uiInventry.ITEM_TYPE.souls, this.souls);
            }
        );
    }
}
