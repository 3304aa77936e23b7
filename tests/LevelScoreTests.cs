/*
 * Tests LevelScoreManager's saved level lists under a fresh temporary persistentDataPath for each
 * test, deleted in Dispose. Scores are kept per mode, difficulty and vehicle, in a
 * Scores/Mode_Difficulty_Vehicle.txt file. Each test calls LoadModeScores before anything else.
 * States flattens a list into name:state pairs in stored order.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelScoreTests : IDisposable
{
	const GameMode Mode = GameMode.Standard;
	const GameDifficulty Diff = GameDifficulty.Normal;
	readonly LevelScoreManager scores = LevelScoreManager.Instance;

	public LevelScoreTests()
	{
		Scene.New();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	}

	/// <summary>
	/// The recursive delete also removes the Scores folder the manager wrote.
	/// </summary>
	public void Dispose() { Directory.Delete(Application.persistentDataPath, true); }

	static string States(System.Collections.Generic.List<LevelScoreData> list)
	{
		return string.Join(" ", list.Select(l => l.levelName + ":" + l.levelState));
	}

	[Fact]
	public void NoFileGivesNullThenInitStoresTheShippedListSortedWithTheFirstShippedOpen()
	{
		Assert.Null(scores.LoadModeScores(Mode, Diff, VehicleType.Tank));
		scores.InitModeScoreData(Mode, Diff, VehicleType.Tank);
		var loaded = scores.LoadModeScores(Mode, Diff, VehicleType.Tank);
		// The list is sorted by name, with only Quarry unlocked.
		Assert.Equal("Canyon:Locked Docks:Locked Forest:Locked Quarry:Unlocked", States(loaded));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Scores", "Standard_Normal_Tank.txt")));
	}

	[Theory]
	[InlineData(1, "Canyon:Locked Docks:Unlocked Forest:Unlocked Quarry:Unlocked")]
	[InlineData(0, "Canyon:Locked Docks:Unlocked Forest:Locked Quarry:Unlocked")]
	public void NewlyShippedLevelsAreAddedAndTheFirstOpensOnlyAfterAStar(int star, string expected)
	{
		// Stored: the first two shipped levels, Quarry and Docks; the last stored (sorted) is Quarry.
		scores.LoadModeScores(Mode, Diff, VehicleType.Tank);
		// The stored list is saved unsorted; it loads back as Docks then Quarry, so stored[1] is
		// Quarry.
		scores.SaveModeScores(new[] { "Quarry", "Docks" }.Select(n => new LevelScoreData { levelName = n, levelState = LevelState.Unlocked }).ToList(), Mode, Diff, VehicleType.Tank);
		var stored = scores.LoadModeScores(Mode, Diff, VehicleType.Tank);
		// With a star on the last stored level, the newly added Forest opens; with none it stays
		// locked. Canyon stays locked in both cases.
		stored[1].starPrecision = star;
		scores.MatchScoresWithLevelCount(stored, Mode, Diff, VehicleType.Tank);
		Assert.Equal(expected, States(scores.LoadModeScores(Mode, Diff, VehicleType.Tank)));
	}

	[Fact]
	public void UnlockLevelOpensTheNamedLevel()
	{
		scores.LoadModeScores(Mode, Diff, VehicleType.Pickup);
		scores.InitModeScoreData(Mode, Diff, VehicleType.Pickup);
		scores.UnlockLevel(Mode, Diff, VehicleType.Pickup, "Docks");
		Assert.Equal("Canyon:Locked Docks:Unlocked Forest:Locked Quarry:Unlocked", States(scores.LoadModeScores(Mode, Diff, VehicleType.Pickup)));
	}

	[Fact]
	public void UnlockAllOpensEveryStoredLevelAndVehiclesWithNoFileStillLoad()
	{
		scores.LoadModeScores(Mode, Diff, VehicleType.Tank);
		scores.InitModeScoreData(Mode, Diff, VehicleType.Tank);
		scores.UnlockAllLevels();
		Assert.Equal("Canyon:Unlocked Docks:Unlocked Forest:Unlocked Quarry:Unlocked", States(scores.LoadModeScores(Mode, Diff, VehicleType.Tank)));
		// Monster has no file, so its load gives null without an error.
		Assert.Null(scores.LoadModeScores(Mode, Diff, VehicleType.Monster));
	}
}
