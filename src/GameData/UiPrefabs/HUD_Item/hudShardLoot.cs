/*
 * Fills a shard reward slot with an avatar sprite from ShardManager and an "x"-prefixed count.
 */
using UnityEngine;
using UnityEngine.UI;
using UserBackpack;

public class ShardLootInterface : MonoBehaviour {

    public Image _avt;
    public Text _num;

    public void LoadShard(int indexChar, int num)
    {
            _avt.sprite = ShardManager.instance.SetSpriteAvatar (indexChar, 0);
            _num.text = "x"+num;
    }
}
