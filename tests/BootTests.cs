/*
 * Checks a cold start and a warm restart through TestGame.Boot. The first boot must load the rank
 * and statue tables, write a save and land on the logo screen. A boot with keepSave must read back
 * into UserData the values stored by SaveAllUserData, and then route to training.
 */
using Xunit;

public class BootTests
{
    // The start loads the tables, creates a save, and runs the first flow; a restart
    // reads the save back into UserData.
    [Fact]
    public void BootCreatesSaveThenRestartLoadsIt()
    {
        TestGame.Boot();
        // Rank 6 coming back with rankID 6, and statue 19 being found, show that the boot loaded
        // both tables.
        Assert.Equal(6, SingletonBehaviour<RankManager>.Instance.GetData(6).rankID);
        Assert.NotNull(SingletonBehaviour<BuddhaDataManager>.Instance.GetData(19));
        Assert.True(SingletonBehaviour<SaveDataManager>.Instance.HasSaveData());
        Assert.Equal("UI_Logo", TestGame.Screen().name);

        UserData.IsOpeningAlreadyShowed = true;
        UserData.NowRank = 3;
        UserData.TotalVirtueQuantity = 1234f;
        UserData.NowStoryMajorID = 3;
        UserData.NowStoryMinorID = 6;
        UserData.NowStoryPageID = 2;
        UserData.lastGetStatueMaterialID = 1;
        // keepSave keeps this save, so the second boot reads these values back instead of starting
        // from a fresh one.
        UserData.SaveAllUserData();
        TestGame.Boot(keepSave: true);
        Assert.Equal(3, UserData.NowRank);
        Assert.Equal(1234f, UserData.TotalVirtueQuantity);
        Assert.Equal(new[] { 3, 6, 2, 1 }, new[] { UserData.NowStoryMajorID, UserData.NowStoryMinorID, UserData.NowStoryPageID, UserData.lastGetStatueMaterialID });
        Assert.Equal("UI_Training", TestGame.Screen().name);
    }
}
