// The namespaces that the game's files name in a using directive but take nothing from
// (SplashManager, BGMManager, InGameBGMPlayer, UI/CloseUI): one type each, so that the
// directives bind. MatchUp.Data.UserInfo is the target of SplashManager's alias.
namespace MatchUp.Data
{
    public class UserInfo
    {
    }
}

namespace Stores
{
    static class StoresNamespace
    {
    }
}

namespace CMS
{
    static class CMSNamespace
    {
    }
}

namespace CMS.Store
{
    static class CMSStoreNamespace
    {
    }
}

namespace UI.CMS.Store
{
    static class UICMSStoreNamespace
    {
    }
}
