using UnityEngine;

public class DamageNumberAnimation : MonoBehaviour
{
	public void Init() { }
}
