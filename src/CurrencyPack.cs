/*
 * A store pack editable in the inspector: the diamonds and coins it grants, its price in USD or
 * diamonds, a name key, a texture and display flags.
 */
using UnityEngine;


[System.Serializable]
public struct CurrencyPack
{
    public int amountDiamonds;
    public int amountCoins;
    public float costUSD;
    public int costDiamonds;
    public string packNameKey;
    public Texture packTexture;
    public bool isBestValue;
    public bool isOffer;
};
