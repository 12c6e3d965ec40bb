/*
 * Keeps player progress in memory as a list of PackProgression objects indexed by pack id, along
 * with the names of shown tutorials and the sound and music flags. Almost every level query and
 * update goes to the PackProgression of LastPlayedPackId, so InitPack or GotoNextPack must set the
 * current pack before those calls. All lookups go through GetPackProgression, which falls back to
 * a fresh progression when a pack was never initialized.
 */
using System.Collections.Generic;
using System.Linq;
using Assets._Scripts.Pack;
using UnityEngine;

namespace Assets._Scripts.Data
{
    public class TvOsUserData : AbstractUserData
    {
        /// <summary>
        /// Acts as the current pack for every per-level method below; it starts at 0 until InitPack
        /// or GotoNextPack changes it.
        /// </summary>
        public override int LastPlayedPackId {get; set; }
        public override bool NoAdsBought { get; set; }

        private int _lastPlayedLevelId;
        private int _levelCount;
        private int _lastUnlockedLevelId;
        private bool _isMusicOn = true;
        private bool _isSoundOn = true;
        /// <summary>
        /// The position in this list must equal the pack id, because lookups read it by index
        /// rather than by searching.
        /// </summary>
        private List<PackProgression> _packProgressionList;
        /// <summary>
        /// Names of completed tutorials; SetLevelTutorialComplete keeps each name at most once.
        /// </summary>
        private List<string> _tutorialList;

        public TvOsUserData()
        {
            _packProgressionList = new List<PackProgression>();
            _tutorialList = new List<string>();
        }

        /// <summary>
        /// Only the two lists are reset; LastPlayedPackId, NoAdsBought and the audio flags keep
        /// their values.
        /// </summary>
        public override void DeleteData() 
        {
            _packProgressionList = new List<PackProgression>();
            _tutorialList = new List<string>();
        }

        /// <summary>
        /// The packId is ignored, so every pack and every tutorial flag is cleared, not just one
        /// pack.
        /// </summary>
        public override void DeleteData(int packId) 
        {
            DeleteData();
        }

        public override void InitPack(int packId, int levelCount, int lastUnlockLevelId) 
        {
            // ElementAtOrDefault returns null for an index past the end instead of throwing, so an
            // already stored pack keeps its progress.
            if (_packProgressionList.ElementAtOrDefault(packId) == null)
            {
                // Insert needs packId to be at most the list count: with two packs stored,
                // InitPack(2) appends, but InitPack(5) throws ArgumentOutOfRangeException, so
                // packs have to be initialized in order.
                _packProgressionList.Insert(packId, new PackProgression(packId, levelCount, lastUnlockLevelId));
            }

            // This runs for new and existing packs alike, so the progression is linked to this
            // object on every init.
            _packProgressionList[packId].InitUserData(this);
            LastPlayedPackId = packId;
        }
        public override int GetLastPlayedLevelId()
        {
            Debug.Log("LastPlayedPackID: " + LastPlayedPackId);
            return GetLastPlayedLevelId(LastPlayedPackId);
        }

        public override int GetLastPlayedLevelNumber() 
        {
            // Level ids are zero-based while numbers start at one, so id 0 gives number 1.
            return GetLastPlayedLevelId() + 1;
        }

        public override int GetLastPlayedLevelId(int packId)
        {
            var packProgression = GetPackProgression(packId);

            return packProgression.LastPlayedLevelId;
        }

        public override void SetLastPlayedLevel(int levelId)
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            packProgression.LastPlayedLevelId = levelId;
        }

        public override void IncrementPlayedLevelAttemptCount()
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            packProgression.IncrementLevelAttemptCount();
        }

        public override int GetLevelAttemptCount()
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.GetLevelAttemptCount();
        }

        /// <summary>
        /// The levelId is looked up in the current pack only; there is no way to query another pack
        /// here.
        /// </summary>
        public override int GetLevelAttemptCount(int levelId)
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.GetLevelAttemptCount(levelId);
        }

        /// <summary>
        /// The per-level count is kept in the current pack's progression.
        /// </summary>
        public override void IncrementLevelDieCount()
        {
            IncrementDieCount();
            var packProgression = GetPackProgression(LastPlayedPackId);
            packProgression.IncrementLevelDieCount();
        }
        private void IncrementDieCount() {}

        public override int GetLevelDieCount()
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.GetLevelDieCount();
        }

        public override int GetLevelDieCount(int levelId)
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.GetLevelDieCount(levelId);
        }

        public override float GetLevelPassedDistance()
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.GetLevelPassedDistance();
        }

        public override int GetLevelPassedDistancePercent()
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.GetLevelPassedDistancePercent();
        }

        public override int GetLevelPassedDistancePercent(int levelId)
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.GetLevelPassedDistancePercent(levelId);
        }

        public override void SetLevelPassedDistancePercent(int levelId, int currentPassedDistancePercent, float currentPassedDistance)
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            packProgression.SetLevelPassedDistancePercent(levelId, currentPassedDistancePercent, currentPassedDistance);
        }

        public override bool IsLevelPassed()
        {
            // Checks the last played level of the current pack.
            return IsLevelPassed(GetLastPlayedLevelId());
        }

        public override bool IsLevelPassed(int levelId)
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.IsLevelPassed(levelId);
        }

        public override bool IsLevelUnlocked(int levelId)
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.IsLevelUnlocked(levelId);
        }

        public override void SetLevelUnlocked(int levelId)
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            packProgression.SetLevelUnlocked(levelId);
        }

        public override int GetPackLastUnlockLevelId()
        {
            return GetPackLastUnlockLevelId(LastPlayedPackId);
        }

        public override int GetPackLastUnlockLevelId(int packId)
        {
            var packProgression = GetPackProgression(packId);

            return packProgression.LastUnlockedLevelId;
        }

        public override bool IsLastLevel()
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.IsLastLevel();
        }

        public override bool IsLastLevel(int levelId)
        {
            var packProgression = GetPackProgression(LastPlayedPackId);

            return packProgression.IsLastLevel(levelId);
        }

        public override bool IsLastPack()
        {
            return IsLastPack(LastPlayedPackId);
        }

        public override bool IsLastPack(int packId)
        {
            // With PackMaxCount 4, only pack 3 counts as the last pack.
            return packId == PackMaxCount - 1;
        }

        public override void GotoNextPack()
        {
            // Keeps the id inside the pack range: with PackMaxCount 4, id 3 stays at 3 while id 2
            // moves to 3.
            if (LastPlayedPackId >= PackMaxCount - 1)
            {
                return;
            }

            Debug.Log(LastPlayedPackId + " " + PackMaxCount);

            // The next pack is not initialized here, so until InitPack is called for it, lookups
            // get the fallback progression from GetPackProgression.
            LastPlayedPackId++;
        }

        /// <summary>
        /// Returns the stored progression for packId, or a new one when that index is missing or
        /// null.
        /// </summary>
        private PackProgression GetPackProgression(int packId)
        {
            if (_packProgressionList.ElementAtOrDefault(packId) != null)
            {
                return _packProgressionList[packId];
            }

            // The fallback is built with fixed level-count and unlock values and is not added to
            // the list, so any change written through it is lost after the call.
            return new PackProgression(packId, 14, 1);
        }

        public override void IncreaseJumpCount(int count)
        {
            if (count <= 0)
            {
                return;
            }
        }

        public override void IncreaseAirSwitchCount(int count)
        {
            if (count <= 0)
            {
                return;
            }
        }

        public override void IncreaseSwitchCount(int count)
        {
            if (count <= 0)
            {
                return;
            }
        }

        public override bool IsTutorialShown(string tutorialName)
        {
            return _tutorialList.Contains(tutorialName);
        }

        /// <summary>
        /// The Contains check stops the same tutorial name from being added twice.
        /// </summary>
        public override void SetLevelTutorialComplete(string tutorialName)
        {
            if (!_tutorialList.Contains(tutorialName))
            {
                _tutorialList.Add(tutorialName);
            }
        }

        public override bool IsSoundOn()
        {
            return _isSoundOn;
        }

        public override void ChangeSoundState(bool isOn)
        {
            _isSoundOn = isOn;
        }

        public override bool IsMusicOn()
        {
            return _isMusicOn;
        }

        public override void ChangeMusicState(bool isOn)
        {
            _isMusicOn = isOn;
        }

        public override void SetRatePopupShown()
        {
        }

        public override bool IsRatePopupCanBeShown()
        {
            return false;
        }

        public override void Save()
        {
            if (_packProgressionList == null)
            {
                return;
            }
        }
    }
}
