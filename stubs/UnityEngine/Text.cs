// Stand-in for the Unity engine's UI: a text whose string the host reads.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}
