/*
 * Builds the play scene from hard-coded level data. Each level is a list of entries naming a
 * prefab kind with a position and rotation. InitMap collects all nine lists, picks the one chosen
 * in the menu and instantiates its objects. It also keeps the unlocked and selected level indexes
 * in PlayerPrefs, advancing them when a level is passed, and provides the scene-loading buttons
 * for replaying and returning to the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum nameObject
{
    STAR,
    BALL,
    GOAL,
    BLOCK,
    PLAYER
}

/// <summary>
/// One object to place: which prefab, where, and its Euler rotation in degrees.
/// </summary>
public class info
{
    public nameObject name;
    public Vector3 Position;
    public Vector3 Rotation;

    public info(nameObject name, Vector3 pos, Vector3 ro)
    {
        this.name = name;
        Position = pos;
        Rotation = ro;
    }

    /// <summary>
    /// Leaves Rotation at Vector3.zero, so the object is placed unrotated.
    /// </summary>
    public info(nameObject name, Vector3 pos)
    {
        this.name = name;
        Position = pos;
    }
}

public class creatMap : MonoBehaviour
{
    public static creatMap creat;
    /// <summary>
    /// The outer index is the zero-based level number; each inner list is one level's layout.
    /// </summary>
    public List<List<info>> listInfo;
    private int lv;
    private int nowlv;
    public GameObject star;
    public GameObject player;
    public GameObject goal;
    public GameObject wall;
    public Text txtLv;

    // Use this for initialization
    private void Awake()
    {
        InitMap();
    }

    private void InitMap()
    {
        if (creat == null)
        {
            creat = this;
        }

        listInfo = new List<List<info>>();
        // Every map has three stars, one player and one goal, so at most three gems can be counted
        // in a round.
        listInfo.Add(Map1());
        listInfo.Add(Map2());
        listInfo.Add(Map3());
        listInfo.Add(Map4());
        listInfo.Add(Map5());
        listInfo.Add(Map6());
        listInfo.Add(Map7());
        listInfo.Add(Map8());
        listInfo.Add(Map9());

        lv = PlayerPrefs.GetInt("lv");
        // Capped at the last defined level, so with nine maps a stored 12 becomes 8.
        lv = Mathf.Clamp(lv, 0, listInfo.Count - 1);

        nowlv = PlayerPrefs.GetInt("nowlv");
        // The selected level may not pass the unlocked one: with lv 3, a stored nowlv of 5 becomes
        // 3.
        nowlv = Mathf.Clamp(nowlv, 0, lv);

        txtLv.text = "Level " + (nowlv + 1);
        // Objects appear in list order, and each object's Awake runs during its own Instantiate.
        InstanceObject(listInfo[nowlv]);
    }

    private void InstanceObject(List<info> obj)
    {
        // BALL entries have no branch here and are skipped.
        foreach (info i in obj)
        {
            if (i.name == nameObject.STAR)
            {
                // Quaternion.Euler turns the stored degrees into a rotation, so (0, 0, 90) turns a
                // block a quarter turn about the z axis.
                Instantiate(star, i.Position, Quaternion.Euler(i.Rotation));
            }
            else if (i.name == nameObject.PLAYER)
            {
                Instantiate(player, i.Position, Quaternion.Euler(i.Rotation));
            }
            else if (i.name == nameObject.GOAL)
            {
                Instantiate(goal, i.Position, Quaternion.Euler(i.Rotation));
            }
            else if (i.name == nameObject.BLOCK)
            {
                Instantiate(wall, i.Position, Quaternion.Euler(i.Rotation));
            }
        }
    }

    public void NextLevel()
    {
        // When the newest unlocked level is passed, the next one is unlocked.
        if (nowlv == lv)
        {
            lv++;
            nowlv++;
            PlayerPrefs.SetInt("lv", lv);
            PlayerPrefs.SetInt("nowlv", nowlv);
        }

        // Trace with lv 2 and nowlv 2: lv becomes 3 and nowlv becomes 3, then 4, and InitMap
        // clamps 4 back to 3 on reload. With nowlv 1 and lv 3, only this step runs, giving 2. On
        // the last map, lv rises to 9 and InitMap caps both values at 8.
        nowlv++;
        PlayerPrefs.SetInt("nowlv", nowlv);
        // Reloading the play scene reruns InitMap, which reads the keys just saved.
        Application.LoadLevel("GamePlay");
    }

    public void RePlay()
    {
        // InitMap runs again with the same saved nowlv, so the level restarts.
        Application.LoadLevel("GamePlay");
    }

    public void BackToMenu()
    {
        Application.LoadLevel("StartGame");
    }

    /// <summary>
    /// First level: three stars lie in a row along y = 0 between the player at x = -3.8 and the
    /// goal at x = 4.
    /// </summary>
    private List<info> Map1()
    {
        List<info> l = new List<info>();

        info i1 = new info(nameObject.STAR, new Vector3(0f, 0f, 0f));
        info i2 = new info(nameObject.STAR, new Vector3(-1.8f, 0f, 0f));
        info i3 = new info(nameObject.STAR, new Vector3(2.1f, 0f, 0f));
        info i4 = new info(nameObject.PLAYER, new Vector3(-3.8f, 0f, 0f));
        info i5 = new info(nameObject.GOAL, new Vector3(4f, 0f, 0f));

        l.Add(i1);
        l.Add(i2);
        l.Add(i3);
        l.Add(i4);
        l.Add(i5);

        return l;
    }

    /// <summary>
    /// Same row as Map1, but the player starts at x = -2 with one star behind it at x = -4.
    /// </summary>
    private List<info> Map2()
    {
        List<info> l = new List<info>();

        info i1 = new info(nameObject.STAR, new Vector3(0f, 0f, 0f));
        info i2 = new info(nameObject.STAR, new Vector3(-4f, 0f, 0f));
        info i3 = new info(nameObject.STAR, new Vector3(2.1f, 0f, 0f));
        info i4 = new info(nameObject.PLAYER, new Vector3(-2f, 0f, 0f));
        info i5 = new info(nameObject.GOAL, new Vector3(4f, 0f, 0f));

        l.Add(i1);
        l.Add(i2);
        l.Add(i3);
        l.Add(i4);
        l.Add(i5);

        return l;
    }

    /// <summary>
    /// Stars form a diagonal from upper left down toward the goal on the right; the player and goal
    /// both sit low.
    /// </summary>
    private List<info> Map3()
    {
        List<info> l = new List<info>();

        info i1 = new info(nameObject.STAR, new Vector3(-0.7f, 2.3f, 0f));
        info i2 = new info(nameObject.STAR, new Vector3(0.7f, 1f, 0f));
        info i3 = new info(nameObject.STAR, new Vector3(2.2f, -0.2f, 0f));
        info i4 = new info(nameObject.PLAYER, new Vector3(-3.1f, -1.8f, 0f));
        info i5 = new info(nameObject.GOAL, new Vector3(3.8f, -1.5f, 0f));

        l.Add(i1);
        l.Add(i2);
        l.Add(i3);
        l.Add(i4);
        l.Add(i5);

        return l;
    }

    /// <summary>
    /// First level with a block, placed at (2.8, 0) among the right-hand stars; the goal sits near
    /// the center.
    /// </summary>
    private List<info> Map4()
    {
        List<info> l = new List<info>();

        info i1 = new info(nameObject.STAR, new Vector3(1.1f, 2.4f, 0f));
        info i2 = new info(nameObject.STAR, new Vector3(4.5f, 0.7f, 0f));
        info i3 = new info(nameObject.STAR, new Vector3(2.7f, -2.3f, 0f));
        info i4 = new info(nameObject.PLAYER, new Vector3(-3.1f, -1.8f, 0f));
        info i5 = new info(nameObject.GOAL, new Vector3(0.4f, -0.9f, 0f));
        info i6 = new info(nameObject.BLOCK, new Vector3(2.8f, 0f, 0f));

        // Entries are added with the block second; order only changes the instantiation sequence.
        l.Add(i1);
        l.Add(i6);
        l.Add(i2);
        l.Add(i3);
        l.Add(i4);
        l.Add(i5);

        return l;
    }

    /// <summary>
    /// Same block as Map4, with the goal low on the left, near the player's side.
    /// </summary>
    private List<info> Map5()
    {
        List<info> l = new List<info>();

        info i1 = new info(nameObject.STAR, new Vector3(-1.9f, 0.1f, 0f));
        info i2 = new info(nameObject.STAR, new Vector3(1.3f, 1f, 0f));
        info i3 = new info(nameObject.STAR, new Vector3(2.7f, -2.3f, 0f));
        info i4 = new info(nameObject.PLAYER, new Vector3(-4.5f, -1.5f, 0f));
        info i5 = new info(nameObject.GOAL, new Vector3(-1.8f, -2.1f, 0f));
        info i6 = new info(nameObject.BLOCK, new Vector3(2.8f, 0f, 0f));

        l.Add(i1);
        l.Add(i6);
        l.Add(i2);
        l.Add(i3);
        l.Add(i4);
        l.Add(i5);

        return l;
    }

    private List<info> Map6()
    {
        List<info> l = new List<info>();

        info i1 = new info(nameObject.STAR, new Vector3(-0.7f, 1f, 0f));
        info i2 = new info(nameObject.STAR, new Vector3(3.2f, -0.6f, 0f));
        info i3 = new info(nameObject.STAR, new Vector3(0f, -2f, 0f));
        info i4 = new info(nameObject.PLAYER, new Vector3(-4.5f, -1.5f, 0f));
        info i5 = new info(nameObject.GOAL, new Vector3(3.2f, 1.4f, 0f));
        // Both blocks are turned 90 degrees about z.
        info i6 = new info(nameObject.BLOCK, new Vector3(-0.7f, 0f, 0f), new Vector3(0f, 0f, 90f));
        info i7 = new info(nameObject.BLOCK, new Vector3(3.3f, -1.82f, 0f), new Vector3(0f, 0f, 90f));

        l.Add(i1);
        l.Add(i6);
        l.Add(i7);
        l.Add(i2);
        l.Add(i3);
        l.Add(i4);
        l.Add(i5);

        return l;
    }

    private List<info> Map7()
    {
        List<info> l = new List<info>();

        info i1 = new info(nameObject.STAR, new Vector3(-1.8f, 2.1f, 0f));
        info i2 = new info(nameObject.STAR, new Vector3(1f, 0.9f, 0f));
        info i3 = new info(nameObject.STAR, new Vector3(1.2f, -1.5f, 0f));
        info i4 = new info(nameObject.PLAYER, new Vector3(-3.8f, -0.2f, 0f));
        info i5 = new info(nameObject.GOAL, new Vector3(3.7f, 0.4f, 0f));
        info i6 = new info(nameObject.BLOCK, new Vector3(-1.8f, 0f, 0f));
        // Shares the position of Map6's second block but stays unrotated.
        info i7 = new info(nameObject.BLOCK, new Vector3(3.3f, -1.82f, 0f));

        l.Add(i1);
        l.Add(i6);
        l.Add(i7);
        l.Add(i2);
        l.Add(i3);
        l.Add(i4);
        l.Add(i5);

        return l;
    }

    private List<info> Map8()
    {
        List<info> l = new List<info>();

        info i1 = new info(nameObject.STAR, new Vector3(-1.7f, 0.2f, 0f));
        info i2 = new info(nameObject.STAR, new Vector3(1f, -1.3f, 0f));
        info i3 = new info(nameObject.STAR, new Vector3(3.5f, 1.6f, 0f));
        info i4 = new info(nameObject.PLAYER, new Vector3(-4.6f, -1.3f, 0f));
        info i5 = new info(nameObject.GOAL, new Vector3(3.3f, -1.4f, 0f));
        // Both blocks are rotated 90 degrees about z again.
        info i6 = new info(nameObject.BLOCK, new Vector3(-1.8f, -1.7f, 0f), new Vector3(0f, 0f, 90f));
        info i7 = new info(nameObject.BLOCK, new Vector3(3.3f, 0.3f, 0f), new Vector3(0f, 0f, 90f));

        l.Add(i1);
        l.Add(i6);
        l.Add(i7);
        l.Add(i2);
        l.Add(i3);
        l.Add(i4);
        l.Add(i5);

        return l;
    }

    /// <summary>
    /// Mirrored layout: the player starts on the right at x = 3.6 and the goal is on the left at x
    /// = -2.1. A block sits between the top and bottom stars.
    /// </summary>
    private List<info> Map9()
    {
        List<info> l = new List<info>();

        info i1 = new info(nameObject.STAR, new Vector3(-0.6f, 2.1f, 0f));
        info i2 = new info(nameObject.STAR, new Vector3(-0.8f, -2.2f, 0f));
        info i3 = new info(nameObject.STAR, new Vector3(1.2f, -0.1f, 0f));
        info i4 = new info(nameObject.PLAYER, new Vector3(3.6f, 0f, 0f));
        info i5 = new info(nameObject.GOAL, new Vector3(-2.1f, 0f, 0f));
        info i6 = new info(nameObject.BLOCK, new Vector3(-0.7f, 0.2f, 0f));

        l.Add(i1);
        l.Add(i6);
        l.Add(i2);
        l.Add(i3);
        l.Add(i4);
        l.Add(i5);

        return l;
    }
}
