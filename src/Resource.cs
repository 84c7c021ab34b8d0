/*
 * Static helpers that load an asset by path from a Unity Resources folder, cast it to the
 * requested type, and log an error naming the path if the result is null. The constants list the
 * asset paths the menu loads, which Menu passes as matching string literals.
 */
using UnityEngine;

public class Resource
{

    //MENU
    public const string SKIN_HOLO_PATH = "Holographic/Menu";
    public const string SKIN_LEVELS_PATH = "Holographic/Menu2";
    public const string MENU_WINDOW_PATH = "GUI/menuWin";
    public const string MENU_ICON_PATH = "GUI/menuIcon";
    public const string MENU_CLICK_AUDIO = "GUI/computer_click";
    public const string MENU_BACKGROUND = "MENU/background";
    public const string MENU_FOLDER = "MENU/";
    public const string ARROW_NEXT = "GUI/arrow_next";
    public const string ARROW_BACK = "GUI/arrow_back";
    public const string LOCKED = "MENU/locked";
    public const string NO_STARS = "GUI/stars0";
    public const string STAR_1 = "GUI/stars1";
    public const string STAR_2 = "GUI/stars2";
    public const string STAR_3 = "GUI/stars3";
    public const string BUTTON = "MENU/button";
    public const string ORB = "GUI/orb";
    //MENU

    //GOOGLE PLAY
    public const string GOOGLE_PLAY_LOGIN = "GUI/playLogin";
    public const string GOOGLE_PLAY_LOGOUT = "GUI/playLogout";
    public const string GOOGLE_PLAY_CONNECTING = "GUI/playConnect";
    //GOOGLE PLAY


    public static GameObject loadObject(string path)
    {
        // The as cast gives null both when nothing exists at the path and when the asset there is
        // of another type; in both cases it logs and returns null.
        GameObject o = Resources.Load(path) as GameObject;

        if (o == null)
        {
            Debug.LogError("Error LOADING object " + path);
        }

        // Callers get null on failure and must check it themselves.
        return o;
    }

    /// <summary>
    /// Same pattern for audio clips; Menu uses it for the click sound.
    /// </summary>
    public static AudioClip loadAudio(string path)
    {
        AudioClip audio = Resources.Load(path) as AudioClip;

        if (audio == null)
        {
            Debug.LogError("Error LOADING audio " + path);
        }

        return audio;
    }

    /// <summary>
    /// Menu also calls this during drawing for level screenshots, so a missing one logs on every
    /// call.
    /// </summary>
    public static Texture2D loadTexture(string path)
    {

        Texture2D texture = Resources.Load(path) as Texture2D;

        if (texture == null)
        {
            Debug.LogError("Error LOADING texture " + path);
        }

        return texture;

    }

    public static Font loadFont(string path)
    {
        Font font = Resources.Load(path) as Font;

        if (font == null)
        {
            Debug.LogError("Error LOADING font " + path);
        }

        return font;


    }

    public static GUISkin loadSkin(string path)
    {
        GUISkin skin = Resources.Load(path) as GUISkin;

        if (skin == null)
        {
            Debug.LogError("Error LOADING skin " + path);
        }

        return skin;

    }

}
