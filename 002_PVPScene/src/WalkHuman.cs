using UnityEngine;

public class WalkHuman : MonoBehaviour
{
	public void Init() { }
	public void Click() { }
}
