// Stand-in for Unity's UnityEngine.TextAsset (plain C# replacement, not Unity): the text of a file under Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        string content = "";

        public TextAsset()
        {
        }

        public TextAsset(string text)
        {
            content = text ?? "";
        }

        public string text { get { return content; } }

        public override string ToString()
        {
            return content;
        }
    }
}
