/*
 * Tests drive the animation and time modules through their static entry points, with no game loop:
 * a test feeds explicit timestamps to Sequencer.Update or Easing.Update and checks the values and
 * callbacks that result. Sequencer and Easing keep their tasks by string tag on the type itself,
 * so each Sequencer test clears them first and each test uses its own tag.
 */
using System;
using net.talvira.cs.game.IndependentModules;
using Xunit;

/// <summary>The independent modules called as a library: Easing, AnimUtils with Sequencer, NTPChecker.</summary>
public class ModuleTests
{
	[Fact]
	public void TweenAdvancedBySequencerUpdateReachesItsEndValueAndFinishesOnce()
	{
		Sequencer.ResetAll();
		float value = -1f;
		int finished = 0;
		AnimUtils.AddTweenTask("moduleTween", Easing.Linear, 10f, 2f, 0f, 100f, v => value = v, () => finished++);
		Sequencer.Update(10f);
		Sequencer.Update(11f);
		// Linear from 0 to 100 over 2 seconds starting at 10, so at 11 the value is 50.
		Assert.Equal(50f, value, 3);
		Assert.False(Sequencer.IsFinished("moduleTween"));
		Sequencer.Update(12.5f);
		Sequencer.Update(13f);
		Assert.Equal(100f, value, 3);
		// Updates past the end still leave one completion call.
		Assert.Equal(1, finished);
		Assert.True(Sequencer.IsFinished("moduleTween"));
	}

	[Fact]
	public void SequencerPlaysTasksOfOneTagInOrderAndResetDropsThemSilently()
	{
		Sequencer.ResetAll();
		string order = "";
		Sequencer.Add("moduleSeq", "default", 1f, () => order += "a");
		Sequencer.Add("moduleSeq", "default", 1f, () => order += "b");
		Sequencer.Update(0f);
		Sequencer.Update(1f);
		Assert.Equal("a", order);
		Sequencer.Update(2f);
		Assert.Equal("ab", order);

		Sequencer.Add("moduleSeq", "default", 1f, () => order += "c");
		// The queued "c" is dropped without its callback running.
		Sequencer.Reset("moduleSeq");
		Sequencer.Update(5f);
		Assert.Equal("ab", order);
		Assert.True(Sequencer.IsFinished("moduleSeq"));
	}

	[Fact]
	public void ForceFinishEndsOnlyTheRunningTask()
	{
		Sequencer.ResetAll();
		string order = "";
		Sequencer.Add("moduleForce", "default", 100f, () => order += "long");
		Sequencer.Add("moduleForce", "default", 1f, () => order += "next");
		Sequencer.Update(0f);
		// Forcing cuts the 100-second task short, and the next task still needs its full second.
		Sequencer.SetForceFinish("moduleForce");
		Sequencer.Update(0.1f);
		Assert.Equal("long", order);
		Sequencer.Update(1.2f);
		Assert.Equal("longnext", order);
	}

	[Fact]
	public void EasingFunctionsMeetTheirEndsAndAPausedTweenGoesOnWhereItStopped()
	{
		Assert.Equal(100f, Easing.QuadraticOut(2f, 0f, 100f, 2f), 3);
		Assert.Equal(25f, Easing.QuadraticIn(1f, 0f, 100f, 2f), 3);
		Easing.Start("modulePause", Easing.Linear, 0f, 10f, 0f, 10f);
		Assert.Equal(4f, Easing.Update("modulePause", 4f), 3);
		Easing.Pause("modulePause", 4f);
		Assert.Equal(4f, Easing.Update("modulePause", 6f), 3);
		Easing.Resume("modulePause", 8f);
		// Four paused seconds are not counted: at 9 the elapsed time is 9 - 4 = 5, so the end
		// moves from 10 to 14.
		Assert.Equal(5f, Easing.Update("modulePause", 9f), 3);
		Assert.True(Easing.IsRunning("modulePause", 13f));
		Assert.True(Easing.IsFinished("modulePause", 14f));
	}

	[Fact]
	public void NtpCheckerReadsTheTimeFromTheServerItIsPointedAt()
	{
		NtpServer server = NtpServer.Start("127.0.0.1", 123);
		try
		{
			NTPChecker.host = "127.0.0.1";
			// The checker's time is expected to be UTC plus nine hours, within two seconds.
			DateTime expected = DateTime.UtcNow.AddHours(9);
			DateTime got = NTPChecker.GetDateTime();
			Assert.InRange((got - expected).TotalSeconds, -2, 2);
			Assert.InRange(NTPChecker.GetEnvTimeAndNTPTimeSpanSec(), -2f, 2f);
		}
		finally
		{
			// Stopping in finally frees the port even when an assertion fails.
			server.Stop();
		}
	}
}
