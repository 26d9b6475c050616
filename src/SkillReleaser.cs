/*
 * Resolves one attack against one target: it checks whether the target lies in a rectangle around
 * the attack centre, then applies the hit according to the target's tag. Monsters and bosses get
 * knockback, a hurt animation, sound, an HP update, a damage tip and a hit effect. The knight goes
 * through dodge and defence checks before losing HP, and a grave is passed to BattleSys. Effects
 * flow out through singletons such as BattleWnd, TipsWnd and AudioSrc rather than through the
 * return value.
 */
using UnityEngine;

public class SkillReleaser
{
    private bool isRange = false;
    private SklRectRng skillRange = new SklRectRng();
    /// <summary>
    /// Returns whether the target was inside the rectangle, not whether damage landed, so a dead
    /// monster or an invincible or dodging knight still returns true. xV and yV replace the default
    /// knockback when either is nonzero, and action runs only for the knight.
    /// </summary>
    public bool HitTheTarget(Vector3 centerPos, GameObject targetGo, float width, float height, int damage, string targetAniName, float playerDir,bool isDouble ,
        float xV=0,float yV=0,System.Action action=null)
    {
        AniMngRoot aniRoot;
        if (targetGo == null)
        {
            // A null target counts as a miss.
            return false;
        }
        Vector3 targetPos = Vector3.zero;
        Rigidbody2D targetRig;
        if (targetGo.tag== "Knight")
        {
            aniRoot = KniAniMng.Instance;
            // The knight animates through the shared KniAniMng singleton, and its hit point is the
            // position of child 7 rather than its root transform.
            targetPos = targetGo.transform.GetChild(7).position;
        }
        else if(targetGo.name== "Mon8(Clone)")
        {
            aniRoot = targetGo.GetComponent<AniMngRoot>();
            // This one monster type is tested one unit below its pivot.
            targetPos = targetGo.transform.position-new Vector3(0, 1, 0);
        }
        else
        {
            aniRoot = targetGo.GetComponent<AniMngRoot>();
            targetPos = targetGo.transform.position;
        }
        targetRig = targetGo.GetComponent<Rigidbody2D>();
        // Width and height size the rectangle centred on centerPos that targetPos must fall in.
        bool isRange = skillRange.CenterRectRng(centerPos, targetPos, width,height);
        if (isRange)
        {
            if (targetGo.tag == "Monster")
            {
                if (targetGo.GetComponent<MonsterConRoot>().isDie)
                {
                    return isRange;
                }
                // A NoBreak monster still takes damage but gets no knockback or hurt animation;
                // instead each child with a SpriteRenderer is tinted dark red, and a TimeTool task
                // sets them back to white.
                if (targetGo.GetComponent<MonsterConRoot>().MonState == RoleState.NoBreak)
                {
                    for (int i = 0; i < targetGo.transform.childCount; i++)
                    {
                        if (targetGo.transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
                        {
                            targetGo.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0);
                        }
                    }
                    TimeTool.Instance.AddTimeTask(0.2f, () => {
                        for (int i = 0; i < targetGo.transform.childCount; i++)
                        {
                            if (targetGo.transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
                            {
                                targetGo.transform.GetChild(i).GetComponent<SpriteRenderer>().color = Color.white;
                            }
                        }
                    }, 0, 1);
                }
                else
                {
                    // Without an override, the knockback depends on the requested animation: Hurt
                    // pushes 3 horizontally along playerDir, HurtFly adds 8 upward, and any other
                    // name leaves velocity alone.
                    if (xV == 0 && yV == 0)
                    {
                        // A Hurt on a target still airborne from HurtFly, with vertical speed
                        // above 0.2, instead bounces it straight up at 8, keeping it in the air.
                        if (aniRoot.CurrentAni == "HurtFly" && targetAniName == "Hurt" && Mathf.Abs(targetRig.velocity.y) > 0.2f)
                        {
                            targetRig.velocity = new Vector2(0, 8);
                        }
                        else if (targetAniName == "Hurt")
                        {
                            targetRig.velocity = new Vector2(3 * playerDir, 0);
                        }
                        else if (targetAniName == "HurtFly")
                        {
                            targetRig.velocity = new Vector2(3 * playerDir, 8);
                        }
                    }
                    else
                    {
                        // The override velocity is mirrored by the attacker's direction; for
                        // example, xV 4, yV 6 and playerDir -1 give (-4, 6).
                        targetRig.velocity = new Vector2(xV * playerDir, yV);
                    }
                    aniRoot.AniConvert(targetAniName);
                }
                AudioSrc.Instance.RoleClip(
                    targetGo.GetComponent<MonsterConRoot>().MonAudio, "MonHurt");
                BattleWnd.Instance.UpdateMonsterHP(targetGo, damage);
                TipsWnd.Instance.HurtValue(targetGo,damage, isDouble);
                // The hit effect is parented to the target and placed half a unit below its pivot.
                GameObject effect = UnityEngine.Object.Instantiate(
                      ResSrc.Instance.BattleEfctPre("KniAtkEfect"), targetGo.transform);
                effect.transform.localPosition = new Vector3(0, -0.5f, 0);
            }
            else if (targetGo.tag == "Boss")
            {
                if (targetGo.GetComponent<MonsterConRoot>().isDie)
                {
                    return isRange;
                }
                if (targetGo.GetComponent<MonsterConRoot>().MonState == RoleState.NoBreak)
                {
                    for (int i = 0; i < targetGo.transform.childCount; i++)
                    {
                        if (targetGo.transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
                        {
                            targetGo.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0);
                        }
                    }
                    TimeTool.Instance.AddTimeTask(0.2f, () => {
                        for (int i = 0; i < targetGo.transform.childCount; i++)
                        {
                            if (targetGo.transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
                            {
                                targetGo.transform.GetChild(i).GetComponent<SpriteRenderer>().color = Color.white;
                            }
                        }
                    }, 0, 1);
                }
                else
                {
                    if (xV == 0 && yV == 0)
                    {
                        if (aniRoot.CurrentAni == "HurtFly" && targetAniName == "Hurt" && Mathf.Abs(targetRig.velocity.y) > 0.2f)
                        {
                            targetRig.velocity = new Vector2(0, 8);
                        }
                        else if (targetAniName == "Hurt")
                        {
                            targetRig.velocity = new Vector2(3 * playerDir, 0);
                        }
                        else if (targetAniName == "HurtFly")
                        {
                            targetRig.velocity = new Vector2(3 * playerDir, 8);
                        }
                    }
                    else
                    {
                        targetRig.velocity = new Vector2(xV * playerDir, yV);
                    }
                    aniRoot.AniConvert(targetAniName);
                }
                AudioSrc.Instance.RoleClip(
                    targetGo.GetComponent<MonsterConRoot>().MonAudio, "MonHurt");
                TipsWnd.Instance.HurtValue(targetGo, damage, isDouble);
                BattleWnd.Instance.UpdateMonsterHP(targetGo, damage);
                GameObject effect = UnityEngine.Object.Instantiate(
                      ResSrc.Instance.BattleEfctPre("KniAtkEfect"), targetGo.transform);
                effect.transform.localPosition = new Vector3(0, -0.5f, 0);
            }
            else if (targetGo.tag == "Knight")
            {
                if (targetGo.GetComponent<PlayerControl>().CurrentState== RoleState.Invincible)
                {
                    return isRange;
                }
                // Random.Range with int bounds excludes 100, so rolls run from 0 to 99. A
                // currentDodge of 0.25 makes the threshold 25, so rolls 0 to 24 dodge, a 25%
                // chance. A dodge shows a tip and skips damage, sound and action.
                if(UnityEngine.Random.Range(0,100)< (int)(targetGo.GetComponent<PlayerControl>().currentDodge * 100))
                {
                    TipsWnd.Instance.RoleState(targetGo,"闪避", targetGo.GetComponent<PlayerControl>().PlayerDir());
                    return isRange;
                }
                AudioSrc.Instance.RoleClip(targetGo.GetComponent<PlayerControl>().KniAniAudio, "KniHurt");
                double defence =targetGo.GetComponent<PlayerControl>().currentDefence;
                // Defence is a fraction of damage removed, truncated toward zero. For example,
                // damage 100 and defence 0.3 give 70.
                targetGo.GetComponent<PlayerControl>().currentHP -=(int)(damage * (1 - defence)) ;
                // The tip shows the reduced damage and ignores the isDouble flag.
                TipsWnd.Instance.HurtValue(targetGo, (int)(damage * (1 - defence)), false);
                GameObject effect = UnityEngine.Object.Instantiate(
                      ResSrc.Instance.BattleEfctPre("MonAtkEfect"), targetGo.transform);
                effect.transform.localPosition = new Vector3(0, 0f, 0);
                effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                aniRoot.AniConvert(targetAniName);
                // Gives +1 when the knight's right axis points along world right and -1 when it is
                // flipped; for example, a right axis of (-1,0,0) gives 1 / -1 = -1.
                float targetDir = Mathf.Abs(Vector3.Dot(targetGo.transform.right,Vector3.right)) / Vector3.Dot(targetGo.transform.right, Vector3.right);
                if (targetAniName == "HurtFly")
                {
                    // The HurtFly animation is requested again by a repeating TimeTool task with
                    // arguments 0.02f and 25.
                    TimeTool.Instance.AddTimeTask(0f, () =>
                    {
                        aniRoot.AniConvert(targetAniName);
                    }, 0.02f, 25);
                    // Launches the knight 3 horizontally, away from the way it faces, and 15
                    // upward.
                    targetRig.velocity = new Vector2(-3 * targetDir, 15);
                }
                // This is reached only when the knight actually took damage.
                if (action != null)
                {
                    action();
                }
            }
            else if (targetGo.tag == "grave")
            {
                AudioSrc.Instance.UIPlayAudio("HurtGrave");
                // A grave ignores the damage value; BattleSys receives only the object and the
                // attacker's direction.
                BattleSys.Instance.HurtStone(targetGo,playerDir);
            }
        }

        return isRange;
    }
}
