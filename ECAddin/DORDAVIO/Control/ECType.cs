/*
 * Numbers the supported EC sites with explicit values from 1 to 5, so none of them is zero.
 */
namespace ECAddin.DORDAVIO.Control
{
    /// <summary>
    /// ECサイト種別
    /// </summary>
    public enum ECType
    {
        Yahoo = 1,
        Amazon = 2,
        Rakuten = 3,
        BCart = 4,
        FoodLive = 5
    }
}
