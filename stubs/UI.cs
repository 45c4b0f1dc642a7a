// A plain stand-in for Unity's UI and text, written for this project.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
}
