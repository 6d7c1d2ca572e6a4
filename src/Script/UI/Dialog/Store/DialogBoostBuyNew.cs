/*
 * Dialog that passes the chosen single-use boost type to its buy-boost HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogBoostBuyNew : DialogInterface
{
    public HudBuyBoost hudBuyBoost;

    public void Init(SingleUseInterface.TypeSingleUse boostType)
    {
        hudBuyBoost.InitHud(boostType);
    }
}
