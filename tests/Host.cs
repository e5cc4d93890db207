using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Loads the game's scene afresh, with empty PlayerPrefs, as the start does.</summary>
public static class Host {
	public static void Load () {
		PlayerPrefs.DeleteAll ();
		Restart ();
	}

	/// <summary>A new launch on the same PlayerPrefs.</summary>
	public static void Restart () {
		UnityEngine.SceneManagement.SceneManager.activeBuildIndex = 1;
		UnityEngine.Advertisements.Advertisement.nextResult = UnityEngine.Advertisements.ShowResult.Finished;
		UnityEngine.Purchasing.Store.paysForTests = false;
		GameScene.Load ();
	}

	public static T Find<T> () where T : Component {
		return GameScene.Find<T> ();
	}

	public static SaveState State { get { return SaveManager.Instance.state; } }
}
