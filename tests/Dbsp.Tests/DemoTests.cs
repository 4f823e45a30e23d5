/*
 * Runs the TrainingDemo, GameDemo and Inventory levels through Game.Start with the test's data
 * folder. It checks them through clicks, typed text, drawn strokes, taps and the shown screen.
 */
using System.IO;
using Xunit;

public class DemoTests
{
	static void Start(Play play, string level)
	{
		Game.Start(new Settings { DataFolder = play.Folder, Level = level });
		Game.Wait(0.1f);
	}

	[Fact]
	public void AStrokeRecordedAndCreatedInTheEditorIsRecognisedAfterAReload()
	{
		// Seven x, y points make one stroke. Drawn between Record and Stop, it shows as the
		// direction array 252, is stored as ZED 252, and is recognised as ZED once GameDemo starts
		// on the same data folder.
		float[] z = { 400, 400, 500, 400, 600, 400, 500, 300, 400, 200, 500, 200, 600, 200 };
		using (Play play = new Play())
		{
			Start(play, "TrainingDemo");
			Game.Draw(new[] { z[0], z[1] });
			DemoLevels.Click("Record");
			Game.Draw(z);
			DemoLevels.Click("Stop");
			Assert.Contains("Recorded Direction Array:\n  252\n", Game.Show(null));
			DemoLevels.Click("_");
			DemoLevels.Type("ZED");
			DemoLevels.Click("Create");
			Assert.Contains("[+] ZED [X]", Game.Show(null));
			Assert.EndsWith("ZED 252\n", File.ReadAllText(Path.Combine(play.Folder, "DemoGestures.txt")));

			Start(play, "GameDemo");
			Game.Draw(z);
			Assert.Contains("Gesture:ZED", Game.Show(null));
		}
	}

	[Fact]
	public void TextThatIsNoNumberInTheMaxCostFieldKeepsTheCostAndTheEditor()
	{
		using (Play play = new Play())
		{
			Start(play, "TrainingDemo");
			DemoLevels.Click("5");
			DemoLevels.Type("a");
			// Typing a letter into the cost field leaves the editor showing, and after a frame the
			// field still reads 5_.
			Assert.Contains("[Record", Game.Show(null));
			Game.Step();
			Assert.Contains("Max Cost to match gesture:\n  [5_]", Game.Show(null));
		}
	}

	[Fact]
	public void EquipItemsEquipsTheKnownIdsAndLogsTheUnknownOne()
	{
		using (Play play = new Play())
		{
			Start(play, "Inventory");
			string character = Game.Show("Character");
			Assert.Contains(" Sword lv", character);
			Assert.Contains(" Buckler lv", character);
			Assert.Contains("Body \"\"", character);
			Assert.Contains("Can't resolve the item ID of 9", play.Output);
		}
	}

	[Fact]
	public void ATapTakesASlotsItemIntoTheHandAndATapOnASlotOfItsKindPutsItThere()
	{
		using (Play play = new Play())
		{
			Start(play, "Inventory");
			Game.Tap("Character/Weapon");
			Assert.Contains("Weapon \"\"", Game.Show("Character"));
			// The sword stays in the hand after a tap on the shield slot and is placed only by the
			// tap on the weapon slot.
			Game.Tap("Stash/Shield");
			Assert.Contains(" Sword lv", Game.Show("Hand"));
			Game.Tap("Stash/Weapon");
			Assert.Contains(" Sword lv", Game.Show("Stash/Weapon"));
			Assert.Contains("Hand \"\"", Game.Show("Hand"));
		}
	}
}
