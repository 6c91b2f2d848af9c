/*
 * Tasks wait in a queue per tag. Update walks a copy of the tags and runs each queue's head,
 * starting it, reporting progress and finishing it, then moves straight on to the next task. An
 * emptied queue is removed from the dictionary, and that removal is all IsFinished checks. Any
 * callback may Add, Reset or force-finish, so after each one UpdateSequence checks that its queue
 * is still the one stored for the tag and stops if not.
 */
using System;
using System.Collections.Generic;

namespace net.talvira.cs.game.IndependentModules
{
	/// <summary>
	/// タグごとのタスク列を順番に再生する。時間は Update(time) に渡された時刻だけで進む。
	/// 同じタグへの Add は列の末尾に足す（再生中なら今のタスクの後に続く）。
	/// group は呼び出し側の意味づけ用ラベルで、動作には使わない。
	/// </summary>
	public static class Sequencer
	{
		public abstract class TaskBase
		{
		}

		/// <summary>
		/// 開始時に onStart、以後 Update ごとに onUpdate(0..1)、durationSec 秒経てば onFinished。どれも null 可。
		/// </summary>
		public class Task : TaskBase
		{
			public float durationSec;
			public Action onStart;
			public Action<float> onUpdate;
			public Action onFinished;
		}

		// 一つのタグの列。先頭が再生中のタスク
		class Sequence
		{
			public Queue<Task> tasks = new Queue<Task>();
			public bool started;
			public float startTime;
			public bool forceFinish;
		}

		static Dictionary<string, Sequence> sequences = new Dictionary<string, Sequence>();
		static List<string> updatingTags = new List<string>();

		public static void Add(string tag, string group, TaskBase[] tasks)
		{
			Sequence sequence;
			if(!sequences.TryGetValue(tag, out sequence)) {
				sequence = new Sequence();
				sequences[tag] = sequence;
			}
			foreach(TaskBase task in tasks) {
				// Only Task is accepted: any other TaskBase makes the cast throw, leaving the
				// earlier tasks of the array queued.
				sequence.tasks.Enqueue((Task)task);
			}
		}

		/// <summary>
		/// 列の末尾で delaySec 秒待ってから action を呼ぶ。
		/// </summary>
		public static void Add(string tag, string group, float delaySec, Action action)
		{
			Add(tag, group, new TaskBase[] { new Task() { durationSec = delaySec, onFinished = action } });
		}

		/// <summary>
		/// 未再生・再生中のタスクが残っていなければ true（知らないタグも true）。
		/// </summary>
		public static bool IsFinished(string tag)
		{
			// Adding an empty array creates an entry, so the tag reads unfinished until the next
			// Update removes it.
			return !sequences.ContainsKey(tag);
		}

		/// <summary>
		/// タグの列をコールバックなしで捨てる。
		/// </summary>
		public static void Reset(string tag)
		{
			sequences.Remove(tag);
		}

		public static void ResetAll()
		{
			sequences.Clear();
		}

		/// <summary>
		/// 再生中のタスクを次の判定で終わらせる（onUpdate(1) は呼ばず onFinished へ）。後続のタスクは続く。
		/// </summary>
		public static void SetForceFinish(string tag)
		{
			Sequence sequence;
			if(sequences.TryGetValue(tag, out sequence)) {
				sequence.forceFinish = true;
			}
		}

		/// <summary>
		/// time は絶対時刻（Time.time）。タスクは始まった Update の time から数える。
		/// </summary>
		public static void Update(float time)
		{
			// コールバックが Add/Reset しても壊れないよう、タグを写してから回す
			updatingTags.Clear();
			updatingTags.AddRange(sequences.Keys);
			foreach(string tag in updatingTags) {
				Sequence sequence;
				if(sequences.TryGetValue(tag, out sequence)) {
					UpdateSequence(tag, sequence, time);
				}
			}
		}

		static void UpdateSequence(string tag, Sequence sequence, float time)
		{
			// 終わったタスクの次は同じフレームで始める
			while(sequence.tasks.Count > 0) {
				Task task = sequence.tasks.Peek();
				if(!sequence.started) {
					sequence.started = true;
					sequence.startTime = time;
					if(task.onStart != null) task.onStart();
					if(!IsCurrent(tag, sequence)) return;
				}
				if(!sequence.forceFinish) {
					// A task started at 10 with a 2-second duration gives 0.5 at time 11; a zero
					// or negative duration gives 1 and ends the task in the Update that starts it.
					float progress = task.durationSec > 0 ? Math.Min(1f, (time - sequence.startTime) / task.durationSec) : 1f;
					if(task.onUpdate != null) task.onUpdate(progress);
					if(!IsCurrent(tag, sequence)) return;
					// A forceFinish set by onUpdate itself is honoured in this same pass.
					if(progress < 1f && !sequence.forceFinish) return;
				}
				sequence.tasks.Dequeue();
				sequence.started = false;
				// Flags are cleared before onFinished, so a SetForceFinish made there applies to
				// the next task, which then skips onUpdate.
				sequence.forceFinish = false;
				if(task.onFinished != null) task.onFinished();
				if(!IsCurrent(tag, sequence)) return;
			}
			sequences.Remove(tag);
		}

		// コールバック中に Reset されたり作り直されたりしていないか
		static bool IsCurrent(string tag, Sequence sequence)
		{
			Sequence current;
			return sequences.TryGetValue(tag, out current) && current == sequence;
		}
	}
}
