/*
 * Every fifth frame, turns each child row on only while its y plus the grandparent's y lies
 * strictly between -600 and 800; e.g. a row at -1000 under a grandparent at 500 sits at -500 and
 * stays active.
 */
using UnityEngine;

public class RaidBossRankingPositionActive : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        
	}

    int frameCount = 0;
	// Update is called once per frame
	void Update () {

        frameCount++;

        if (frameCount < 5) {
            return;
        }
        frameCount = 0;

        var count = transform.childCount;
        for (int i = 0; i < count; i++) {
            var rankingRow = transform.GetChild(i);
            var moveY = transform.parent.parent.localPosition.y;
            if (rankingRow.localPosition.y + moveY > -600
                && rankingRow.localPosition.y + moveY < 800) {

                rankingRow.gameObject.SetActive(true);

            } else {
                rankingRow.gameObject.SetActive(false);
            }
        }

    }
}
