/*
 * Checks DataBean's best times through the host: a time set for a level is written under a
 * reztime- key and read back, an older rezult key still supplies a shown time, and -1 means none
 * is stored.
 */
using UnityEngine;
using Xunit;
using static Host;

public class BestTimeTests {

	[Fact]
	public void BestTimesAreStoredPerLevelNameWithTheOlderKeyReadAsAFallback () {
		Assert.Contains ("Level5/Result (0, 0) \"40 s\"", Play ("pref reztime-easy3 30\npref rezult1-2 40\n" + Pack1 + "screen\n"));
		DataBean.Instance.setLevelTime (2, 3, 33);
		Assert.Equal (33, PlayerPrefs.GetInt ("reztime-easy5"));
		Assert.Equal (33, DataBean.Instance.getLevelTime (2, 3));
		Assert.Equal (-1, DataBean.Instance.getLevelTime (2, 4));
		Assert.Equal (40, DataBean.Instance.getLevelTime (1, 5));
	}
}
