/*
 * Wires a BoostPanel by hand with four switch sprites, a total label and a SwitchClick for switch
 * 1. After one frame the total reads 700, and one OnClick turns switch 1 off, leaves switch 2 on
 * and drops the total to 500, a 200 difference.
 */
using Xunit;

public class BoostPanelTests : TestScene
{
	[Fact]
	public void SwitchClickTurnsItsSwitchOffAndLowersTheTotal()
	{
		Add<MusicManager>("MusicManager");
		BoostPanel panel = Add<BoostPanel>("BoostPanel");
		panel.switch1 = Add<UISprite>("switch1", panel.gameObject);
		panel.switch2 = Add<UISprite>("switch2", panel.gameObject);
		panel.switch3 = Add<UISprite>("switch3", panel.gameObject);
		panel.switch4 = Add<UISprite>("switch4", panel.gameObject);
		panel.totalPriceLabel = Add<UILabel>("total", panel.gameObject);
		SwitchClick click = Add<SwitchClick>("SwitchClick1", panel.gameObject);
		click.index = 1;
		UnityEngine.Engine.Frame();
		Assert.Equal("700", panel.totalPriceLabel.text);

		click.gameObject.SendMessage("OnClick");

		Assert.Equal("switchOff", panel.switch1.spriteName);
		Assert.Equal("switchOn", panel.switch2.spriteName);
		Assert.Equal("500", panel.totalPriceLabel.text);
	}
}
