/*
 * Covers the self-playing simulator, the random choice of unlocked card counts, and some lobby and
 * round effects on screen. The simulator test runs rounds for 150 s, then checks the iteration
 * button, the cards played, the log and the scores file, and stops the simulator. The other tests
 * sample or watch timed effects: the room image turning, pattern frames changing and card panels
 * moving.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SimulatorTests
{
	[Fact]
	public void TheSimulatorPlaysRoundsByItselfUntilStopped()
	{
		Play.Start();
		// One XP short of the 40 needed at level 1, so the first simulated round levels up.
		MasterDataSaver.nXps = 39;
		Play.Click("canvasMain/simulatorBtn");
		Play.Wait(150);
		simulatorScript simulator = Object.FindObjectOfType<simulatorScript>();
		Assert.True(simulator.simulator_iterationNumber >= 2);
		Assert.Contains("iteration " + simulator.simulator_iterationNumber, GUI.Buttons);
		Assert.True(MasterDataSaver.cardsPlayed >= 2);
		Assert.DoesNotContain(Play.Log, line => line.StartsWith("ERROR"));

		string scores = Path.Combine(Application.persistentDataPath, "simulatorScores.txt");
		// The scores file gains one line per level gained, the first for level 2.
		Assert.Equal(MasterDataSaver.level - 1, File.ReadAllLines(scores).Length);
		Assert.StartsWith("level 2,", File.ReadAllLines(scores)[0]);

		Play.Click("stop Simulation");
		Assert.False(simulatorScript.isSimulating);
		Play.Wait(1);
		// The iteration button is gone a second after stopping.
		Assert.Empty(GUI.Buttons);
	}

	[Fact]
	public void CardsUnlockOneALevelUpToFour()
	{
		Play.Start();
		MasterDataSaver.level = 2;
		// 100 draws are enough to see every allowed count: 1–2 at level 2, and at level 9 still
		// only 1–4.
		Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 100).Select(i => simulatorScript.GetRandomUnlockedCards()).Distinct().OrderBy(n => n));
		MasterDataSaver.level = 9;
		Assert.Equal(new[] { 1, 2, 3, 4 }, Enumerable.Range(0, 100).Select(i => simulatorScript.GetRandomUnlockedCards()).Distinct().OrderBy(n => n));
	}

	[Fact]
	public void TheScreenHelpersShowTheirEffects()
	{
		Play.Start();
		Play.Guest();
		Transform room = Play.Find("canvasMain/roomImage").transform;
		float turn = room.rotation.z;
		Play.Wait(0.5f);
		// The room image turns while staying close to upright.
		Assert.True(room.rotation.z < turn);
		Assert.True(room.rotation.w > 0.9f);

		Play.Click("canvasMain/playBtn");
		Play.Wait(0.1f);
		// One pattern frame every 0.3 s: about ten changes in 3 s.
		string[] frames = Enumerable.Range(0, 60).Select(i => { Play.Wait(0.05f); return Play.Find("canvasMain/patterns/horizontal").GetComponent<UnityEngine.UI.Image>().sprite?.name; }).ToArray();
		// Nine changes are expected; 8 to 10 allows for frame timing at the window edges.
		Assert.InRange(Enumerable.Range(1, 59).Count(i => frames[i] != frames[i - 1]), 8, 10);
		MultipleCardManager cards = Object.FindObjectOfType<MultipleCardManager>();
		Play.Click("canvasMain/showCard2Btn");
		// Showing card 2 moves it to y 16 and slides card 1 off to y −500.
		Assert.Equal(16f, cards.card2.transform.localPosition.y);
		Assert.Equal(-500f, cards.card1.transform.localPosition.y);

		// With the tutorial on, the single card is laid out in the fixed tutorial form checked
		// below.
		CallListGenerator.isTutOn = true;
		Play.Click("canvasMain/card1Btn");
		Play.Wait(0.3f);
		Assert.Equal("0_0_5", Play.Find("canvasMain/singleCardPanel/card0/parentPanel").transform.GetChild(0).name);
	}
}
