/*
 * Runs whole host sessions from a string of typed commands and checks the printed text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start as `dotnet run --project example` runs it: typed commands on standard input, what it prints on standard output.
public class HostTests : SceneTest
{
    /// <summary>
    /// Console.Out is restored in finally, so a failing session cannot leave later output captured.
    /// </summary>
    private string Session(string commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Host.Start(null, prefs);
            Program.Run(new StringReader(commands));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void TypedCommandsPrintAndTheGameIsKeptAfterRestart()
    {
        // Touching the coin takes the count from 100 to 101, and the unknown command "nonsense"
        // prints the command list.
        string first = Session("click MainMenu SetActive false\nclick CharacterSelection SetActive true\nshow CharacterSelection\n"
            + "click CharacterSelection OnPlayButtonClicked\nclick StageSelection OnPlayButtonClicked\nwait 4\ntouch Player Coin\nshow HUD\nnonsense\n");
        Assert.Contains("CharacterSelection/coinsText: 100", first);
        Assert.Contains("HUD/coinsText: 101", first);
        Assert.Contains("commands: click", first);

        // A new session with the same prefs still shows 101 coins, and the show typed after quit
        // adds no scene text.
        string second = Session("click MainMenu OnPlayButtonClicked\nwait 4\nshow HUD\nquit\nshow\n");
        Assert.Contains("HUD/coinsText: 101", second);
        Assert.DoesNotContain("scene ", second);
    }
}
