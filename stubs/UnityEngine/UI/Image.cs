// Stand-in for the Unity UI's Image; nothing is drawn.
namespace UnityEngine.UI;

public class Image : Behaviour
{
}
