using Xunit;

public class GameTests
{
	[Fact]
	public void Smoke()
	{
		using (Play p = new Play()) {
			p.Do("tap btnStart", "wait 1");
			Assert.Contains("zero_game_bgm", p.Said());
		}
	}
}
