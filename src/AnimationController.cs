/*
 * Queues a tween through AnimUtils.AddTweenTask, optionally preceded by a wait step, with both
 * entries sharing the caller's tag, the "default" group and the Time.time value read at call time.
 */
using UnityEngine;
using net.talvira.cs.game.IndependentModules;
using System;

public class AnimationController {
	public static void Add(string tag, float waitTime,
	                       Func<float, float, float, float, float> easingFunc,
	                       float duration,
	                       float startValue = 0f,
	                       float endValue = 1f,
	                       Action firstAction = null,
	                       Action<float> runningAction = null,
	                       Action finishAction = null) {
		// AnimationControllerにはwaitはない。なので0を指定したときはwaitなしで行く
		if(waitTime > 0 || firstAction != null) {
			// Added when a wait or firstAction is given: a 0-to-0 tween lasting waitTime whose
			// finish callback is firstAction, so waitTime 0 with a firstAction still adds a
			// zero-length step.
			net.talvira.cs.game.IndependentModules.AnimUtils.AddTweenTask(tag, easingFunc, Time.time,
			                                                               waitTime, 0, 0, (r) => { }, firstAction, "default");
		}
		net.talvira.cs.game.IndependentModules.AnimUtils.AddTweenTask(tag, easingFunc, Time.time,
		                                                               duration, startValue, endValue, runningAction, finishAction, "default");
		
	}
}
