/*
 * Empty form base deriving from SunnyUI's UIForm, adding no members.
 */
using Sunny.UI;

namespace Obsalin.Shared
{
    public class FrmWithCallBack : UIForm
    {
    }
}
