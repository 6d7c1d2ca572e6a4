// The dialog to buy the missing shards of the dancer shown in the Dancers tab with coins: the arrows (tapped, or held
// to repeat) choose how many, the bar shows the shards collected, and the buy button spends coin_per_shard each
// through Dialog.BuyShardCharacter (the last shard summons the dancer).
using UnityEngine;
using UnityEngine.UI;

public class DialogShardCharacter : DialogInterface
{
    public Text _strNumber;
    public Text _strPrice;
    public Text _strProcess;
    public Image _fillProcess;

    const float HoldDelay = 0.5f;
    const float HoldRepeat = 0.1f;

    int _index;
    int _number;
    int _hold;          // the arrow held: -1 left, 1 right, 0 none
    float _holdTime;

    // numberOfShard: the shards to buy at first; only the dancer itself (skin 0) is summoned from shards.
    public void InitDialog(int numberOfShard, int skin)
    {
        _hold = 0;
        _number = numberOfShard;
        UpdateProcess(HudDancer.Instance.GetIndexCharByShop());
    }

    public void UpdateProcess(int index)
    {
        _index = index;
        int total = Shard().shard;
        int current = SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard;
        _strProcess.text = current + "/" + total;
        _fillProcess.fillAmount = (float)current / total;
        SetNumber(_number);
    }

    GameDesign.FileSkyDance_Character.SheetCharacter_shard.PropertyDetail Shard()
    {
        return GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[_index];
    }

    // From 1 to the shards still missing.
    void SetNumber(int number)
    {
        int missing = Shard().shard - SaveGame._this.dataSaveDetail.listCharacterShop[_index].currentShard;
        _number = System.Math.Max(1, System.Math.Min(number, missing));
        _strNumber.text = _number.ToString();
        _strPrice.text = (_number * HudWeeklySaveOff.GetPrice(_index, Shard().coin_per_shard)).ToString("n0");
    }

    public void OnClickButtonArrowRight()
    {
        SetNumber(_number + 1);
    }

    public void OnClickButtonArrowLeft()
    {
        SetNumber(_number - 1);
    }

    public void OnPointerDownArrowRight()
    {
        Hold(1);
    }

    public void OnPointerUpArrowRight()
    {
        Hold(0);
    }

    public void OnPointerDownArrowLeft()
    {
        Hold(-1);
    }

    public void OnPointerUpArrowLeft()
    {
        Hold(0);
    }

    void Hold(int direction)
    {
        _hold = direction;
        _holdTime = 0f;
    }

    void Update()
    {
        if (_hold == 0) return;
        _holdTime += Time.unscaledDeltaTime;
        if (_holdTime >= HoldDelay + HoldRepeat)
        {
            _holdTime -= HoldRepeat;
            SetNumber(_number + _hold);
        }
    }

    public void OnClickButtonBuy()
    {
        int price = _number * HudWeeklySaveOff.GetPrice(_index, Shard().coin_per_shard);
        if (SaveGame._this.dataSaveDetail.currentCoin >= price)
        {
            Dialog.Instance.BuyShardCharacter(_number);
        }
        else
        {
            HudController.Instance.PopupDialogCoin(price);
        }
    }
}
