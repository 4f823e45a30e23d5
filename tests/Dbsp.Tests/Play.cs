using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, on a fresh data folder, and keeps what it prints.
public class Play : IDisposable
{
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "dbsp-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	public Play() { Console.SetOut(output); Billing.AnswerPaid(false); }

	public string Output { get { return output.ToString(); } }
	public static DbsCommonData Data { get { return DbsCommonData.GetInstance(); } }
	public static DbsSceneMng Scenes { get { return DbsSceneMng.GetInstance(); } }
	public static DbsMessageWindow Window { get { return Scenes.MessageWindow.GetComponent<DbsMessageWindow>(); } }
	public string SaveFile { get { return Path.Combine(Folder, "dbsp.dat"); } }

	public void Start(string server = null, float[] location = null)
	{
		Settings settings = new Settings { DataFolder = Folder, Location = location };
		if (server != null) settings.Server = server;
		Game.Start(settings);
	}

	public void ToTitle(string server = null, float[] location = null) { Start(server, location); Game.Wait(12); }

	// Title -> download -> (daily senzu) -> stage select, with the first help closed.
	public void ToStage(float[] location = null, string server = null)
	{
		ToTitle(server, location);
		Game.Tap("TitleScene/StartButton");
		Game.Wait(5);
		if (Scenes.NowScene == DbsSceneMng.SCENE_MODE.SCENE_GETSENZ) { Game.Tap("GetSenzScene"); Game.Wait(2); }
		while (Scenes.MessageWindowFlg) Game.Tap("MessageWindow");
	}

	// Saves a change to the data, then starts again on stage select with it loaded.
	public void StartWith(Action<DbsCommonData> change, float[] location = null)
	{
		ToTitle(null, location);
		change(Data);
		Data.Save();
		ToStage(location);
	}

	// From stage select: the first stage's (or the given centred stage's) quest list, a tap on one
	// of its quests, then the battle to the end of its prologue.
	public void ToBattle(string questButton = "QuestButton(Clone)", string stageButton = "StageButton(Clone)#0")
	{
		Game.Tap(stageButton);
		Game.Wait(1);
		Game.Tap(questButton);
		Game.Wait(12);
	}
	public static DbsBattleManager Manager { get { return GameObject.Find("BattleManager").GetComponent<DbsBattleManager>(); } }
	public static DbsActorController Player { get { return Manager.playerActor.GetComponent<DbsActorController>(); } }
	public static DbsActorController Enemy { get { return Manager.enemyActor.GetComponent<DbsActorController>(); } }
	public static float Hp(DbsActorController actor) { return (float)Math.Round(actor.tairyokuslider.sliderValue * actor.actordata.Hp); }

	// From stage select: quest 1-1 after its prologue, with the enemy held still unless a test
	// lets it think.
	public void Fight()
	{
		Game.Tap("StageButton(Clone)#0");
		Game.Wait(1);
		Game.Tap("QuestButton(Clone)");
		Game.Wait(2);
		Enemy.thinking = false;
		Game.Wait(3);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Runtime.Reset();
		Directory.Delete(Folder, true);
	}
}
