/*
 * Restarts the program on one save folder to check that saved data is loaded and that each kept
 * object exists only once after the log-in scene loads again.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LogInMakesEachKeptObjectOnceAndTakesTheSavedData()
	{
		string folder = Play.NewFolder();
		Play.Start(folder);
		PlayerPrefs.SetInt("level", 3);
		PlayerPrefs.SetInt("nGems", 77);
		PlayerPrefs.Save();

		// A second start on the same folder reads the values saved above.
		Play.Start(folder);
		Play.Wait(0.1f);
		Assert.Equal(3, MasterDataSaver.level);
		Assert.Equal(77, MasterDataSaver.nGems);

		// Reloading the log-in scene must not duplicate the objects kept across scenes.
		Application.LoadLevel("logIn");
		Play.Wait(0.2f);
		Play.InScene("logIn");
		Assert.Single(Play.All<masterSdkClass>());
		Assert.Single(Play.All<MasterDataSaver>());
		Assert.Single(Play.All<socialMediaManager>());
		Assert.Single(Play.All<storyDataHandler>());
		Assert.Single(Play.All<simulatorScript>());
		Assert.Same(Play.All<MasterDataSaver>()[0], MasterDataSaver.univesalMasterDataSaverObj);
	}
}
