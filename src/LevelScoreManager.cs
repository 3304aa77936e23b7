/*
 * Keeps per-level score records in one text file for each game mode, difficulty and vehicle
 * combination, stored under a score folder in the data path. Lists are loaded and sorted by level
 * name. New lists are built from the mode's level list with one level unlocked, and existing lists
 * are extended when the mode gains levels. Each change is written back to the file. The unlock
 * methods load a list, change level states in place and save it again.
 */
using System.IO;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelScoreManager {
    readonly string scorePath = "Scores/";
    readonly string fileExtension = ".txt";

    /// <summary>
    /// Created on the first read of Instance and reused after that.
    /// </summary>
    static LevelScoreManager instance;
    public static LevelScoreManager Instance {
        get {
            if (instance == null) {
                instance = new LevelScoreManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// For example, the values A, B and C give DataPath + "Scores/A_B_C.txt", so each combination
    /// has its own file.
    /// </summary>
    string CreateScoreFilePath(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType car) {
        return FileUtils.DataPath + scorePath + gameMode.ToString() + "_" + gameDifficulty.ToString() + "_" + car.ToString() + fileExtension;
    }

    /// <summary>
    /// Returns null when the combination has no file yet, so callers must check the result before
    /// using it.
    /// </summary>
    public List<LevelScoreData> LoadModeScores(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType carType) {
        // Makes sure the score folder exists before the file check and before any later save for
        // this combination.
        CreatePathIfNotExists();
        string path = CreateScoreFilePath(gameMode, gameDifficulty, carType);
        if (File.Exists(path)) {
            string data = File.ReadAllText(path);
            List<LevelScoreData> dataList = Serializer.Deserialize<List<LevelScoreData>>(data);
            // Uses string.CompareTo, which is culture-sensitive, so the list order follows level
            // names rather than file order.
            dataList.Sort((LevelScoreData x, LevelScoreData y) => {
                return x.levelName.CompareTo(y.levelName);
            });
            return dataList;
        }
        return null;
    }

    public void SaveModeScores(List<LevelScoreData> scoreList, GameMode gameMode, GameDifficulty gameDifficulty, VehicleType carType) {
        string data = Serializer.Serialize(scoreList);
        string path = CreateScoreFilePath(gameMode, gameDifficulty, carType);
        File.WriteAllText(path, data);
    }

    void CreatePathIfNotExists() {
        FileUtils.CreateDirectoryInDataPath(scorePath);
    }

    public List<LevelScoreData> InitModeScoreData(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType car) {
        string[] levelList = LevelDataManager.Instance.GetLevelList(gameMode);
        // Starts from an array of nulls so that Count already equals the level count, and the loop
        // then fills every slot.
        List<LevelScoreData> scoreList = new List<LevelScoreData>(new LevelScoreData[levelList.Length]);

        for (int i = 0; i < scoreList.Count; i++) {
            scoreList[i] = new LevelScoreData();
            scoreList[i].levelName = levelList[i];
        }
        // Unlocks the first level in level-list order, before sorting, so it may not be the first
        // entry once the list is sorted.
        if (scoreList.Count > 0) {
            scoreList[0].levelState = LevelState.Unlocked;
        }
        scoreList.Sort((LevelScoreData x, LevelScoreData y) => {
            return x.levelName.CompareTo(y.levelName);
        });
        SaveModeScores(scoreList, gameMode, gameDifficulty, car);
        return scoreList;
    }

    public List<LevelScoreData> MatchScoresWithLevelCount(List<LevelScoreData> scores, GameMode mode, GameDifficulty difficulty, VehicleType car) {
        string[] levelList = LevelDataManager.Instance.GetLevelList(mode);
        int prevCount = scores.Count;
        // Appends entries by index for levels past the stored count. For example, 3 stored entries
        // and 5 levels add levels[3] and levels[4].
        for (int i = scores.Count; i < levelList.Length; i++) {
            scores.Add(new LevelScoreData());
            scores[i].levelName = levelList[i];
        }
        // Unlocks the first newly added entry only when the previously last entry has any stars,
        // meaning the sum of its three star fields is above zero.
        if (prevCount > 0 && prevCount < scores.Count && scores[prevCount - 1].starTime + scores[prevCount - 1].starPrecision + scores[prevCount - 1].starCollision > 0) {
            scores[prevCount].levelState = LevelState.Unlocked;
        }
        scores.Sort((LevelScoreData x, LevelScoreData y) => {
            return x.levelName.CompareTo(y.levelName);
        });
        SaveModeScores(scores, mode, difficulty, car);
        return scores;
    }

    public void UnlockAllLevels() {
        // Goes through every mode, difficulty and vehicle combination, skipping any combination
        // that has no file.
        foreach (var mode in Enum.GetValues(typeof(GameMode))) {
            foreach (var difficulty in Enum.GetValues(typeof(GameDifficulty))) {
                foreach (var car in Enum.GetValues(typeof(VehicleType))) {
                    Debug.Log("UNLOCKING IN " + mode.ToString() + " " + difficulty.ToString() + " " + car.ToString());
                    var scores = LoadModeScores((GameMode)mode, (GameDifficulty)difficulty, (VehicleType)car);
                    if (scores != null) {
                        foreach (LevelScoreData level in scores) {
                            if (level.levelState == LevelState.Locked) {
                                level.levelState = LevelState.Unlocked;
                            }
                        }
                        SaveModeScores(scores, (GameMode)mode, (GameDifficulty)difficulty, (VehicleType)car);
                    }
                }
            }
        }
    }

    public void UnlockLevel(GameMode gameMode, GameDifficulty gameDifficulty, VehicleType carType, string levelName) {
        // Expects the file to exist, because LoadModeScores returns null when it does not.
        var scores = LoadModeScores(gameMode, gameDifficulty, carType);
        foreach (var level in scores) {
            if (level.levelState == LevelState.Locked && level.levelName == levelName) {
                level.levelState = LevelState.Unlocked;
                // Stops after the first locked entry with a matching name, so at most one level is
                // unlocked per call.
                break;
            }
        }
        SaveModeScores(scores, gameMode, gameDifficulty, carType);
    }
}
