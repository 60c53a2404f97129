/*
 * Declares an empty settings model with no properties or methods.
 */
namespace ECAddin.DORDAVIO.Model
{
    public class StoreFoodLiveAppConfModel
    {
    }
}
