/*
 * Flips the object 180 degrees around Z every 0.1 s, starting on the first frame.
 */
using UnityEngine;

public class PVPWinFlash : MonoBehaviour
{

	float animationTime;

	void Start ()
	{
	}

	void Update()
	{
		animationTime -= Time.deltaTime;
		if( animationTime < 0f )
		{
			animationTime = 0.1f;
			transform.Rotate( 0f, 0f, 180f );
		}
	}
}
