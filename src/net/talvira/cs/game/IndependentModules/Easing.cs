/*
 * Provides easing curves that take elapsed time, start value, total change and duration and return
 * the eased value, plus a static registry that runs tweens by tag. Start stores a tween's curve
 * and timing under any object tag. Update, IsRunning, Pause and Resume read that entry, so they
 * need a prior Start, and the dictionary indexer throws for an unknown or stopped tag. The
 * overloads without a time argument use Time.time, so a tween driven that way must not be mixed
 * with explicit times from another clock.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace net.talvira.cs.game.IndependentModules
{
	public class Easing
	{
		private class EasingParams
		{
			public float startTime;
			public float endTime;
			public Func<float, float, float, float, float> easingFunc;
			public float startValue;
			public float endValue;
			public float changeInValue;
			public float length;
			private bool _paused = false;
			public bool paused
			{
				get
				{
					return _paused;
				}
				set
				{
					_paused = value;
				}
			}
			public float currentProgress;
			public float pausedTime;
			public float latestValue;
		}

		/// <summary>
		/// The dictionary is static, so tags are shared by all callers, and entries stay until Stop
		/// removes them.
		/// </summary>
		private static Dictionary<object, EasingParams> paramSet = new Dictionary<object, EasingParams>();

		// トゥイーンの定義域はこんな感じを想定
		// Time.time, 0, 1, 1

		public static Func<float, float, float, float, float> Linear = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			// At currentTime 0 this gives startValue, and at duration it gives startValue +
			// changeInValue, the end points the other curves are measured against.
			return changeInValue * currentTime / duration + startValue;
		};

		public static Func<float, float, float, float, float> QuadraticIn = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			currentTime /= duration;
			return changeInValue * currentTime * currentTime + startValue;
		};

		public static Func<float, float, float, float, float> QuadraticOut = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			currentTime /= duration;
			return -changeInValue * currentTime * (currentTime - 2) + startValue;
		};

		/// <summary>
		/// Time is counted in half-durations. The first half rises to c/2 at the midpoint, and the
		/// second half, shifted down by one, climbs from c/2 to c.
		/// </summary>
		public static Func<float, float, float, float, float> QuadraticInOut = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			currentTime /= duration / 2f;
			if (currentTime < 1) return changeInValue / 2f * currentTime * currentTime + startValue;
			currentTime--;
			return -changeInValue / 2f * (currentTime * (currentTime - 2) - 1) + startValue;
		};

		public static Func<float, float, float, float, float> QuarticIn = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			currentTime /= duration;
			return changeInValue * currentTime * currentTime * currentTime * currentTime + startValue;
		};

		/// <summary>
		/// (t-1)^4 - 1 is -1 at t=0 and 0 at t=1, so negating it runs from startValue to startValue
		/// + changeInValue.
		/// </summary>
		public static Func<float, float, float, float, float> QuarticOut = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			currentTime /= duration;
			currentTime--;
			return -changeInValue * (currentTime * currentTime * currentTime * currentTime - 1) + startValue;
		};

		public static Func<float, float, float, float, float> QuinticIn = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			currentTime /= duration;
			return changeInValue * currentTime * currentTime * currentTime * currentTime * currentTime + startValue;
		};

		/// <summary>
		/// Here (t-1)^5 is negative, so 1 is added without negating, which gives the same end
		/// points as QuarticOut.
		/// </summary>
		public static Func<float, float, float, float, float> QuinticOut = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			currentTime /= duration;
			currentTime--;
			return changeInValue * (currentTime * currentTime * currentTime * currentTime * currentTime + 1) + startValue;
		};

		/// <summary>
		/// Cos starts at 1, so subtracting from changeInValue makes the curve begin exactly at
		/// startValue.
		/// </summary>
		public static Func<float, float, float, float, float> SineIn = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			return -changeInValue * (float)Math.Cos(currentTime / duration * (Math.PI / 2)) + changeInValue + startValue;
		};

		public static Func<float, float, float, float, float> SineOut = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			return changeInValue * (float)Math.Sin(currentTime / duration * (Math.PI / 2)) + startValue;
		};
		
		/// <summary>
		/// The exponential curves do not hit their ends exactly. ExponentialIn starts at startValue
		/// + c/1024, and ExponentialOut stops at c*(1 - 1/1024) above startValue. The 12-exponent
		/// variants leave 1/4096 instead.
		/// </summary>
		public static Func<float, float, float, float, float> ExponentialIn = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			return changeInValue * (float)Math.Pow(2.0, 10f * (currentTime / duration - 1f)) + startValue;
		};
		
		public static Func<float, float, float, float, float> ExponentialOut = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			return changeInValue * (-(float)Math.Pow(2.0, -10 * currentTime / duration) + 1) + startValue;
		};

		public static Func<float, float, float, float, float> Exponential2In = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			return changeInValue * (float)Math.Pow(2.0, 12f * (currentTime / duration - 1f)) + startValue;
		};
		
		public static Func<float, float, float, float, float> Exponential2Out = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			return changeInValue * (-(float)Math.Pow(2.0, -12 * currentTime / duration) + 1) + startValue;
		};
		
		/// <summary>
		/// This curve goes out and back. QuinticOut over the full duration reaches 0.96875 of the
		/// change at the midpoint, and QuinticIn run backwards from the end value gives the same
		/// 0.96875 there. The curve then returns to startValue at duration.
		/// </summary>
		public static Func<float, float, float, float, float> QuinticJump = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			if ( currentTime < duration / 2.0f ) {
				return QuinticOut(currentTime, startValue, changeInValue, duration);
			} else {
				return QuinticIn(currentTime, startValue + changeInValue, -changeInValue, duration);
			}
		};

		/// <summary>
		/// Four parabolic pieces run in normalized time. The last evaluates to 0.015625 + 0.984375
		/// = 1 at t=1, so the curve ends at startValue + changeInValue.
		/// </summary>
		public static Func<float, float, float, float, float> OutBounce = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			if ((currentTime/=duration) < (1/2.75f))
			{
				return changeInValue*(7.5625f*currentTime*currentTime) + startValue;
			}
			else if (currentTime < (2/2.75f))
			{
				return changeInValue*(7.5625f*(currentTime-=(1.5f/2.75f))*currentTime + .75f) + startValue;
			}
			else if (currentTime < (2.5f/2.75f))
			{
				return changeInValue*(7.5625f*(currentTime-=(2.25f/2.75f))*currentTime + .9375f) + startValue;
			}
			else
			{
				return changeInValue*(7.5625f*(currentTime-=(2.625f/2.75f))*currentTime + .984375f) + startValue;
			}
		};
		
		public static Func<float, float, float, float, float> OutBack = GetOutBackFunc(1.70158f);

		/// <summary>
		/// With t' = t/duration - 1 running from -1 to 0, the value is
		/// c*(t'^2*((strength+1)t'+strength)+1). That is 0 at t'=-1 and c at t'=0, and it
		/// overshoots in between wherever the bracket is positive. The returned closure captures
		/// strength.
		/// </summary>
		public static Func<float, float, float, float, float> GetOutBackFunc( float strength )
		{
			return delegate( float currentTime, float startValue, float changeInValue, float duration )
			{
				return changeInValue *((currentTime=currentTime/duration-1)*currentTime*((strength+1)*currentTime + strength) + 1) + startValue;
			};
		}

		/// <summary>
		/// The curve reaches about the full change at 65% of the duration (2.3668*0.65² ≈ 1). It
		/// dips to 0.9275 of the change at 82.5% and returns to about the full change at the end.
		/// </summary>
		public static Func<float, float, float, float, float> SingleBounce = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			float retVal;
			if ((currentTime /= duration) < (0.65))
			{
				retVal = changeInValue * (2.3668f * currentTime * currentTime) + startValue;
			}
			else
			{
				retVal = changeInValue * (2.3668f * (currentTime - (0.825f)) * (currentTime - (0.825f)) + 0.9275f) + startValue;
			}
			return retVal;
		};



		//       ||           ||
		// ===========================
		//       ||           ||
		//   ============================
		//        ||          ||
		//       ||           ||
		public static Func<float, float, float, float, float> VibrationFive = delegate( float currentTime, float startValue, float changeInValue, float duration )
		{
			// Time is cut into 5% steps that cycle through changeInValue, startValue,
			// -changeInValue and startValue. That gives five positive and five negative peaks
			// before 95%, after which the value stays at startValue. The peaks are ±changeInValue
			// themselves, not offsets added to startValue.
			if ( (currentTime/duration) < ( 0.05f ) ) {
				return changeInValue;
			}
			if ( (currentTime/duration) < ( 0.10f ) ) {
				return startValue;
			}

			if ( (currentTime/duration) < ( 0.15f ) ) {
				return (-changeInValue);
			}
			if ( (currentTime/duration) < ( 0.20f ) ) {
				return startValue;
			}


			if ( (currentTime/duration) < ( 0.25f ) ) {
				return changeInValue;
			}
			if ( (currentTime/duration) < ( 0.30f ) ) {
				return startValue;
			}

			if ( (currentTime/duration) < ( 0.35f ) ) {
				return (-changeInValue);
			}
			if ( (currentTime/duration) < ( 0.40f ) ) {
				return startValue;
			}


			if ( (currentTime/duration) < ( 0.45f ) ) {
				return changeInValue;
			}
			if ( (currentTime/duration) < ( 0.50f ) ) {
				return startValue;
			}

			if ( (currentTime/duration) < ( 0.55f ) ) {
				return (-changeInValue);
			}
			if ( (currentTime/duration) < ( 0.60f ) ) {
				return startValue;
			}


			if ( (currentTime/duration) < ( 0.65f ) ) {
				return changeInValue;
			}
			if ( (currentTime/duration) < ( 0.70f ) ) {
				return startValue;
			}

			if ( (currentTime/duration) < ( 0.75f ) ) {
				return (-changeInValue);
			}
			if ( (currentTime/duration) < ( 0.80f ) ) {
				return startValue;
			}

			if ( (currentTime/duration) < ( 0.85f ) ) {
				return changeInValue;
			}
			if ( (currentTime/duration) < ( 0.90f ) ) {
				return startValue;
			}

			if ( (currentTime/duration) < ( 0.95f ) ) {
				return (-changeInValue);
		    }

			return startValue;
		};



		
		private static void log( string str )
		{
			UnityEngine.Debug.Log(str);
		}



		/// <summary>
		/// Elapsed time is recorded even while paused; Resume rebases on the time Pause recorded.
		/// While paused the last computed value is returned unchanged.
		/// </summary>
		public static float Update( object tag, float currentTime )
		{
			// Progress is not clamped, so past endTime the curve is extrapolated; for example,
			// Linear at twice the length gives startValue + 2*change. Callers use IsRunning or
			// IsFinished to stop in time.
			EasingParams e = paramSet[tag];
			e.currentProgress = currentTime - e.startTime;
			if ( !e.paused ) {
				e.latestValue = e.easingFunc(e.currentProgress, e.startValue, e.changeInValue, e.length);
			}
			return e.latestValue;
		}

		public static float Update( object tag )
		{
			return Update(tag, Time.time);
		}



		public static void Start( object tag, Func<float, float, float, float, float> easingFunc, float duration, float startValue, float endValue )
		{
			Start( tag, easingFunc, Time.time, duration, startValue, endValue );
		}

		/// <summary>
		/// changeInValue is end minus start. A later Start with an equal tag replaces the entry,
		/// which also clears any paused state.
		/// </summary>
		public static void Start( object tag, Func<float, float, float, float, float> easingFunc, float startTime, float duration, float startValue, float endValue )
		{
			paramSet[tag] = new EasingParams
			{
				easingFunc = easingFunc,
				paused = false,
				startTime = startTime,
				endTime = startTime+duration,
				startValue = startValue,
				endValue = endValue,
				changeInValue = endValue-startValue,
				length = duration,
			};
		}

		/// <summary>
		/// This only compares against endTime, so a tween whose startTime is still ahead also
		/// counts as running.
		/// </summary>
		public static bool IsRunning( object tag, float currentTime )
		{
			return ( currentTime < paramSet[tag].endTime );
		}

		public static bool IsFinished( object tag, float currentTime )
		{
			return ( !IsRunning( tag, currentTime ) );
		}

		/// <summary>
		/// Removing an unknown tag does nothing. After Stop, the other tag methods throw for that
		/// tag.
		/// </summary>
		public static void Stop( object tag )
		{
			paramSet.Remove( tag );
		}

		/// <summary>
		/// Calling Pause again overwrites pausedTime with the later time, and Resume rebases from
		/// that.
		/// </summary>
		public static void Pause( object tag, float currentTime )
		{
			paramSet[tag].paused = true;
			paramSet[tag].pausedTime = currentTime;
		}

		/// <summary>
		/// Rebases start and end so progress continues from the paused point, the time Pause recorded.
		/// </summary>
		public static void Resume( object tag, float currentTime )
		{
			// Take start 10, length 5, paused at 12 and resumed at 20. Progress is 2, startTime
			// becomes 18 and endTime 23, so the remaining 3 seconds play on. Without a prior
			// Pause, pausedTime is 0 and the rebase uses that.
			paramSet[tag].paused = false;
			paramSet[tag].currentProgress = paramSet[tag].pausedTime - paramSet[tag].startTime;
			paramSet[tag].startTime = currentTime - paramSet[tag].currentProgress;
			paramSet[tag].endTime = currentTime + (paramSet[tag].length - paramSet[tag].currentProgress);
		}

		public static void Pause( object tag )
		{
			Pause( tag, Time.time );
		}

		public static void Resume( object tag )
		{
			Resume( tag, Time.time );
		}



		/// <summary>
		/// Runs a three-phase bounce that starts at time 1, lasts 50 units and goes from 500 to
		/// 100. QuinticIn falls from 500 to 100 over the first third, the mirrored QuinticOut
		/// climbs from 100 back to 500, and the last third falls again. Values below 110 get a
		/// marker, and since endTime is 51, every row for i = 1..50 reports running.
		/// </summary>
		public static string Unittest()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append( "====UNITTEST START====\n" );
			Action<string> sp = delegate( string s )
			{
				sb.Append( String.Empty + s + "\n" );
			};

			sb.Append( "====TEST5 - Bounce TEST====\n" );

			string tag = "Test5";
			{
				Func<float, float, float, float, float> easeOut1 = delegate( float currentTime, float startValue, float changeInValue, float duration )
				{
					if ( currentTime < duration / 3.0f * 1 ) {
						sb.Append("1:" + (currentTime - duration / 3.0f * 0).ToString("000.0") + ":" );
						return Easing.QuinticIn(currentTime - duration / 3.0f * 0, startValue, changeInValue, duration / 3.0f);
					} else if ( currentTime < duration / 3.0f * 2 ) {
						sb.Append("2:" + (currentTime - duration / 3.0f * 1).ToString("000.0") + ":" );
						return startValue - Easing.QuinticOut(currentTime - duration / 3.0f * 1, startValue, changeInValue, duration / 3.0f) + (startValue+changeInValue);
					} else {
						sb.Append("3:" + (currentTime - duration / 3.0f * 2).ToString("000.0") + ":" );
						return Easing.QuinticIn(currentTime - duration / 3.0f * 2, startValue, changeInValue, duration / 3.0f);
					}
				};
				
				Easing.Start( tag , easeOut1, 1, 50f, 500f, 100f );
				for ( int i = 1; i <= 50; i++ ) {
					sb.Append("animation " + (IsRunning(tag, i) ? "running." : "finished." ) + " : ");
					float h = Easing.Update( tag , i );
					if ( h < 110 ) {
						sb.Append("【接地】");
					}
					sb.Append(h + "\n" );
				}
			}
			
			sb.Append( "====UNITTEST END====" );
			return sb.ToString();
		}

	}
}
