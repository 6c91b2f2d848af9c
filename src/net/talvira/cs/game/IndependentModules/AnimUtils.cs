/*
 * Builds tweens by pairing Easing curves with Sequencer tasks queued under a caller-chosen tag.
 * Each method starts one or more Easing instances under tags made from that tag plus the shared
 * static counter easingIndex, and adds tasks whose onUpdate samples them and hands the values to
 * runningAction. Plain tweens start their easing at call time and sample it from task progress;
 * bounce variants start each easing in onStart and sample it with Time.time. Each Replace method
 * resets the tag only if it still has unfinished work, then delegates to its Add method. The
 * bounce variants add finishAction as a separate trailing 0.01f Sequencer entry.
 */
using UnityEngine;
using System.Diagnostics;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Text;

namespace net.talvira.cs.game.IndependentModules {
	/// <summary>
	/// UnityのTweenアニメーションを簡単に導入するためのユーティリティクラスです。
	/// Sequencerによるアニメーション制御はSequencer.csをご参照ください。
	/// 主にバウンスや補正などのアニメーションをターゲットにしていますが、
	/// Sequencerの自由度もかなり高いため、工夫すれば複雑なアニメも可能だと考えています。
	/// </summary>
	public class AnimUtils {

		/// <summary>
		/// シンプルなトゥイーン作成
		/// Unityの内部動作と深く関連しているため、独立性は低くなります
		/// </summary>
		/// <param name="tag">一意なタグ</param>
		/// <param name="easingFunc">利用したいイージングタイプ Easingクラスの関数を投入</param>
		/// <param name="startTime">どの時点から開始するか。デフォはUnityの Time.time</param>
		/// <param name="duration">再生時間（秒）</param>
		/// <param name="startValue">アニメスタート値</param>
		/// <param name="endValue">アニメエンド値</param>
		/// <param name="runningAction">トゥイーンの更新に伴いマイフレーム発生するイベント。</param>
		/// <param name="finishAction">トゥイーンが終わると発生するイベント。</param>
		/// <param name="groupKey">意味づけしたい任意のグループキー。</param>
		public static void AddTweenTask(string tag,
		                         Func<float, float, float, float, float> easingFunc,
		                         float startTime,
		                         float duration,
		                         float startValue = 0f,
		                         float endValue = 1f,
		                         Action<float> runningAction = null,
		                         Action finishAction = null,
		                         string groupKey = "default"
		                        ) {
			
			// Easing tags combine the tween tag with the class-wide counter, so repeated tweens on
			// one tag get distinct easings; tag "fade" with easingIndex 7 gives "fade7" and leaves
			// the counter at 8.
			string easingTag = tag + easingIndex;
			easingIndex++;
			
			// The easing is started at call time with the caller's startTime, not when the
			// Sequencer task begins; onUpdate maps task progress onto this time window instead of
			// reading Time.time.
			Easing.Start(easingTag, easingFunc, startTime, duration, startValue, endValue);
			
			Sequencer.Add(tag, groupKey, new Sequencer.TaskBase[1] {
				new Sequencer.Task() {
					durationSec = duration,
					onStart  = () => {
					},
					onUpdate = (progress) => {
						// Converts progress into the easing's own clock, e.g. startTime 10,
						// duration 2 and progress 0.25 give 10.5, so the sampled curve follows
						// task progress rather than wall-clock time.
						float currentTime = (duration * progress) + startTime;
						float currentEasingValue = Easing.Update(easingTag, currentTime);
						// runningAction is optional in this overload; when it is null the easing
						// is still sampled each update.
						if(runningAction != null) runningAction(currentEasingValue);
					},
					onFinished = () => {
						if(finishAction != null) finishAction();
					}
				}
			});
		}

		/// <summary>
		/// 未完了のシーケンスをリセットして置き換える。
		/// </summary>
		/// <param name="tag">置き換えて新設したいタグ</param>
		public static void ReplaceTweenTask(string tag,
		                                 Func<float, float, float, float, float> easingFunc,
		                                 float startTime,
		                                 float duration,
		                                 float startValue = 0f,
		                                 float endValue = 1f,
		                                 Action<float> runningAction = null,
		                                 Action finishAction = null,
		                                 string groupKey = "default"
		                                 ) {
			
			// Sequencer.Reset is applied only when the tag still has unfinished work; the new
			// tween is then added exactly as AddTweenTask would add it.
			if(!Sequencer.IsFinished(tag)) {
				Sequencer.Reset(tag);
			}
			
			AddTweenTask(tag,
			            easingFunc,
			            startTime,
			            duration,
			            startValue,
			            endValue,
			            runningAction,
			            finishAction,
			            groupKey);
		}

		/// <summary>
		/// イージング対象のキーと開始値、終了値の組み合わせ。
		/// </summary>
		public class EasingValuePair {
			/// <summary>
			/// Used as a Dictionary key below, so two pairs name the same property when key.Equals
			/// says so, which for reference types without an override means the same instance.
			/// </summary>
			public object key;
			public float startValue;
			public float endValue;
		}

		/// <summary>
		/// 単一シーケンスでイージングをまとめて展開する。
		/// イージングそのものは個別に設定するため、サンプリングエンベロープ方式ではなく、
		/// 並列イージング方式を採用している。
		/// </summary>
		/// <param name="tag">一意なタグ</param>
		/// <param name="easingFunc">利用したいイージングタイプ</param>
		/// <param name="startTime">どの時点から開始するか。デフォはUnityの Time.time</param>
		/// <param name="duration">再生時間（秒）キーごとにこの秒数同時にアニメを実行することが想定されています。</param>
		/// <param name="valuePairs">アニメーションカーブにバインドするプロパティキー-開始値、終了値の組み合わせをリストにしたもの。</param>
		/// <param name="runningAction">トゥイーンの更新に伴いマイフレーム発生するイベント。値は<key, newValue>で返されます。</param>
		/// <param name="finishAction">トゥイーンが終わると発生するイベント</param>
		/// <param name="groupKey">意味づけしたい任意のグループキー。</param>
		public static void AddTweenTask(string tag,
		                         Func<float, float, float, float, float> easingFunc,
								        float startTime,
		                         float duration,
		                         List<EasingValuePair> valuePairs,
		                         Action<Dictionary<object, float>> runningAction,
		                         Action finishAction = null,
		                         string groupKey = "default"
		                        ) {
			
			/// valuePair のkeyはオブジェクトなので比較不能のためEasingTagを保存する。
			Dictionary<object, string> easingKeySet = new Dictionary<object, string>();
			
			// Every pair gets its own easing over the same time window. A repeated key overwrites
			// its earlier entry in easingKeySet, so only the last pair with that key is sampled;
			// an empty list makes runningAction receive an empty dictionary.
			foreach(EasingValuePair valuePair in valuePairs) {
				string easingTag = tag + easingIndex;
				easingIndex++;
				easingKeySet[valuePair.key] = easingTag;
				
				Easing.Start(easingTag, easingFunc, startTime, duration, valuePair.startValue, valuePair.endValue);
			}
			
			// Created once per tween and refilled on every update, so runningAction receives the
			// same instance each time and must copy any values it wants to keep.
			Dictionary<object, float> currentValues = new Dictionary<object, float>();
			Sequencer.Add(tag, groupKey, new Sequencer.TaskBase[1] {
				new Sequencer.Task() {
					durationSec = duration,
					onStart  = () => {
					},
					onUpdate = (progress) => {
						// Same progress-to-clock mapping as the single-value overload, shared by
						// all keys, so every property moves in step.
						float currentTime = (duration * progress) + startTime;
						foreach(KeyValuePair<object, string> easingKeyPair in easingKeySet) {
							currentValues[easingKeyPair.Key] = Easing.Update(easingKeyPair.Value, currentTime);
						}
						
						// Unlike the single-value overload, runningAction is invoked without a
						// null check, so it is required here.
						runningAction(currentValues);
					},
					onFinished = () => {
						if(finishAction != null) finishAction();
					}
				}
			});
		}

		/// <summary>
		/// 未完了のシーケンスをリセットして置き換える。
		/// </summary>
		/// <param name="tag">置き換えて新設したいタグ</param>
		public static void ReplaceTweenTask(string tag,
		                                 Func<float, float, float, float, float> easingFunc,
		                                 float startTime,
		                                 float duration,
		                                 List<EasingValuePair> valuePairs,
		                                 Action<Dictionary<object, float>> runningAction,
		                                 Action finishAction = null,
		                                 string groupKey = "default"
		                                 ) {
			
			if(!Sequencer.IsFinished(tag)) {
				Sequencer.Reset(tag);
			}
			
			AddTweenTask(tag,
			            easingFunc,
			            startTime,
			            duration,
			            valuePairs,
			            runningAction,
			            finishAction,
			            groupKey);
		}

		/// <summary>
		/// シンプルなトゥイーン作成
		/// Unityの内部動作と深く関連しているため、独立性は低くなります
		/// </summary>
		/// <param name="tag">一意なタグ</param>
		/// <param name="easingFunc">利用したいイージングタイプ Easingクラスの関数を投入</param>
		/// <param name="duration">再生時間（秒）</param>
		/// <param name="startValue">アニメスタート値</param>
		/// <param name="endValue">アニメエンド値</param>
		/// <param name="runningAction">トゥイーンの更新に伴いマイフレーム発生するイベント。</param>
		/// <param name="finishAction">トゥイーンが終わると発生するイベント。</param>
		/// <param name="groupKey">意味づけしたい任意のグループキー。</param>
		public static void AddTweenTask(string tag,
		                         Func<float, float, float, float, float> easingFunc,
		                         float duration,
		                         float startValue = 0,
		                         float endValue = 1f,
		                         Action<float> runningAction = null,
		                         Action finishAction = null,
		                         string groupKey = "default") {
			// Shorthand that uses the current Time.time as startTime.
			AddTweenTask(tag, easingFunc, Time.time, duration, startValue, endValue, runningAction, finishAction, groupKey);
		}

		/// <summary>
		/// バウンスを作成する。
		/// </summary>
		/// <param name="bounceCount">バウンス回数</param>
		/// <param name="friction">バウンスごとの減衰率（fixBounceSizeと同時指定不可）</param>
		/// <param name="fixBounceSize">固定のバウンスの高さ（frictionと同時指定不可）</param>
		public static void AddBounceTweenTask(string tag,
		                               float duration,
		                               float startValue,
		                               float endValue,
		                               int bounceCount,
		                               float speedUpRate,
		                               Action<float> runningAction,
		                               Action finishAction = null,
		                               float friction = -1,
		                               float fixBounceSize = -1,
		                               string groupKey = "default") {

			// -1 is the "not given" marker for both parameters, so exactly one of friction and
			// fixBounceSize must be set, and an actual value of -1 cannot be passed for either.
			if(friction == -1 && fixBounceSize == -1) throw new Exception("バウンスにはfrictionまたはfixBounceSizeの指定が必要です。");
			if(friction != -1 && fixBounceSize != -1) throw new Exception("バウンスにはfrictionとfixBounceSizeを同時に指定することはできません。");

			// Base length of one fall or rise: duration divided into bounceCount falls and
			// bounceCount rises, e.g. 2 s with 2 bounces gives 0.5 s. Only bounceCount − 1 rises
			// are queued, so with speedUpRate 1 the segments total 1.5 s in that case; bounceCount
			// 0 queues nothing, not even finishAction.
			float durationSingle = duration / bounceCount / 2f;

			// dropTimeFriction is the share of the start-to-end distance a fall starts from, with
			// 1 meaning from startValue; currentDropSpeed scales each segment's length.
			float dropTimeFriction = 1f;
			float currentDropSpeed = 1f;
			for(int i = 1; i <= bounceCount; i++) {
				// Copies are needed because the lambdas run later, from the Sequencer, after the
				// for variable and both accumulators have changed.
				int i_copy = i;
				float dropTimeFrictionCopy = dropTimeFriction;
				float currentDropSpeedCopy = currentDropSpeed;
				string easingOutTag = tag + easingIndex;
				easingIndex++;

				Sequencer.Add(tag, groupKey, new Sequencer.TaskBase[1] {
					new Sequencer.Task() {
						durationSec = durationSingle * currentDropSpeedCopy,
						onStart = () => {
							// With friction, fall i starts dropTimeFriction of the way back toward
							// startValue: startValue 100, endValue 0 and friction 0.5 give a first
							// fall of 100→0 and a second of 50→0.
							float target = startValue + (endValue - startValue) * (1 - dropTimeFrictionCopy);

							// In fixed-size mode every fall after the first starts at endValue +
							// fixBounceSize, e.g. 0 + 20 = 20; the first fall still starts at
							// startValue because dropTimeFriction stays 1 without friction.
							if(fixBounceSize != -1 && i_copy != 1) {
								target = startValue + (endValue - startValue + fixBounceSize);
							}

							// The easing is created when the task starts and sampled with
							// Time.time below, so its timing follows the real clock, not the
							// progress value.
							Easing.Start(easingOutTag, Easing.SineIn, Time.time, durationSingle * currentDropSpeedCopy, target, endValue);
						},
						onUpdate = (progress) => {
							float currentValue = Easing.Update(easingOutTag, Time.time);
							runningAction(currentValue);
						}
					}
				});

				// 最後のバウンスではrise入れない
				if(i != bounceCount) {
					// Friction is applied before the rise, so this rise and the next fall share
					// the reduced height; with 0.5 the heights run 1, 0.5, 0.25 of the full
					// distance.
					if(friction != -1) dropTimeFriction *= friction;
					float currentDropTimeFrictionCopy = dropTimeFriction;
					
					// speedUpRate compounds per bounce and is shared by this rise and the next
					// fall; a rate of 0.8 gives segment lengths d, 0.8d, 0.8d, 0.64d, 0.64d.
					currentDropSpeed *= speedUpRate;
					float currentDropSpeedCopy2 = currentDropSpeed;
					string easingInTag = tag + easingIndex;
					easingIndex++;

					Sequencer.Add(tag, groupKey, new Sequencer.TaskBase[1] {
						new Sequencer.Task() {
							durationSec = durationSingle * currentDropSpeedCopy2,
							onStart = () => {
								// The rise climbs from endValue to the height the next fall starts
								// from; fixBounceSize replaces that height for every rise.
								float target = startValue + (endValue - startValue) * (1 - currentDropTimeFrictionCopy);

								if(fixBounceSize != -1) {
									target = startValue + (endValue - startValue + fixBounceSize);
								}

								Easing.Start(easingInTag, Easing.SineIn, Time.time, durationSingle * currentDropSpeedCopy2, endValue, target);
							},
							onUpdate = (progress) => {
								float currentValue = Easing.Update(easingInTag, Time.time);
								runningAction(currentValue);
							}
						}
					});
				}
				// 終了時フィニッシュ
				else {
					if(finishAction != null) {
						// finishAction is queued as its own short entry after the last fall
						// instead of running inside that fall's update.
						Sequencer.Add(tag, groupKey, 0.01f, () => finishAction());
					}
				}
			}
		}
		
		/// <summary>
		/// 未完了のシーケンスをリセットして置き換える。
		/// </summary>
		/// <param name="tag">置き換えて新設したいタグ</param>
		public static void ReplaceBounceTweenTask(string tag,
		                                  float duration,
		                                  float startValue,
		                                  float endValue,
		                                  int bounceCount,
		                                  float speedUpRate,
		                                  Action<float> runningAction,
		                                  Action finishAction = null,
		                                  float friction = -1,
		                                  float fixBounceSize = -1,
		                                  string groupKey = "default") {
			
			if(!Sequencer.IsFinished(tag)) {
				Sequencer.Reset(tag);
			}
			
			AddBounceTweenTask(tag,
			            duration,
			            startValue,
			            endValue,
			            bounceCount,
			            speedUpRate,
			            runningAction,
			            finishAction,
			            friction,
			            fixBounceSize,
			            groupKey);
		}

		/// <summary>
		/// 突然な降下と指定バウンスの動きをする頭一つ飛び出したアニメーションを作成
		/// </summary>
		/// <param name="tag">タグ名</param>
		/// <param name="duration">総時間</param>
		/// <param name="bounceDuration">バウンスにかける時間 これが総時間より小さければbefore afterのwaitみたいになる</param>
		/// <param name="startValue">この値へ向かってイージングする</param>
		/// <param name="endValue">この値から離れる</param>
		/// <param name="bounceSize">バウンスの頂点</param>
		/// <param name="runningAction">アニメーションを処理するデリゲートイベント</param>
		/// <param name="finishAction">アニメーション終了のデリゲートイベント</param>
		/// <param name="groupKey">グループキー</param>
		public static void AddSingleBounceTweenTask(string tag,
		                                            float duration,
		                                            float bounceDuration,
		                                            float startValue,
		                                            float endValue,
		                                            float bounceSize,
		                                            Action<float> runningAction,
		                                            Action finishAction = null,
		                                            string groupKey = "default") {
			
			// Fixed at two, so the sequence is always fall, rise, fall. With startValue 200,
			// endValue 0, bounceSize 30, duration 0.4 and bounceDuration 0.2 it runs 200→0 in 0.4
			// s, 0→30 in 0.1 s and 30→0 in 0.1 s.
			int bounceCount = 2;
			float realBounceDuration = bounceDuration / 2;
			
			for(int i = 1; i <= bounceCount; i++) {
				int i_copy = i;
				string easingOutTag = tag + easingIndex;
				easingIndex++;
				
				Sequencer.Add(tag, groupKey, new Sequencer.TaskBase[1] {
					new Sequencer.Task() {
						// Only the first fall uses duration; the rise and the second fall each
						// take half of bounceDuration.
						durationSec = (i_copy == 1) ? duration : realBounceDuration,
						onStart = () => {
							float target = startValue;
							
							if(i_copy != 1) {
								// The second fall starts at the bounce peak, which reduces to
								// endValue + bounceSize.
								target = startValue + (endValue - startValue + bounceSize);
							}
							
							Easing.Start(easingOutTag, Easing.QuadraticIn, Time.time, (i_copy == 1) ? duration : realBounceDuration, target, endValue);
						},
						onUpdate = (progress) => {
							float currentValue = Easing.Update(easingOutTag, Time.time);
							runningAction(currentValue);
						}
					}
				});
				
				// 最後のバウンスではrise入れない
				if(i != bounceCount) {
					string easingInTag = tag + easingIndex;
					easingIndex++;
					
					Sequencer.Add(tag, groupKey, new Sequencer.TaskBase[1] {
						new Sequencer.Task() {
							durationSec = realBounceDuration,
							onStart = () => {
								float target = startValue + (endValue - startValue + bounceSize);
								
								// The rise eases out from endValue to the same peak the second
								// fall starts from, so the two halves join without a jump.
								Easing.Start(easingInTag, Easing.QuadraticOut, Time.time, realBounceDuration, endValue, target);
							},
							onUpdate = (progress) => {
								float currentValue = Easing.Update(easingInTag, Time.time);
								runningAction(currentValue);
							}
						}
					});
				}
				// 終了時フィニッシュ
				else {
					if(finishAction != null) {
						// Queued after the second fall, as in AddBounceTweenTask.
						Sequencer.Add(tag, groupKey, 0.01f, () => finishAction());
					}
				}
			}
		}

		/// <summary>
		/// 未完了のシーケンスをリセットして置き換える。
		/// </summary>
		/// <param name="tag">置き換えて新設したいタグ</param>
		public static void ReplaceSingleBounceTweenTask(string tag,
		                                                float duration,
		                                                float bounceDuration,
		                                                float startValue,
		                                                float endValue,
		                                                float bounceSize,
		                                                Action<float> runningAction,
		                                                Action finishAction = null,
		                                                string groupKey = "default") {
			
			if(!Sequencer.IsFinished(tag)) {
				Sequencer.Reset(tag);
			}
			
			AddSingleBounceTweenTask(tag,
			                   duration,
			                   bounceDuration,
			                   startValue,
			                   endValue,
			                   bounceSize,
			                   runningAction,
			                   finishAction,
			                   groupKey);
		}

		/// <summary>
		/// 重力のような落下ののち、一度だけバウンスするアニメーションを作るための処理。
		/// 落下中に値がendValueに到達すると落下を強制終了し、
		/// バウンス（上昇→下降）を行ったあとfinishActionがコールされる。
		/// </summary>
		/// <param name="tag">タグ</param>
		/// <param name="masterDuration">落下にかける時間</param>
		/// <param name="bounceDuration">バウンスの処理時間</param>
		/// <param name="startValue">開始値</param>
		/// <param name="endValue">終了値（落下はこの値で打ち切られる）</param>
		/// <param name="masterValue">落下イージングの目標値</param>
		/// <param name="bounceSize">バウンスの高さ</param>
		/// <param name="runningAction">アクションイベント</param>
		/// <param name="finishAction">終了イベント</param>
		/// <param name="groupKey">グループキー</param>
		public static void AddSingleBounceWithGravity(string tag,
		                                              float masterDuration,
		                                              float bounceDuration,
		                                              float startValue,
		                                              float endValue,
		                                              float masterValue,
		                                              float bounceSize,
		                                              Action<float> runningAction,
		                                              Action finishAction = null,
		                                              string groupKey = "default") {
			// Half of bounceDuration goes to the rise after impact and half to the fall back down.
			float realBounceDuration = bounceDuration / 2;
			string dropEasingTag = tag + easingIndex;
			easingIndex++;

			Sequencer.Add(tag, groupKey, new Sequencer.TaskBase[1] {
				new Sequencer.Task() {
					durationSec = masterDuration,
					onStart = () => {
						// The drop eases toward masterValue; when masterValue lies past endValue,
						// the curve crosses endValue before masterDuration ends, and that crossing
						// ends the drop.
						Easing.Start(dropEasingTag, Easing.QuadraticIn, Time.time, masterDuration, startValue, masterValue);
					},
					onUpdate = (progress) => {
						float currentValue = Easing.Update(dropEasingTag, Time.time);
						bool endFlag = false;

						// Impact is detected only when a sampled value falls below endValue, which
						// is then reported in its place; if that never happens, neither the bounce
						// nor finishAction is queued.
						if(currentValue < endValue) {
							currentValue = endValue;
							endFlag = true;
						}
						// The clamped endValue is reported before the drop is ended, so the
						// listener sees the exact resting value at impact.
						runningAction(currentValue);

						if(endFlag) {
							// The drop task is told to finish, and the bounce tasks are added from
							// inside its update, so they are created at the moment of impact
							// rather than up front.
							Sequencer.SetForceFinish(tag);
							string easingOutTag = tag + easingIndex;
							easingIndex++;
							
							Sequencer.Add(tag, groupKey, new Sequencer.TaskBase[1] {
								new Sequencer.Task() {
									durationSec = realBounceDuration,
									onStart = () => {
										Easing.Start(easingOutTag,
										             Easing.QuadraticOut,
										             Time.time,
										             realBounceDuration,
										             endValue,
										             startValue + (endValue - startValue + bounceSize));
									},
									onUpdate = (progress2) => {
										float currentValue2 = Easing.Update(easingOutTag, Time.time);
										// Caps the rise at the peak endValue + bounceSize.
										if(currentValue2 > startValue + (endValue - startValue + bounceSize)) {
											currentValue2 = startValue + (endValue - startValue + bounceSize);
										}
										
										runningAction(currentValue2);
									}
								}
							});
							
							string easingInTag = tag + easingIndex;
							easingIndex++;
							
							Sequencer.Add(tag, groupKey, new Sequencer.TaskBase[1] {
								new Sequencer.Task() {
									durationSec = realBounceDuration,
									onStart = () => {
										Easing.Start(easingInTag,
										             Easing.QuadraticIn,
										             Time.time,
										             realBounceDuration,
										             startValue + (endValue - startValue + bounceSize),
										             endValue);
									},
									onUpdate = (progress2) => {
										float currentValue2 = Easing.Update(easingInTag, Time.time);
										// Floors the final fall at endValue so reported values
										// never go past the resting value.
										if(currentValue2 < endValue) {
											currentValue2 = endValue;
										}
										
										runningAction(currentValue2);
									}
								}
							});

							if(finishAction != null) {
								// Added after both bounce tasks, so it follows them in the tag's
								// queue.
								Sequencer.Add(tag, groupKey, 0.01f, () => finishAction());
							}
						}

					}
				}
			});
		}

		/// <summary>
		/// 未完了のシーケンスをリセットして置き換える。
		/// </summary>
		/// <param name="tag">置き換えて新設したいタグ</param>
		public static void ReplaceSingleBounceWithGravity(string tag,
		                                                  float masterDuration,
		                                                  float bounceDuration,
		                                                  float startValue,
		                                                  float endValue,
		                                                  float bounceSize,
		                                                  float masterValue,
		                                                  Action<float> runningAction,
		                                                  Action finishAction = null,
		                                                  string groupKey = "default") {
			
			// The parameter order differs from AddSingleBounceWithGravity: bounceSize comes before
			// masterValue here, and the call below passes them back in Add's order, so positional
			// callers must not mix the two up.
			if(!Sequencer.IsFinished(tag)) {
				Sequencer.Reset(tag);
			}
			
			AddSingleBounceWithGravity(tag,
			         masterDuration,
			         bounceDuration,
			         startValue,
			         endValue,
			         masterValue,
			         bounceSize,
			         runningAction,
			         finishAction,
			         groupKey);
		}

		/// <summary>
		/// イージングキー数を数え、キーが重複しないようにする。
		/// </summary>
		static int easingIndex = 0;

		static void l(string str) {
			System.Console.WriteLine(str);
		}

		/// <summary>
		/// sin曲線に沿った0～1の値を返す。
		/// </summary>
		/// <returns>値</returns>
		/// <param name="cycle">Cycle.（秒）</param>
		/// <param name="sec">Sec.</param>
		public static float GetSinBlink(float cycle, float sec) {
			// Maps sec to degrees within a period of cycle seconds, e.g. cycle 2 and sec 0.5 give
			// 90°.
			float currentTime = (360f / cycle) * sec;
			float radiousTime = currentTime * Mathf.PI / 180;
			float sinValue = (float)System.Math.Sin(radiousTime);
			// Shifts sin from the range -1..1 into 0..1, so sec 0 gives 0.5 and a quarter cycle
			// gives 1.
			sinValue = (sinValue + 1) / 2f;
			return sinValue;
		}

		/// <summary>
		/// Debug出力用
		/// </summary>
		/// <returns>ユニットテスト結果メッセージ。</returns>
		public static string Unittest() {
			StringBuilder sb = new StringBuilder();

			sb.Append("====AnimUtils UNITTEST START====\n");
			Stopwatch sw = new Stopwatch();

			sb.Append("====[test2] 負荷テスト ====\n");
			// Collects first so the baseline reading excludes earlier garbage.
			GC.Collect();
			
			long preMemory = GC.GetTotalMemory(false);
			sb.Append("preMemory=" + preMemory + "\n");
			
			sb.Append("\t計測開始... \n");
			
			sw.Start();
			int testInt = 1;
			for(int i = 0; i < 10000; i++) {
				int i_copy = i;
				// The arguments match only the explicit-startTime overload: startTime 1, duration
				// 100, values 1 to 100.
				AddTweenTask("test" + i_copy, Easing.OutBounce, 1f, 100f, 1f, 100f, (r) => testInt += (int)r, () => { });
			}
			
			sw.Stop();
			double elapsedTimeInfoSec3 = (double)sw.ElapsedTicks / Stopwatch.Frequency;
			sb.Append("登録計測時間：" +  elapsedTimeInfoSec3 + "\n");
			
			// Start resumes without a reset, so the second timing also includes the registration
			// time.
			sw.Start();
			
			for(float i = 0; i < 10f; i++) {
				// Drives the Sequencer ten times, passing 0 through 9.
				Sequencer.Update(i);
			}
			
			sw.Stop();
			
			sb.Append("\t完了。  \n");
			
			// Read without forcing a collection, so the difference also counts garbage not yet
			// reclaimed.
			long postMemory = GC.GetTotalMemory(false);
			sb.Append("利用メモリ量：" + (postMemory - preMemory) + "\n");
			
			double elapsedTimeInfoSec4 = (double)sw.ElapsedTicks / Stopwatch.Frequency;
			sb.Append("実行計測時間：" + elapsedTimeInfoSec4 + "\n");

			sb.Append("====UNITTEST END====\n\n");

			return sb.ToString();
		}
	}
}
