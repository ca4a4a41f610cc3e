using System;
using System.IO;
using System.Linq;
using FENRIREL.JB.Managers;
using FENRIREL.JB.UI;
using FENRIREL.JB.Utils.Enums;
using UnityEngine;
using UnityEngine.UI;

// What the tests share: a prefs file of their own (removed with the scene after each test), typed commands, and a look at the game's state.
public abstract class SceneTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(prefs);
    }

    protected static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Host.Execute));
    }

    protected static GameObject Obj(string name)
    {
        return Engine.Find(name);
    }

    protected static float Stat(JBAttributeType type)
    {
        return JBPlayerManager.Instance.GetPlayerStat(type);
    }

    // The sound manager's sources: the looping one plays the music, the other the effects.
    protected static AudioSource Audio(bool music)
    {
        return SoundManager.Instance.GetComponents<AudioSource>().Single(a => a.loop == music);
    }

    // The texts of the popup while it shows, else null.
    protected static string Popup()
    {
        JBPopupUI popup = UnityEngine.Object.FindObjectOfType<JBPopupUI>();
        string texts = popup == null ? string.Empty : string.Join("|", popup.GetComponentsInChildren<Text>().Select(t => t.text).Where(t => t != string.Empty));
        return texts == string.Empty ? null : texts;
    }
}
