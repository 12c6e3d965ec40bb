/*
 * Declares the abstract contract for a MonoBehaviour that stores user progress: packs, levels,
 * attempt and die counts, passed distance, unlocks, tutorials, sound and music switches, the rate
 * popup and an ads purchase flag. Only PackMaxCount and UserDataUpdatedAction hold state here;
 * subclasses define every other member, including how Save persists values. Many queries come in
 * pairs, one taking an explicit id and one taking none, so the subclass decides which level or
 * pack the no-argument form reads.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets._Scripts.Data {
    public abstract class AbstractUserData : MonoBehaviour {
        /// <summary>
        /// Matches the int percent values passed to and returned by the distance-percent members;
        /// nothing in this class clamps to it.
        /// </summary>
        public const int MaxPercent = 100;

        public const string Tutorial = "Tutorial";

        public const string Music = "Music";

        public const string Sound = "Sound";

        public const string Rate = "RatePopup";

        /// <summary>
        /// This class never invokes the delegate; the annotation only keeps JetBrains tools from
        /// flagging it as unused.
        /// </summary>
        [UsedImplicitly]
        public Action UserDataUpdatedAction;

        /// <summary>
        /// The only concrete property, with no validation of the stored count.
        /// </summary>
        public int PackMaxCount { get; set; }

        public abstract int LastPlayedPackId { get; set; }

        public abstract bool NoAdsBought { get; set; }

        public abstract void DeleteData();

        public abstract void DeleteData(int packId);

        public abstract void InitPack(int packId, int levelCount, int lastUnlockLevelId);

        public abstract int GetLastPlayedLevelId();

        public abstract int GetLastPlayedLevelNumber();

        public abstract int GetLastPlayedLevelId(int packId);

        public abstract void SetLastPlayedLevel(int levelId);

        public abstract int GetLevelAttemptCount();

        public abstract int GetLevelAttemptCount(int levelId);

        public abstract int GetLevelDieCount();

        public abstract int GetLevelDieCount(int levelId);

        public abstract float GetLevelPassedDistance();

        public abstract int GetLevelPassedDistancePercent();

        public abstract int GetLevelPassedDistancePercent(int levelId);

        /// <summary>
        /// Percent and raw distance are passed separately, so a subclass stores both and nothing
        /// here keeps them consistent.
        /// </summary>
        public abstract void SetLevelPassedDistancePercent(int levelId, int currentPassedDistancePercent,
            float currentPassedDistance);

        public abstract bool IsLevelPassed();

        public abstract bool IsLevelPassed(int levelId);

        public abstract bool IsLevelUnlocked(int levelId);

        public abstract void SetLevelUnlocked(int levelId);

        public abstract int GetPackLastUnlockLevelId();

        public abstract int GetPackLastUnlockLevelId(int packId);

        public abstract bool IsLastLevel();

        public abstract bool IsLastLevel(int levelId);

        public abstract bool IsLastPack();

        public abstract bool IsLastPack(int packId);

        public abstract void GotoNextPack();

        public abstract void IncrementPlayedLevelAttemptCount();

        public abstract void IncrementLevelDieCount();

        public abstract void IncreaseJumpCount(int count);

        public abstract void IncreaseAirSwitchCount(int count);

        public abstract void IncreaseSwitchCount(int count);

        public abstract bool IsTutorialShown(string tutorialName);

        public abstract void SetLevelTutorialComplete(string tutorialName);

        public abstract bool IsSoundOn();

        public abstract void ChangeSoundState(bool isOn);

        public abstract bool IsMusicOn();

        public abstract void ChangeMusicState(bool isOn);

        public abstract void SetRatePopupShown();

        public abstract bool IsRatePopupCanBeShown();

        public abstract void Save();
    }
}
