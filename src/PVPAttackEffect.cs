/*
 * Plays a sprite-frame effect over a target character by swapping the UISprite's sprite name to
 * effectName_N, one frame every 0.04 seconds. SetEffectStart must run first: it sets the atlas,
 * frame count, target and repeat count, shows frame 1, activates the parent object and plays the
 * sound. Update counts down a timer for each frame. After the last frame, it either hides the
 * parent, when the repeats are used up or the target's hp is at or below zero, or restarts at
 * frame 1, replaying the sound and the target's damage motion.
 */
using UnityEngine;

using LS = com.dornetro.unityLibraries.LS;
using Control = com.dornetro.unityLibraries.LS.Control;

public class PVPAttackEffect : MonoBehaviour {

	private string effectName;
	private string soundName;
	private int totalFrameCount;

	private int nowFrameCount;
	
	private float animationTime;

	private float frameTime=0.04f;


	private GameObject targetCharacterObject;
	private int leftEffectCount=2;
	
	void Start () {
	}
	
	void Update () {

		
		animationTime -= Time.deltaTime;
		if(animationTime>0){
			return;
		}
		nowFrameCount+=1;
		// With totalFrameCount 5, frames 1 to 5 are shown and the step to 6 ends a cycle, so the
		// default count of 2 shows the animation twice.
		if(nowFrameCount > totalFrameCount){
			leftEffectCount-=1;
			if(leftEffectCount<=0){
				transform.parent.gameObject.SetActive(false);
				return;
			}else if(targetCharacterObject.GetComponent<PVPCharacter>().hp<=0){
				transform.parent.gameObject.SetActive(false);
				return;
			}else{
				nowFrameCount =1;
				Sound.AttackEffectSE(soundName);
				targetCharacterObject.GetComponent<PVPCharacter>().SetDamageMotion();
			}
		}
		// The timer is set rather than added to, so any time overshot past zero is dropped.
		animationTime = frameTime;
		GetComponent<UISprite>().spriteName = this.effectName + "_" + nowFrameCount;
		
		
	}
	
	public void SetEffectStart(string atlasName, string setEffectName, string setSoundName, int setTotalFrameCount ,GameObject setTargetCharacterObject, int totalEffectCount =2){
		effectName=setEffectName;
		soundName=setSoundName;
		GetComponent<UISprite>().atlas = GameObject.Find(atlasName).GetComponent<UIAtlas>();
		totalFrameCount=setTotalFrameCount;
		nowFrameCount =1;
		animationTime = frameTime;
		targetCharacterObject = setTargetCharacterObject;
		leftEffectCount = totalEffectCount;
		GetComponent<UISprite>().spriteName = this.effectName + "_1";
		GetComponent<UISprite>().MakePixelPerfect();
		transform.parent.gameObject.SetActive(true);
		Sound.AttackEffectSE(soundName);
	}

	
}
