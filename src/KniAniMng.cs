/*
 * Drives the knight's Animator through one integer parameter, ConditionCvt. The tables built by
 * AddAniState map each clip name to how far it may be interrupted and to the integer that selects
 * it. Init has to run before Update or AniConvert can work, because it takes the components from
 * BattleSys.Instance.Knight and fills the tables both of them look up. Update forces automatic
 * transitions from the cached clip, and AniConvert handles requested ones and reports whether it
 * accepted them.
 */
using UnityEngine;

public class KniAniMng : AniMngRoot
{
    private PlayerControl playerCrl;
    private Rigidbody2D rig;

    public static KniAniMng Instance;
    public void AwakeInstance()
    {
        Instance = this;
    }
    
    public void Init()
    {
        // All three components come from the knight object held by BattleSys, not from this
        // component's own GameObject.
        Ani = BattleSys.Instance.Knight.GetComponent<Animator>();
        playerCrl = BattleSys.Instance.Knight.GetComponent<PlayerControl>();
        rig = BattleSys.Instance.Knight.GetComponent<Rigidbody2D>();

        // AddAniState uses Dictionary.Add, so calling Init twice on one instance throws on the
        // duplicate keys.
        AddAniState();
    }

    protected override void Update()
    {
        base.Update();

        //攻控制器
        if(CurrentAni == "Attack1" || CurrentAni == "Attack2" || CurrentAni == "Attack3")
        {
            // A normalizedTime of 0.9 is 90% through the clip, and writing Idle's value 0 here
            // ends each attack step on its own near the end of the clip.
            if(CurrentAniTime > 0.9f)
                Ani.SetInteger("ConditionCvt",ConditionCvt["Idle"]);
        }

        //垂直攻控制器
        if(CurrentAni == "DwonAttak")
        {
            if(playerCrl.isGronud)
            {
                // Queued on every grounded frame. The lambda checks the clip again, so a task that
                // runs after the down attack has already ended does nothing.
                TimeTool.Instance.AddTimeTask(0.04f, () => { if (CurrentAni == "DwonAttak") Ani.SetInteger("ConditionCvt",ConditionCvt["Idle"]); }, 0f, 1);
            }
        }

        //行走动画控制器
        if (CurrentAni == "Idle")
        {
            // Any non-zero isClickDirKey together with being grounded starts Walk. Nothing in this
            // method moves Walk back to Idle.
            if (BattleSys.Instance.Knight.GetComponent<PlayerControl>().isClickDirKey != 0 && playerCrl.isGronud)
            {
                Ani.SetInteger("ConditionCvt", ConditionCvt["Walk"]);
            }
        }

        //受击动画控制器
        if (CurrentAni == "Hurt" || CurrentAni == "HurtFly")
        {
            // While Electricity or Sleep holds, the hurt clip is never released, so the knight
            // stays in it past the 0.9 mark.
            if (playerCrl.CurrentState != RoleState.Electricity && playerCrl.CurrentState != RoleState.Sleep)
            {
                if (CurrentAniTime > 0.9f)
                    Ani.SetInteger("ConditionCvt", ConditionCvt["Idle"]);
            }
        }

        //中断攻击，攻卡被打断检测
        if(CurrentAni == "Idle" || CurrentAni == "Walk")
        {
            // Runs on every frame the knight is in Idle or Walk, not only once on entry.
            BattleSys.Instance.Knight.GetComponent<MyWeaponTrail>().heroIdle();
            BattleSys.Instance.Knight.GetComponent<MyWeaponTrai2>().heroIdle2();
            BattleSys.Instance.Knight.GetComponent<MyWeapHeadTrail>().HeroHeadIdle();

        }
    }
    
    public void ToIdle()
    {
        Ani.SetInteger("ConditionCvt",ConditionCvt["Idle"]);
    }

    /// <summary>
    /// Returns whether the request was accepted. targetAni must be a ConditionCvt key and the
    /// current clip an aniState key, or the lookup throws.
    /// </summary>
    public override bool AniConvert (string targetAni)
    {
        switch (aniState[CurrentAni])
        {
            case AniState.FreeBreak:
                Ani.SetInteger("ConditionCvt",ConditionCvt[targetAni]);
                return true;
            case AniState.PartBreak:
                // Hurt, HurtFly, Die and grounded Skill2 override any PartBreak clip, attacks and
                // Jump included.
                if (targetAni == "Hurt" || targetAni == "HurtFly" || targetAni == "Die" || (targetAni == "Skill2" && playerCrl.isGronud)) 
                {
                    Ani.SetInteger("ConditionCvt",ConditionCvt[targetAni]);
                    return true;
                }

                // Combo chaining: requesting Attack1 during Attack1 moves to Attack2 (4), and
                // during Attack2 moves to Attack3 (5). During Attack3 the request falls to the
                // else and is refused.
                if (CurrentAni == "Attack1" && targetAni == "Attack1" && CurrentAniTime > 0)
                {
                    Ani.SetInteger("ConditionCvt",ConditionCvt["Attack2"]);
                }
                else if (CurrentAni == "Attack2" && targetAni == "Attack1" && CurrentAniTime > 0)
                {
                    Ani.SetInteger("ConditionCvt",ConditionCvt["Attack3"]);
                }
                else if(CurrentAni == "Jump" && targetAni == "Jump")
                {
                    Ani.SetInteger("ConditionCvt",ConditionCvt["Jump"]);
                }
                else if(CurrentAni == "Jump" && targetAni == "DwonAttak")
                {
                    Ani.SetInteger("ConditionCvt",ConditionCvt["DwonAttak"]);
                }
                else
                {
                    // Any other pair, for example Walk requested while Skill1 plays, is refused
                    // and leaves the parameter untouched.
                    return false;
                }
                return true;
            case AniState.NeverBreak:
                // Only the hurt clips can be upgraded, and only to HurtFly. Skill2, Skill3, Skill8
                // and Die refuse every request.
                if(CurrentAni == "Hurt" || CurrentAni == "HurtFly")
                {
                    if(targetAni == "HurtFly")
                    {
                        Ani.SetInteger("ConditionCvt",ConditionCvt["HurtFly"]);
                        return true;
                    }
                }
                return false;
        }
        return false;
    }

    /// <summary>
    /// aniState gives each clip name its break level for AniConvert. ConditionCvt gives the integer
    /// from 0 to 17 that is written to the Animator parameter of the same name.
    /// </summary>
    public override void AddAniState()
    {
        aniState.Add("Idle" , AniState.FreeBreak);
        aniState.Add("Walk" , AniState.FreeBreak);
        aniState.Add("Jump" , AniState.PartBreak);
     
        aniState.Add("Attack1" , AniState.PartBreak);
        aniState.Add("Attack2" , AniState.PartBreak);
        aniState.Add("Attack3" , AniState.PartBreak);

        aniState.Add("Skill1" , AniState.PartBreak);
        aniState.Add("Skill2" , AniState.NeverBreak);
        aniState.Add("Skill3" , AniState.NeverBreak);
        aniState.Add("Skill4" , AniState.PartBreak);
        aniState.Add("Skill5" , AniState.PartBreak);
        aniState.Add("Skill6" , AniState.PartBreak);
        aniState.Add("Skill7" , AniState.PartBreak);
        aniState.Add("Skill8" , AniState.NeverBreak);
     
        aniState.Add("Hurt" , AniState.NeverBreak);
        aniState.Add("HurtFly" , AniState.NeverBreak);
        aniState.Add("Die" , AniState.NeverBreak);

        aniState.Add("DwonAttak" , AniState.PartBreak);

        ConditionCvt.Add("Idle" , 0);
        ConditionCvt.Add("Walk" , 1);
        ConditionCvt.Add("Jump" , 2);

        ConditionCvt.Add("Attack1" , 3);
        ConditionCvt.Add("Attack2" , 4);
        ConditionCvt.Add("Attack3" , 5);

        ConditionCvt.Add("Skill1" , 6);
        ConditionCvt.Add("Skill2" , 7);
        ConditionCvt.Add("Skill3" , 8);
        ConditionCvt.Add("Skill4" , 9);
        ConditionCvt.Add("Skill5" , 10);
        ConditionCvt.Add("Skill6" , 11);
        ConditionCvt.Add("Skill7" , 12);
        ConditionCvt.Add("Skill8" , 13);

        ConditionCvt.Add("Hurt" , 14);
        ConditionCvt.Add("HurtFly" , 15);
        ConditionCvt.Add("Die" , 16);
        ConditionCvt.Add("DwonAttak" , 17);
    }
}
