/*
 * Init restarts the effect even mid-play, resetting time, scale and alpha, so a recycled sprite
 * replays from the start.
 */
using UnityEngine;

/// <summary>
/// タップ攻撃の爆発（"DamageEffect/Bomb/Bomb1..3"）。Init で敵の上のどこかに出て、広がりながら
/// 消え、最後に自分を非表示にする（TopScript は非表示のものを空きとして使う）。
/// </summary>
public class TapAtackBombAnimation : MonoBehaviour
{
	float time = 0f;
	float duration = 0.3f;

	public void Init()
	{
		time = 0f;
		transform.localPosition = AttackEffectSetting.GetRandomPosition();
		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		GetComponent<UISprite>().alpha = 1f;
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
		// Scale grows linearly from 0.5: at 0.15 s it is 1.0 with alpha 0.5, nearing 1.5 at the
		// end.
		float scale = 0.5f + time / duration;
		transform.localScale = new Vector3(scale, scale, scale);
		GetComponent<UISprite>().alpha = 1f - time / duration;
	}
}
