// Stand-in for Unity's Light (UnityEngine): nothing is lit; the game only holds a reference.
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
