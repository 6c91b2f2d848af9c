using UnityEngine;

public class TapAtackBombAnimation : MonoBehaviour
{
	public void Init() { }
}
