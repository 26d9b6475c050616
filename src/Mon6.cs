/*
 * Drives a monster with two cooldown-gated attacks, a four-swing melee combo and a leaping strike,
 * each started from Update when the player is level with it, within reach and in front while it
 * walks. Starting either attack clears the shared isAttack gate and that attack's own flag, then
 * timed tasks play the animation, reopen isAttack and isToObj after 8 s and re-arm the attack
 * after 15 s. AttackHurt turns an attack animation into at most one hit through isAttackCount,
 * which Update re-arms only once neither attack animation is playing. Both hits pass StateToBlood
 * to HitTheTarget.
 */
using UnityEngine;

public class Mon6 : MonsterConRoot
{
    /// <summary>
    /// Per-attack readiness flags: each is cleared when its attack starts and set again by a 15 s
    /// timed task, so each attack can start at most once per cycle.
    /// </summary>
    private bool isAttack1;
    private bool isAttack2;
    protected override void Start()
    {
        base.Start();
        MonBigImg = "Monster3";
        ImgNumber = 4;
        isAttack1 = true;
        isAttack2 = true;
    }
    protected override void Update()
    {
        base.Update();
        // Attack1 is checked first, so when the player is within 1.5 both attacks qualify and
        // Attack1 wins, because it clears isAttack and Attack2's check then fails.
        Attack1();
        Attack2();
        AttackHurt();
        if (currentAni == "Attack1" || currentAni == "Attack2")
        {
            this.GetComponent<MyWeaponTrail>().heroAttack();
        }
        else
        {
            this.GetComponent<MyWeaponTrail>().heroIdle();
        }
        // The hit gate reopens only outside the attack animations, so one animation can land only
        // one hit.
        if (currentAni != "Attack1" && currentAni != "Attack2")
        {
            isAttackCount = true;
        }
    }
    public void Attack1()
    {
        // A positive dot product means the player lies on the side transform.right points to, that
        // is, in front of the monster.
        float dotS = Vector3.Dot(knight.transform.position - transform.position, transform.right);
        if (Mathf.Abs(yOffset) < 1 && xOffset < 1.5f && currentAni == "Walk" && isAttack && isAttack1 && dotS > 0)
        {
            isReadyAttack = false;
            isAttack = false;
            isWalk = false;
            isToObj = false;
            isAttack1 = false;
            // The combo starts 0.4 s after the trigger and replays Attack1 at 0.4, 0.8 and 1.2 s
            // after that, four swings in all. Each swing checks isDie.
            TimeTool.Instance.AddTimeTask(0.4f, () =>
            {
                if (!isDie)
                {
                    AudioSrc.Instance.RoleClip(MonAudio, "Mon6_1");
                    monAni.AniConvert("Attack1");
                }
                TimeTool.Instance.AddTimeTask(0.4f, () =>
                {
                    if (!isDie)
                    {
                        monAni.AniConvert("Attack1");
                        AudioSrc.Instance.RoleClip(MonAudio, "Mon6_1");
                    }
                }, 0, 1);
                TimeTool.Instance.AddTimeTask(0.8f, () =>
                {
                    if (!isDie)
                    {
                        monAni.AniConvert("Attack1");
                        AudioSrc.Instance.RoleClip(MonAudio, "Mon6_1");
                    }
                }, 0, 1);
                TimeTool.Instance.AddTimeTask(1.2f, () =>
                {
                    if (!isDie)
                    {
                        monAni.AniConvert("Attack1");
                        AudioSrc.Instance.RoleClip(MonAudio, "Mon6_1");
                    }
                }, 0, 1);
                // These delays are counted from the first swing, not the trigger: isAttack reopens
                // 8.4 s after the trigger and Attack1 re-arms at 15.4 s.
                TimeTool.Instance.AddTimeTask(8.0f, () =>
                {
                    isAttack = true;
                    isToObj = true;
                }, 0, 1);
                TimeTool.Instance.AddTimeTask(15.0f, () =>
                {
                    isAttack1 = true;
                }, 0, 1);
                isReadyAttack = true;
            }, 0, 1);
        }
    }
    public void Attack2()
    {
        float dotS = Vector3.Dot(knight.transform.position - transform.position, transform.right);
        if (Mathf.Abs(yOffset) < 1 && xOffset < 5f && currentAni == "Walk" && isAttack && isAttack2 && dotS > 0)
        {
            isReadyAttack = false;
            isAttack = false;
            isWalk = false;
            isToObj = false;
            isAttack2 = false;
            TimeTool.Instance.AddTimeTask(0.5f, () =>
            {
                AudioSrc.Instance.RoleClip(MonAudio, "Mon6_2");
                monAni.AniConvert("Attack2");
                // dir is the sign of the facing: +1 facing right, -1 facing left.
                float dir = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                // Sets velocity to 4 along the facing and 13 upward, so the strike is a forward
                // leap.
                this.GetComponent<Rigidbody2D>().velocity = new Vector2(4f * dir, 13f);
                TimeTool.Instance.AddTimeTask(8f, () =>
                {
                    isAttack = true;
                    isToObj = true;
                }, 0, 1);
                TimeTool.Instance.AddTimeTask(15f, () =>
                {
                    isAttack2 = true;
                }, 0, 1);
                isReadyAttack = true;
            }, 0, 1);
        }
    }
    public void AttackHurt()
    {
        bool isHit = false;
        if (currentAni == "Attack1" || currentAni == "Attack2")
        {
            // No hit is tested in the first 0.2 s of an attack animation.
            if (currentAniTime > 0.2f && isAttackCount)
            {
                if (knight != null)
                {
                    float dir = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                    // The hit box is centred 0.5 ahead of the monster along its facing and 0.5
                    // below it.
                    Vector3 hitPos = new Vector3(transform.position.x + dir * 0.5f, transform.position.y - 0.5f, 0);
                    if (currentAni == "Attack1")
                    {
                        // Attack1 deals 30 % of Attack (Attack 100 gives 30) with "Hurt"; Attack2
                        // deals the full Attack with "HurtFly".
                        isHit = skillRele.HitTheTarget(hitPos, knight, 2.7f, 1f, (int)(Attack * 0.3f), "Hurt", dir, false, 0, 0, StateToBlood);
                    }
                    else
                    {
                        isHit = skillRele.HitTheTarget(hitPos, knight, 2.7f, 1f, Attack, "HurtFly", dir, false, 0, 0, StateToBlood);
                    }
                }
            }
            // Only a landed hit closes the gate; a miss leaves it open for later frames.
            if (isHit)
            {
                isAttackCount = false;
            }
        }
    }
    public void StateToBlood()
    {
        // With Attack 100 and currentDefence 0.2, BloodValue is 100 / 5 = 20 times 0.8, giving 16.
        knight.GetComponent<PlayerControl>().BloodValue = (int)(Attack / 5 * (1 - knight.GetComponent<PlayerControl>().currentDefence));
        // Reasserts StreamBlood every 0.02 s for 250 ticks (5 s), but only from Normal or
        // StreamBlood, so other states such as Fixed are left alone.
        TimeTool.Instance.AddTimeTask(0f, () =>
        {
            if (knight.GetComponent<PlayerControl>().CurrentState == RoleState.Normal || knight.GetComponent<PlayerControl>().CurrentState == RoleState.StreamBlood)
            {
                knight.GetComponent<PlayerControl>().CurrentState = RoleState.StreamBlood;
            }
        }, 0.02f, 250);
        // Ends the bleeding at 6 s, and only if the player is still in StreamBlood.
        TimeTool.Instance.AddTimeTask(6f, () =>
        {
            if (knight.GetComponent<PlayerControl>().CurrentState == RoleState.StreamBlood)
            {
                knight.GetComponent<PlayerControl>().CurrentState = RoleState.Normal;
            }
        }, 0, 1);
    }
}
