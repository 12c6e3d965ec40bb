/*
 * Exercises TvOsUserData level progress within a pack, pack advancing and data deletion, each test
 * on a fresh component added to the scene. Calls without a level id act on the last played level,
 * and a pack must be inited with InitPack for writes to it to stick.
 */
using Assets._Scripts.Data;
using Xunit;

namespace Game.Tests {
    public class UserDataTests : SceneTest {
        [Fact]
        public void PackProgressIsKeptPerLevelOfTheCurrentPack() {
            var data = Add<TvOsUserData>();
            data.InitPack(0, 3, 0);
            data.SetLastPlayedLevel(1);
            data.IncrementPlayedLevelAttemptCount();
            data.IncrementPlayedLevelAttemptCount();
            data.IncrementLevelDieCount();
            // The argument-free form reads last played level 1, which got two increments, while
            // level 0 got none.
            Assert.Equal(2, data.GetLevelAttemptCount());
            Assert.Equal(0, data.GetLevelAttemptCount(0));
            Assert.Equal(1, data.GetLevelDieCount(1));
            Assert.Equal(0, data.GetLevelDieCount(0));

            data.SetLevelPassedDistancePercent(1, 60, 30f);
            Assert.False(data.IsLevelPassed());
            // Reaching MaxPercent marks the level passed; the later calls, 70 at MaxPercent and
            // 40, leave both the percent and the distance of 50 in place.
            data.SetLevelPassedDistancePercent(1, AbstractUserData.MaxPercent, 50f);
            data.SetLevelPassedDistancePercent(1, AbstractUserData.MaxPercent, 70f);
            data.SetLevelPassedDistancePercent(1, 40, 20f);
            Assert.True(data.IsLevelPassed());
            Assert.Equal(AbstractUserData.MaxPercent, data.GetLevelPassedDistancePercent(1));
            Assert.Equal(50f, data.GetLevelPassedDistance());

            Assert.False(data.IsLevelUnlocked(2));
            data.SetLevelUnlocked(2);
            data.SetLevelUnlocked(1);
            Assert.True(data.IsLevelUnlocked(2));
            // Unlocking 1 after 2 does not move the last unlocked level back.
            Assert.Equal(2, data.GetPackLastUnlockLevelId());
            Assert.False(data.IsLastLevel());
            // With no argument the check uses last played level 1, which is not last; level 2 is.
            Assert.True(data.IsLastLevel(2));
            // Last played level id is 1 and the number reported is 2, one more than the id.
            Assert.Equal(2, data.GetLastPlayedLevelNumber());

            // Initing a pack again keeps its progress.
            data.InitPack(0, 3, 0);
            Assert.Equal(2, data.GetLevelAttemptCount(1));
            Assert.Equal(2, data.GetPackLastUnlockLevelId());

            // A pack never inited gets a fresh progression each call, so its writes are not kept.
            data.LastPlayedPackId = 4;
            data.IncrementPlayedLevelAttemptCount();
            Assert.Equal(0, data.GetLevelAttemptCount());
            Assert.Equal(1, data.GetPackLastUnlockLevelId());
        }

        [Fact]
        public void GotoNextPackStopsAtTheLastPack() {
            var data = Add<TvOsUserData>();
            data.PackMaxCount = 2;
            data.InitPack(0, 3, 0);
            Assert.False(data.IsLastPack());
            data.GotoNextPack();
            Assert.True(data.IsLastPack());
            // PackMaxCount of 2 makes pack 1 the last, so this second call leaves LastPlayedPackId
            // at 1.
            data.GotoNextPack();
            Assert.Equal(1, data.LastPlayedPackId);
        }

        [Fact]
        public void TutorialsAndProgressAreDeletedAndSettingsStay() {
            var data = Add<TvOsUserData>();
            data.InitPack(0, 3, 0);
            data.IncrementPlayedLevelAttemptCount();
            Assert.False(data.IsTutorialShown(AbstractUserData.Tutorial));
            data.SetLevelTutorialComplete(AbstractUserData.Tutorial);
            // Completing the same tutorial twice still reads as shown.
            data.SetLevelTutorialComplete(AbstractUserData.Tutorial);
            Assert.True(data.IsTutorialShown(AbstractUserData.Tutorial));
            Assert.True(data.IsSoundOn() && data.IsMusicOn());
            data.ChangeSoundState(false);
            data.ChangeMusicState(false);
            data.SetRatePopupShown();
            Assert.False(data.IsRatePopupCanBeShown());

            data.DeleteData();
            data.Save();
            Assert.False(data.IsTutorialShown(AbstractUserData.Tutorial));
            Assert.Equal(0, data.GetLevelAttemptCount());
            // DeleteData clears tutorials and attempt counts, while sound and music turned off
            // before it stay off.
            Assert.False(data.IsSoundOn() || data.IsMusicOn());
        }
    }
}
