/*
 * Init restarts the rise from wherever the label sits, so its position and text must be set first.
 */
using UnityEngine;

/// <summary>
/// タップ攻撃のダメージの数字（"DamageEffect/Damage/Damage1..3"、文字と位置は TopScript が先に
/// 入れる）。Init で出て、上へ昇りながら消え、最後に自分を非表示にする。
/// </summary>
public class DamageNumberAnimation : MonoBehaviour
{
	float time = 0f;
	float duration = 0.6f;
	Vector3 startPosition;

	public void Init()
	{
		time = 0f;
		startPosition = transform.localPosition;
		GetComponent<UILabel>().alpha = 1f;
		gameObject.SetActive(true);
	}

	void Update()
	{
		time += Time.deltaTime;
		if (time >= duration)
		{
			gameObject.SetActive(false);
			return;
		}
		// Height and fade are linear in time: at 0.3 s the label is 40 units up at alpha 0.5.
		transform.localPosition = new Vector3(startPosition.x, startPosition.y + 80f * time / duration, startPosition.z);
		GetComponent<UILabel>().alpha = 1f - time / duration;
	}
}
