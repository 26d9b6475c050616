/*
 * Controls a melee monster that swings when the player is close and blows itself up once its
 * health falls low. ToAttack starts the swing through timed tasks. AttackHurt applies the swing's
 * damage while Attack1 plays. Update rearms the one-hit flag isAttackCount whenever another
 * animation shows, so each swing hurts at most once. Boom runs once and ends by hiding and
 * destroying the monster.
 */
using UnityEngine;

public class Mon2 : MonsterConRoot
{
    #region Field
    /// <summary>
    /// Self-destruct flag, cleared for good once Boom starts.
    /// </summary>
    private bool  isAttack2;
    #endregion
    #region Function
    protected override void Start()
    {
        base.Start();
        MonBigImg = "Monster1";
        ImgNumber = 50;
        isAttack2 = true;
    }
    protected override void Update()
    {
        base.Update();
        ToAttack();
        Boom();
        AttackHurt();
        // Outside Attack1 the weapon trail is set to idle, and the hit flag below is rearmed for
        // the next swing.
        if (currentAni != "Attack1")
        {
            GetComponent<MyWeaponTrail>().heroIdle();
        }

        if(currentAni != "Attack1")
        {
            isAttackCount = true;
        }
    }
    public void ToAttack()
    {
        // No facing check here: the player only has to be within 1.2 units horizontally and 1
        // vertically.
        if (Mathf.Abs(yOffset) < 1f && xOffset < 1.2f && currentAni == "Walk" && isAttack )
        {
            isReadyAttack = false;
            isWalk = false;
            isToObj = false;
            isAttack = false;
            // Only while the swing from 0.5 s still plays, so it neither starts a second swing nor
            // overrides another state.
            TimeTool.Instance.AddTimeTask(1.2f, ()=> 
            {
                if (currentAni != "Attack1")
                    return;
                monAni.AniConvert("Attack1");
                AudioSrc.Instance.RoleClip(MonAudio, "Mon2_1");//发出锁定的音效
            },0,1);
            TimeTool.Instance.AddTimeTask(0.5f,()=> 
            {
                monAni.AniConvert("Attack1");
                AudioSrc.Instance.RoleClip(MonAudio, "Mon2_1");//发出锁定的音效

                // isAttack and isToObj return AtkOneTime seconds after the swing starts, 0.5 +
                // AtkOneTime after the trigger.
                TimeTool.Instance.AddTimeTask(AtkOneTime, () =>
                {
                    isAttack = true;
                    isToObj = true;
                },0,1);
                isReadyAttack = true;
            },0, 1);

        }


    }

    public void AttackHurt()
    {
        bool isHurt = false;
        // Damage applies only after 0.2 s into Attack1, and isAttackCount limits it to one hit per
        // swing.
        if (currentAni == "Attack1" && currentAniTime > 0.2f && isAttackCount )
        {
            if (knight != null)
            {
                float dir = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                // The hit box sits 0.5 units ahead along the facing and 0.5 below the pivot. dir is
                // also passed on as the direction.
                Vector3 pos = new Vector3(transform.position.x + dir * (0.5f), transform.position.y - 0.5f, 0);
                isHurt= skillRele.HitTheTarget(pos,knight,
                       1.5f, 1, Attack, "Hurt", dir, false, 0, 0);
            }
            if (isHurt)
            {
                isAttackCount = false;
            }
        }
    }

    public void Boom()
    {
        // For example, with HP 100 the blast triggers below 20 current HP but above 0, and only
        // while the object is tagged Monster.
        if (currentHP > 0 && currentHP < (HP / 5) && Mathf.Abs(yOffset) < 1f && xOffset < 1.2f 
            && currentAni == "Walk" && isAttack2 && this.transform.tag=="Monster")
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            // NoBreak is set before the 1.2 s wind-up starts.
            MonState = RoleState.NoBreak;
            monAni.AniConvert("Attack2");
            TimeTool.Instance.AddTimeTask(1.2f, ()=> 
            {
                // A monster killed during the wind-up never explodes.
                if (currentHP>0)
                {
                    AudioSrc.Instance.RoleClip(MonAudio, "Mon2_2");//自爆的音效
                    GameObject boom = Instantiate(ResSrc.Instance.BattleEfctPre("Effect2"), transform);
                    boom.transform.localPosition = new Vector3(0, 0, 0);
                    boom.transform.SetParent(null);
                    boom.transform.localScale = new Vector3(1, 1, 1);
                    // Four times Attack with HurtFly to the player inside the blast.
                    skillRele.HitTheTarget( boom.transform.position, knight, 3.6f, 2, Attack * 4, "HurtFly", 1, false, 0, 0);
                    BattleWnd.Instance.MonsterHP.SetActive(false);
                    // Hidden after 0.5 s and destroyed at 1.7 s; the blast was detached first, so
                    // it outlives the monster.
                    TimeTool.Instance.AddTimeTask(0.5f, ()=> 
                    {
                        this.gameObject.SetActive(false);
                    },0,1);
                    Destroy(this.gameObject, 1.7f);
                }
            },0,1);
            // Cleared right after scheduling, so later frames don't restart the self-destruct.
            isAttack2 = false;
        }
    }

    #endregion
}
