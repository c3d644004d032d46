/// <summary>
/// Sprite names for the enough-gold, enough-diamond and enough-leaf markers.
/// </summary>
public class UISpriteDef
{
    /// <summary>
    /// 1已足金币
    /// </summary>
    public const string mBuyNeedtGold = "yizujinbi_01";

    /// <summary>
    /// 1已足钻石
    /// </summary>
    public const string mBuyNeedtDiamonds = "yizuzuanshi_01";

    /// <summary>
    /// 1已足嫩叶
    /// </summary>
    public const string mBuyNeedtLeaf = "dangelvye_01";
}
