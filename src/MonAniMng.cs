/*
 * Drives a monster's Animator through the ConditionCvt integer parameter, using its own table in
 * which Walk is 0. Update sends any clip other than Walk back to Walk near its end, and AniConvert
 * applies requested changes according to each clip's break level.
 */
using UnityEngine;

public class MonAniMng : AniMngRoot
{
    private Rigidbody2D rig;
    private PlayerControl playerControl;
    private void Start()
    {
        rig = this.GetComponent<Rigidbody2D>();
        Ani = this.GetComponent<Animator>();
        // Looks the knight up by GameObject name, so Start throws if no object named Knight
        // exists.
        playerControl = GameObject.Find("Knight").GetComponent<PlayerControl>();
        AddAniState();
    }

    protected override void Update()
    {
        base.Update();

        if (CurrentAni != "Walk")
        {
            // Attack, Hurt, HurtFly, Idle and Die all return to Walk once past 90% of the clip.
            if (CurrentAniTime > 0.9f)
            {
                Ani.SetInteger("ConditionCvt", ConditionCvt["Walk"]);
            }
        }
    }

    public override void AddAniState()
    {
        aniState.Add("Walk", AniState.FreeBreak);
        aniState.Add("Attack1", AniState.FreeBreak);
        aniState.Add("Idle", AniState.FreeBreak);
        aniState.Add("Hurt", AniState.PartBreak);
        aniState.Add("HurtFly", AniState.PartBreak);
        aniState.Add("Die", AniState.NeverBreak);
        aniState.Add("Attack2", AniState.FreeBreak);
        aniState.Add("Attack3", AniState.FreeBreak);

        ConditionCvt.Add("Walk", 0);
        ConditionCvt.Add("Attack1", 1);
        ConditionCvt.Add("Hurt", 2);
        ConditionCvt.Add("HurtFly", 3);
        ConditionCvt.Add("Die", 4);
        ConditionCvt.Add("Attack2", 5);
        ConditionCvt.Add("Attack3", 6);
    }

    public override bool AniConvert(string targetAni)
    {
        switch(aniState[CurrentAni])
        {
            case AniState.FreeBreak:
                Ani.SetInteger("ConditionCvt", ConditionCvt[targetAni]);
                break;
            case AniState.PartBreak:
                // A Die target matches neither check below, so the value written here stands.
                if (targetAni == "Die")
                {
                    Ani.SetInteger("ConditionCvt", ConditionCvt[targetAni]);
                }
                // Keeps HurtFly while the body still moves vertically. For example, a velocity.y
                // of -0.5 gives 0.5, which is above 0.2.
                if (CurrentAni == "HurtFly" && targetAni == "Hurt" && Mathf.Abs(rig.velocity.y) > 0.2f)
                {
                    Ani.SetInteger("ConditionCvt", ConditionCvt["HurtFly"]);
                }
                else if (CurrentAni == "Hurt" && targetAni == "HurtFly")
                {
                    Ani.SetInteger("ConditionCvt", ConditionCvt[targetAni]);
                }
                break;
            case AniState.NeverBreak:
                break;
        }

        // Returns true in every case, whether or not the parameter was changed.
        return true;
    }
}
