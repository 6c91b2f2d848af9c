/*
 * Every fifth frame, shows children whose y plus the grandparent's y lies strictly between -300
 * and 1000 and hides the rest; e.g. -800 under a grandparent at 600 sits at -200 and is shown.
 */
using UnityEngine;

//5フレームに一回チェック
public class PVPRankingPositionActive : MonoBehaviour
{
	int frameCount = 0;

	void Start ()
	{
	}

	void Update ()
	{
		frameCount ++;

		if( frameCount < 5 )
			return;

		frameCount = 0;

		int childrenCount = transform.childCount;
		for( int i = 0; i < childrenCount; i ++ )
		{
			Transform childObject = transform.GetChild( i );
			float parentPosition = transform.parent.parent.localPosition.y;

			//-300以下の場合は非表示
			if( childObject.localPosition.y + parentPosition > -300f )
			{
				//1000以上の場合は非表示
				if( childObject.localPosition.y + parentPosition < 1000f )
				{
					childObject.gameObject.SetActive( true );
					continue;
				}
			}

			childObject.gameObject.SetActive( false );
		}
	}
}
