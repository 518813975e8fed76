// Stand-in for TextMesh Pro: a text part that keeps its text.
namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
