// Stand-in for the engine (Unity): a plain replacement written from the game's calls; see README.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
