/*
 * Checks a first launch: after five frames the Intro scene is active, saved data is seeded and the
 * coin key exists, and a restart raises the session counter from one to two.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
	[Fact]
	public void Boot_prepares_saved_data_counts_the_session_and_opens_Intro()
	{
		TestGame game = new TestGame().Run("frames 5");

		Assert.Equal("Intro", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("SessionCounter"));
		Assert.Equal(1, PlayerPrefs.GetInt("islevelunlocked_License_1_50"));
		Assert.False(PlayerPrefs.HasKey("islevelunlocked_License_1_51"));
		Assert.True(PlayerPrefs.HasKey("coinbalance"));

		game.Restart().Run("frames 1");
		Assert.Equal(2, PlayerPrefs.GetInt("SessionCounter"));
	}
}
