// Stand-in for SunnyUI, which no registry here serves: only the form base that this project derives from.
namespace Sunny.UI
{
    public class UIForm : System.Windows.Forms.Form
    {
    }
}
