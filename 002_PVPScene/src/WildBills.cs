using UnityEngine;

public class WildBills : MonoBehaviour
{
	public void Click() { }
}
