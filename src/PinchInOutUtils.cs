/*
 * Turns two-finger touches into a clamped zoom factor and a new panel position that keeps the
 * pinch point in place while following the fingers. Update is meant to run once per frame. It
 * switches between idle and pinching, compares the finger distance with the previous frame's, and
 * hands that ratio to GetScrollShift through the shared scaleRatio field.
 */
using UnityEngine;

/// <summary>
/// ピンチイン・ピンチアウトのスケーリング量を得る為のクラス
/// </summary>
public class PinchInOutUtils {

	/// <summary>
	/// ピンチインの状態
	/// </summary>
	enum PinchStatus {
		/// <summary>
		/// ピンチインしていない状態
		/// </summary>
		None,
		/// <summary>
		/// ピンチイン直後
		/// </summary>
		NowPinching,
	}

	private float pinchLength;
	private Vector2 prePinchPos, center;
	private PinchStatus pinchStatus;
	private float minScale, maxScale;
	/// <summary>
	/// This value carries over between pinches. The constructor does not clamp it, so it keeps its
	/// starting value until a frame with a measured ratio applies minScale and maxScale.
	/// </summary>
	public float currentScale = 0.55f;
	private float scaleRatio = 1.0f;
	private float prePinchLength = -1f;

	public PinchInOutUtils(float minScale = 0.2f, float maxScale = 1.0f) {
		this.minScale = minScale;
		this.maxScale = maxScale;
	}

	/// <summary>
	/// ピンチイン・ピンチアウトタッチ更新を行う
	/// </summary>
	/// <param name="panelPos">Panelの座標</param>
	public Results Update(Vector3 panelPos) {

		// ピンチ中心の座標
		var currentPinch = Vector2.zero;

		switch (pinchStatus) {
			case PinchStatus.None:

				// ピンチイン開始タッチ
				if ( Input.touchCount > 1) {
					// The entering frame does not return none. It falls through with a zero center
					// converted to base space, which seeds prePinchPos, and with scaleRatio at 1,
					// so nextPanelPos comes back equal to panelPos.
					pinchStatus = PinchStatus.NowPinching;
					prePinchLength = -1;
					scaleRatio = 1;
					prePinchPos = Vector2.zero;
					Input.ResetInputAxes();
				}

				break;

			case PinchStatus.NowPinching:

				if ( Input.touchCount < 2 ) {
					pinchStatus = PinchStatus.None;
					break;
				}

				var p1 = Input.GetTouch (0);
				var p2 = Input.GetTouch (1);

				pinchLength = Vector2.Distance( p1.position, p2.position );

				if (p2.fingerId != 1) {

					pinchStatus = PinchStatus.None;
					// ピンチ終了

					return PinchInOutUtils.Results.none;

				}


				if (prePinchLength != -1) {
					// 1フレーム前の2つのタッチ距離から1フレーム後タッチの距離の比率を計算
					scaleRatio = pinchLength / prePinchLength;

					// 全体の倍率を更新
					currentScale *= scaleRatio;

					// 最小倍率より小さくならないように調整
					if (currentScale < minScale) {
						// Clamping resets scaleRatio to 1, so GetScrollShift applies no
						// zoom-about-center shift this frame and only the finger drift.
						currentScale = minScale;
						scaleRatio = 1;
					}

					// 最大倍率を超えている場合はそれ以上拡大しないので再描画しない(scaleRatioを1にする)
					if (currentScale > maxScale) {
						currentScale = maxScale;
						scaleRatio = 1;
					}
				}else{
					// On the first measured frame only the distance is stored. prePinchPos is
					// cleared so the next frame's midpoint seeds it, and the none result returned
					// here has scale -1.
					prePinchLength = pinchLength;
					prePinchPos = Vector2.zero;
					return PinchInOutUtils.Results.none;
				}

				// 1フレーム前のタッチ距離を保管
				prePinchLength = pinchLength;
				currentPinch = (p1.position + p2.position) * 0.5f;


				break;

		}

		if (pinchStatus == PinchStatus.None) {
			return PinchInOutUtils.Results.none;
		}

		currentPinch = ConvertScreenPositionToBaseSize(currentPinch);

		if (prePinchPos == Vector2.zero) {
			prePinchPos = currentPinch;
		}

		// スクロール量を計算
		var nextPanelPos = GetScrollShift(panelPos, currentPinch);

		// 座標を更新
		prePinchPos = currentPinch;

		return new Results() {
			nowPinching = NowPinching(),
			scale = currentScale,
			nextPanelPos = nextPanelPos,
			debug1 = currentPinch
		};
	}

	public bool NowPinching() {
		return pinchStatus == PinchStatus.NowPinching;
	}

	/// <summary>
	/// スクロール量を計算して返却する
	/// </summary>
	/// <returns>計算されたスクロール量</returns>
	/// <param name="panelPos">Panelの座標</param>
	/// <param name="pinchCenter">ピンチイン位置の座標</param>
	Vector2 GetScrollShift(Vector2 panelPos, Vector2 pinchCenter) {
		// ピンチ位置からスクロール量を計算
		var pinchScrollShift = panelPos - pinchCenter;
		// Together with the next line this gives pinchCenter + (panelPos - pinchCenter) *
		// scaleRatio. For example, panel (100,0), center (0,0) and ratio 1.1 give (110,0), so the
		// point under the fingers stays put.
		pinchScrollShift *= 1 - this.scaleRatio;
		var scrollShift = panelPos - pinchScrollShift;

		// Adds the center's movement since the previous frame, multiplied by currentScale.
		var scrollShiftVector = 
			((pinchCenter - prePinchPos) * this.currentScale);

		scrollShift = scrollShift + scrollShiftVector;

		return scrollShift;
	}

	static float screenScale = -1;
	Vector2 ConvertScreenPositionToBaseSize( Vector2 origin )
	{
		// The scale is computed on first use, is shared by all instances and is not refreshed
		// later. The smaller of the two ratios is taken so the base area fits both dimensions.
		if ( screenScale == -1 ) {
			float w = webclapUnityPlugin2.getScreenWidth() / webclapUnityPlugin2.BASE_WIDTH;
			float h = webclapUnityPlugin2.getScreenHeight() / webclapUnityPlugin2.BASE_HEIGHT;
			if ( w > h ) {
				screenScale = h;
			} else {
				screenScale = w;
			}
		}

		float x = ( origin.x - webclapUnityPlugin2.getScreenWidth() / 2) / screenScale;
		float y = ( origin.y - webclapUnityPlugin2.getScreenHeight() / 2) / screenScale;

		return new Vector2( x, y );
	}

	/// <summary>
	/// 検出結果
	/// </summary>
	public struct Results {
		/// <summary>
		/// ピンチイン検出中か
		/// </summary>
		public bool nowPinching;
		/// <summary>
		/// ピンチによるスケーリング量
		/// </summary>
		public float scale;
		/// <summary>
		/// スケーリング適応済みの次回パネル位置
		/// </summary>
		public Vector2 nextPanelPos;

		public Vector2 debug1;

		/// <summary>
		/// 何もしていない時の値
		/// </summary>
		public static Results none = new Results {
			scale = -1,
			nextPanelPos = Vector2.zero,
			debug1 = Vector2.zero,
		};
	}


}
