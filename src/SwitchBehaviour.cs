/*
 * Models a floor switch that flips linked security walls and forces linked switches off, and works
 * out which switches programs and sentinels are pressing. Trigger enter and exit maintain each
 * switch's programsStandingOn list, while OnEnable and OnDisable maintain a static list of all
 * enabled switches. HandleSteppedOnSwitches works over that list in three steps: drop inactive
 * units, press switches until a pass changes nothing, then release unoccupied switches that are
 * not OnOff. The state setter carries the game effects, while setGraphicState changes only the
 * stored value and the pressed offset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SwitchBehaviour : MonoBehaviour
{
    /// <summary>
    /// Toggle flips walls only when pressed; OnOff and PressAndHold also flip them back on release.
    /// Only OnOff stays down when vacated.
    /// </summary>
    public enum SwitchMode : int
    {
        Toggle, OnOff, PressAndHold
    };
    public SwitchMode switchMode;
    bool _state = false;
    /// <summary>
    /// Setting the same value does nothing, and without GameBehaviour.instance only the look
    /// changes. Pressing flips every linked wall and sets each linked switch to false, which flips
    /// that switch's walls back unless it is Toggle; releasing flips walls again except in Toggle
    /// mode.
    /// </summary>
    public bool state {
        get
        {
            return _state;
        }
        set
        {
            if (_state != value)
            {
                if (GameBehaviour.instance)
                {
                    if (value || (!value && switchMode != SwitchMode.Toggle))
                    {
                        foreach (SecurityWallBehaviour sw in securityWalls)
                        {
                            sw.state = !sw.state;
                        }

                        if (value)
                        {
                            foreach (SwitchBehaviour sw in otherSwitches)
                            {
                                sw.state = false;
                            }
                        }
                    }
                }

                setGraphicState(value);
            }
        }
    }
    public bool initState;
    public void setGraphicState(bool state)
    {
        _state = state;
        // Pressed switches sit 0.05 along local z, released ones at 0.
        transform.localPosition = new Vector3(0, 0, state ? 0.05f : 0);
    }
    public List<SecurityWallBehaviour> securityWalls = new List<SecurityWallBehaviour>();
    public List<SwitchBehaviour> otherSwitches = new List<SwitchBehaviour>();
    /// <summary>
    /// Units whose trigger is inside this switch; one entry is added per enter event.
    /// </summary>
    public List<AnimatedGameObjectBehaviour> programsStandingOn = new List<AnimatedGameObjectBehaviour>();

    /// <summary>
    /// Shared by all switches so the SMOOTH_OPERATOR unlock is requested once; each switch's Start
    /// clears it again.
    /// </summary>
    static bool bSteamSmoothOperatorSet = false;

    void Start()
    {
        bSteamSmoothOperatorSet = false;
    }

    /// <summary>
    /// Every enabled switch, in enable order; HandleSteppedOnSwitches walks only these.
    /// </summary>
    static List<SwitchBehaviour> switches=new List<SwitchBehaviour>();
    void OnEnable()
    {
        switches.Add(this);
    }
    void OnDisable()
    {
        switches.Remove(this);
    }
    public static void HandleSteppedOnSwitches()
    {
        //remove nonexistend programs
        foreach (SwitchBehaviour sw in switches)
        {
            for (int i = 0; i < sw.programsStandingOn.Count; i++)
            {
                // The while removes a run of inactive entries at the same index, so none is
                // skipped when the list shifts left.
                while (i < sw.programsStandingOn.Count && !sw.programsStandingOn[i].gameObject.activeSelf)
                {
                    sw.programsStandingOn.RemoveAt(i);
                }
            }
        }

        //handle depending switches
        bool handled = false;
        List<bool> statesBefore;
        // Repeats because pressing a switch flips walls, which may free a unit on another switch
        // that could not press it before. A pass that leaves every switch as it found it ends the
        // loop, as switches that reset each other would only press each other off again.
        do
        {
            handled = false;
            // Snapshot in list order, compared after the pass; pressing one switch can turn others
            // off, so handled alone does not show that states moved.
            statesBefore = switches.ConvertAll(s => s.state);

            foreach (SwitchBehaviour sw in switches)
            {
                if (!sw.state)
                {
                    if (sw.programsStandingOn.Count > 0)
                    {
                        //check if any program is outside security walls
                        foreach (AnimatedGameObjectBehaviour agob in sw.programsStandingOn)
                        {
                            if (agob.gameObject.activeSelf) //to sie nie powinno zdazyc stac, ale jakos nie moglem znalesc blendu
                            {
                                // Stays true unless a wall the unit intersects is on; destroyed
                                // walls convert to false under Unity's object test and are
                                // ignored.
                                bool setState = true;
                                foreach (SecurityWallBehaviour swb in agob.securityWallsIntersecting)
                                {
                                    if (swb && swb.state)
                                    {
                                        setState = false;
                                        break;
                                    }
                                }

                                if (setState)
                                {
                                    sw.state = true;
                                    handled = true;
                                    // One free unit is enough; the rest standing on this switch
                                    // are not checked.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        while (handled && !statesBefore.SequenceEqual(switches.ConvertAll(s => s.state)));

        //propagate OnOff switches with zero state (which were not triggered again due to hold and not being pressed)
        foreach (SwitchBehaviour sw in switches)
            sw.ZeroStateIfNotPressed();
    }

    /// <summary>
    /// Only Program and Sentinel tags count as standing on the switch; the sound plays on every
    /// such enter, even when the switch is already down.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Program" || other.tag == "Sentinel")
        {
            // Only a Program in a built-in level earns the achievement; sentinels and custom
            // levels do not.
            if (!bSteamSmoothOperatorSet && other.tag == "Program" && GameBehaviour.gameLevelMode == GameBehaviour.GameLevelMode.BuiltinLevel)
            {
                SteamStatsAndAchievements.instance.UnlockAchievement(SteamStatsAndAchievements.Achievement.SMOOTH_OPERATOR);
                bSteamSmoothOperatorSet = true;
            }

            GetComponent<AudioSource>().Play();
            programsStandingOn.Add(other.GetComponent<AnimatedGameObjectBehaviour>());
        }
    }

    /// <summary>
    /// Runs after the press loop, so a switch pressed there keeps its state. Toggle and
    /// PressAndHold switches with no unit on them are released with a sound; OnOff switches stay
    /// down.
    /// </summary>
    void ZeroStateIfNotPressed()
    {
        if (switchMode != SwitchMode.OnOff && programsStandingOn.Count == 0 && state)
        {
            GetComponent<AudioSource>().Play();
            state = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Program" || other.tag == "Sentinel")
        {
            // List.Remove takes out one matching entry, pairing with one enter event.
            programsStandingOn.Remove(other.GetComponent<AnimatedGameObjectBehaviour>());
        }
    }

    void Update()
    {
    }
}
