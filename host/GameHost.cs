// Does Unity's part for the scene GameData.gameSceneName, and no more: makes the game's object,
// gives each public Texture2D field a blank placeholder named after the field (the scene's art),
// sends Awake and Start, then runs frames (Update, OnGUI) on a game clock. Reads lines from
// standard input: "click X Y" (the mouse released there, in 800x600 pixels), "wait MS" (run that
// much game time) and "show" (print the last frame and the sounds started since the last show).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public class GameHost
{
    public const double FRAME_MS = 20.0;

    private readonly MonoBehaviour m_pGame;
    private long m_iFrames;

    private GameHost(MonoBehaviour game)
    {
        m_pGame = game;
    }

    public MonoBehaviour Game
    {
        get { return m_pGame; }
    }

    public static GameHost Load<T>() where T : MonoBehaviour, new()
    {
        Screen.width = 800;
        Screen.height = 600;
        Time.time = 0.0f;

        T game = new GameObject(GameData.gameSceneName).AddComponent<T>();

        foreach( FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance) )
        {
            if( field.FieldType == typeof(Texture2D) )
            {
                field.SetValue(game, new Texture2D(1024, 1024) { name = field.Name });
            }
        }

        GameHost host = new GameHost(game);
        host.Send("Awake");
        host.Send("Start");
        host.Frame();
        return host;
    }

    private void Send(string message)
    {
        MethodInfo method = m_pGame.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
        method?.Invoke(m_pGame, null);
    }

    public void Frame()
    {
        ++m_iFrames;
        Time.time = (float)(m_iFrames * FRAME_MS / 1000.0);
        Recorder.frame.Clear();
        Send("Update");
        Send("OnGUI");
        Input.mouseButtonReleased = false;
    }

    public void Wait(double ms)
    {
        for( double waited = 0.0; waited < ms; waited += FRAME_MS )
        {
            Frame();
        }
    }

    // The mouse moves to (x, y) in 800x600 pixels from the top left and is released there.
    public void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x * Screen.width / 800.0f, Screen.height - y * Screen.height / 600.0f, 0.0f);
        Input.mouseButtonReleased = true;
        Frame();
    }

    public string Show()
    {
        StringBuilder text = new StringBuilder("frame at " + (m_iFrames * FRAME_MS).ToString(CultureInfo.InvariantCulture) + " ms\n");

        foreach( Drawn drawn in Recorder.frame )
        {
            text.Append(drawn).Append('\n');
        }
        foreach( string sound in Recorder.soundsStarted )
        {
            text.Append("sound started \"").Append(sound).Append("\"\n");
        }
        foreach( AudioSource source in Recorder.sources )
        {
            if( source.isPlaying && source.loop )
            {
                text.Append("music playing \"").Append(source.clip.name).Append("\" volume ").Append(source.volume.ToString("0.##", CultureInfo.InvariantCulture)).Append('\n');
            }
        }

        Recorder.soundsStarted.Clear();
        return text.ToString();
    }

    public bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

        if( words.Length == 3 && words[0] == "click" )
        {
            Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
        }
        else if( words.Length == 2 && words[0] == "wait" )
        {
            Wait(double.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if( words.Length == 1 && words[0] == "show" )
        {
            Console.Write(Show());
        }
        else
        {
            return words.Length == 0;
        }
        return true;
    }

    public static void Main()
    {
        GameHost host = Load<AliceSlotGame>();
        string line;

        while( (line = Console.ReadLine()) != null )
        {
            if( !host.Run(line) )
            {
                Console.WriteLine("unknown: " + line + " (click X Y, wait MS or show)");
            }
        }
    }
}
