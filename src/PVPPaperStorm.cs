/*
 * Animates one drifting piece: Start places it at random in a 1120 by 720 area and picks a speed
 * and spin. Update moves it left and down, wrapping it to the opposite edge.
 */
using UnityEngine;

public class PVPPaperStorm : MonoBehaviour
{
	//毎秒何ピクセル進むか
	float moveX;
	float moveY;

	//回転角度
	float rotateY;
	float rotateZ;

	//開始時
	void Start ()
	{
		transform.localPosition = new Vector3( Random.Range( -560f, 560f ), Random.Range( -360f, 360f ), 0 );

		moveX = Random.Range( 10, 100 );
		moveY = Random.Range( 100, 300 );

		rotateY = Random.Range( 0, 30 );
		rotateZ = Random.Range( 0, 30 );
	}

	//毎フレーム
	void Update()
	{
		float newPositionX = transform.localPosition.x - moveX * Time.deltaTime;
		float newPositionY = transform.localPosition.y - moveY * Time.deltaTime;

		if( newPositionX < -560 )
			newPositionX = 560;
		if( newPositionY < -360 )
			newPositionY = 360;

		transform.localPosition = new Vector3( newPositionX, newPositionY, 0 );
		// The spin is per frame, not scaled by time.
		transform.Rotate( 0f, rotateY, rotateZ );
	}
}
