using UnityEngine;

/// <summary>
/// A waypoint of a person's path: how the person walks there, what it plays on arrival and how
/// long it stays. The animator's State 1 is idle, so Transition skips it.
/// </summary>
public class Point : MonoBehaviour {
    public enum Transition {
        NONE = 0,
        WALKING = 2, RUNNING, MALERUN, FEMALEWALK, FEMALERUN, FREAKOUT, BriefCaseWalk, SNEAK,
        CAUTIOUSWALK, CLIMBING, DRAGBODY, FATMANWALK, THIEFWALK, WALKONROPE, AIMING, AIMINGUP,
        SHOOTING, FEMALEAIM, STABBING, SCARED, PRAYER, COWERINGINFEAR, PLEADING, REACH, DEAD,
        FALLDEADBODY, PARTYARGUING, ANGRY, WAVE, POINT, TALK, SHRUG, BriefCasePick, HandShake,
        DUCKDUE, DANCING, HITREACTION, KEEPINGHOSTAGE, KEEPINGHOSTAGEFEMALE, HOSTAGEREACTION, DUCK,
        CONVERSATION, LOOKPICK, GolfSwing, SITTING, BOMBPLANT, CHECKMAKEUP, TAKECOVER, HIDE, KISS,
        TAKELIFT, LOOKAROUND, IDLEWITHGUN, IDLELOOKAROUND, ZOMBIEEATING, ZOMBIESCREAM, CRAWLING
    }

    public enum Anim {
        NONE, ARGUE, ANGRYMODE, WAVE, POINT, TALK, SHRUG, BriefCasePick, HandShake, DUCKDUEFEAR,
        DANCE, HITREACTION, HOSTAGE, HOSTAGEREACTION, DUCK, CONVERSATION, LOCKPICK, SCARED, GolfShot,
        SIT, BOMBPLANT, CHECKMAKEUP, TAKECOVER, HIDE, KISS, TAKELIFT, LOOKAROUND, STAB, IDLEWITHGUN,
        DEADBODY, IDLELOOKAROUND, AIM, SHOOT, FEMALEAIM, HandsBehindHeadHostage, ZOMBIEEATING,
        ZOMBIESCREAM, CRAWLING, SNACHPURSE
    }

    public float stayTime;
    public Transition ArrivePointAnim;
    public Anim PlayAnimation;
}
