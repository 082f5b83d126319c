using Xunit;

public class GameTests {
	[Fact]
	public void StartLeavesTheTitleForPlayWithTheMainBgm() {
		Play play = new Play();
		Assert.Contains("state: NONE", play.Do("show"));
		string shown = play.Do("click BtnStart", "wait 0.5", "show");
		Assert.Contains("state: START", shown);
		Assert.Contains("panels: \n", shown);
		shown = play.Do("wait 0.6", "show");
		Assert.Contains("state: PLAY", shown);
		Assert.Contains("bgm: bgm_main volume 1", shown);
	}
}
