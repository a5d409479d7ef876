// The start of the game: builds the Game scene and takes the player's commands, `click NAME` and
// `wait SECONDS`, printing the screen after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GameHost
{
    /// <summary>
    /// Seconds of game time per simulated frame; `wait 1` runs Mathf.RoundToInt(1 / 0.05) = 20
    /// calls of Engine.Frame(0.05).
    /// </summary>
    public const float Step = 0.05f;

    public GameHost()
    {
        // Reset comes before the scene is added and loaded, so objects and cached PlayerPrefs left
        // by an earlier host are gone and the file is read again.
        Engine.Reset();
        Engine.AddScene("Game", GameScene.Build);
        SceneManager.LoadScene("Game");
    }

    public void Command(string line)
    {
        // Splitting into at most two words keeps everything after the first space as one argument,
        // so a name with spaces stays whole; a bare `wait` or `click` gives one word and falls
        // through to the help line.
        string[] words = line.Trim().Split(' ', 2);
        if (words.Length == 2 && words[0] == "click")
            Click(words[1]);
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // For example `wait 0.12` gives 0.12 / 0.05 = 2.4, rounded to 2 frames; a wait under
            // half a step, or a negative one, runs no frame but still prints the screen.
            for (int i = Mathf.RoundToInt(seconds / Step); i > 0; i--)
                Engine.Frame(Step);
        }
        else
        {
            Console.WriteLine("Commands: click NAME, wait SECONDS");
            return;
        }
        PrintScreen();
    }

    public void PrintScreen()
    {
        // Empty Texts and a button's own label (its parent carries a Button) are left out, since
        // buttons get their own line; an image is listed only once it has a sprite, by the
        // sprite's name.
        Console.WriteLine(string.Join(" | ", Object.FindObjectsOfType<Text>()
            .Where(t => t.text != "" && t.transform.parent.gameObject.GetComponent<Button>() == null)
            .Select(t => t.gameObject.name + ": " + t.text)
            .Concat(Object.FindObjectsOfType<Image>().Where(i => i.sprite != null).Select(i => i.gameObject.name + ": " + i.sprite.name))));
        Console.WriteLine("Buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>()
            .Select(b => b.gameObject.name + (b.interactable ? "" : " (greyed)"))));
        GameManager game = Object.FindObjectOfType<GameManager>();
        DoucheManager hero = Object.FindObjectOfType<DoucheManager>();
        // Both finders see only objects active in the hierarchy, so this line is missing while the
        // Game object is hidden, as on the menu.
        if (game != null && hero != null)
            Console.WriteLine($"money {game.money} | energy {hero.energyLevel} | mass {hero.massLevel} | tan {hero.tanLevel} | look {hero.lookLevel}"
                + $" | crib {hero.pinpedCribLevel} | car {hero.carLevel} | level {hero.doucheLevel}");
    }

    private void Click(string name)
    {
        // Several buttons share a name (Restart, BackToStreet), but only active ones are found, so
        // the match is the one on screen unless two such panels show at once.
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
        if (button == null)
            Console.WriteLine(name + " is not shown");
        else if (!button.interactable)
            Console.WriteLine(name + " is greyed out");
        else
            Engine.Guard(button.onClick.Invoke);
    }
}
