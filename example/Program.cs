using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: loads the level, then runs frames from typed lines and prints what a player would see.
Level.Start(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
string line;
while((line = Console.ReadLine()) != null) {
	line = line.Trim();
	if(int.TryParse(line, out int frames) && frames >= 0) {
		for(int i = 0; i < frames; i++) {
			Engine.Frame();
		}
	}
	else if(line == "tap") {
		Engine.Frame(true);
	}
	else if(line == "restart" && Level.Score.restart.gameObject.activeInHierarchy) {
		// The button's handlers, then the frame in which it is clicked.
		Level.Score.RestartGame();
		Level.Score.restart.GetComponent<Restart>().ClickRestart();
		Engine.Frame();
	}
	else if(line == "restart") {
		Console.WriteLine("The restart button is not shown.");
	}
	else {
		Console.WriteLine("Type a number of frames to let pass, tap, or restart.");
	}

	Score score = Level.Score;
	Text tapToPlay = Level.Camera.TTPText;
	IEnumerable<string> texts = new[] { score.text, tapToPlay.GetComponent<Text>() == tapToPlay ? tapToPlay : null, score.gameOverText, score.gameOverScoreText, score.gameOverHighScoreText }
		.Where(text => text != null && !string.IsNullOrEmpty(text.text)).Select(text => text.text);
	Console.WriteLine("frame " + Engine.frameCount + " | " + string.Join(" | ", texts) + (score.restart.gameObject.activeInHierarchy ? " | [Restart]" : "")
		+ " | player " + score.Player.transform.position + " | camera " + Level.Camera.transform.position);
}
