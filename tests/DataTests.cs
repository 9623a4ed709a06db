using System;
using javax.microedition.lcdui;
using Xunit;

// The game's tests share its static state (Toolkit, GameEngine, VisualEngine), so none run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
	[Fact]
	public void LoadingReachesTheFirstScreenWithEveryPackAndText()
	{
		GameRun.Play(FirstScreen);
	}

	static System.Collections.IEnumerable FirstScreen(GameRun g)
	{
		foreach (object o in g.Until(() => ElneNia.smGameState == 1)) yield return o;
		// No demo URL and one language: the first screen is the sound query, menu 1
		Assert.Equal(1, ElneNia.smGameState); // GS_MENU
		Assert.Equal(1, ElneNia.smCurrentMenu);
		Assert.Single(Toolkit.getLanguageDescriptions());
		Assert.Equal("T303", (string)Toolkit.getText(303));

		// Every pack the game names is there; the in-game sprites and the palettes came in
		for (int f = 1; f <= 5; f++)
			Assert.True(Toolkit.loadFile("r" + f));
		Assert.NotNull(VisualEngine.sm_rectFontLarge.getCurrentAnimationData());
		Assert.Equal(32, SpriteObject.getImage(ResourceIDsVars.IMG_SOUND_ICON, 0, 1).getWidth());

		// The first screen draws its frame corners, icon and image-font text
		Image image = Image.createImage(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
		g.doDraw(image.getGraphics());
		int[] rgb = new int[image.getWidth() * image.getHeight()];
		image.getRGB(rgb, 0, image.getWidth(), 0, 0, image.getWidth(), image.getHeight());
		Assert.Contains(unchecked((int)0xFF005080), rgb);
		Assert.Contains(unchecked((int)0xFF102030), rgb);
	}
}
