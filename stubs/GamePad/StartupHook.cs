// Stand-in for an Xbox controller, for a game started by hand: with DOTNET_STARTUP_HOOKS naming this
// assembly, it plugs the virtual pad in before the game starts and steers it from standard input.
using System;
using System.Globalization;
using System.Threading;
using Marble_Puzzle.Stubs;

/// <summary>
/// Reads one command a line: stick X Y, press A|B|Back|Start, release A|B|Back|Start, wait MS.
/// </summary>
internal class StartupHook
{
    public static void Initialize()
    {
        VirtualGamePad.PlugIn();

        new Thread(ReadCommands) { IsBackground = true }.Start();
    }

    static void ReadCommands()
    {
        string line;

        while ((line = Console.In.ReadLine()) != null)
        {
            if (!RunCommand(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                Console.Error.WriteLine("pad: cannot read \"" + line + "\", skipped");
        }
    }

    static bool RunCommand(string[] words)
    {
        float x, y;
        int milliseconds;
        PadButton button;

        if (words.Length == 3 && words[0] == "stick" &&
            float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) &&
            float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            VirtualGamePad.HoldStick(x, y);
        else if (words.Length == 2 && words[0] == "press" && TryParseButton(words[1], out button))
            VirtualGamePad.Press(button);
        else if (words.Length == 2 && words[0] == "release" && TryParseButton(words[1], out button))
            VirtualGamePad.Release(button);
        else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out milliseconds) && milliseconds >= 0)
            Thread.Sleep(milliseconds);
        else
            return false;

        return true;
    }

    static bool TryParseButton(string word, out PadButton button)
    {
        return Enum.TryParse(word, out button) && Enum.GetName(button) == word;
    }
}
