/*
 * Drives a monster with three ranged or area attacks layered on the shared MonsterConRoot
 * behaviour. Each frame, Update runs the three attack checks in a fixed order. An attack starts
 * only while the monster walks, the player is ahead and inside that attack's range box, and both
 * the shared isAttack flag and the attack's own flag are set. Starting one clears isAttack, so
 * later checks in the same frame fail. Timed TimeTool tasks then spawn effects, poll for hits and
 * restore the flags. isAttack returns before the attack's own flag, so another attack can follow
 * while the used one still cools down.
 */
using UnityEngine;
using DG.Tweening;

public class Mon10 : MonsterConRoot
{
    #region Field
    /// <summary>
    /// Per-attack cooldown flags. Each is cleared when its attack starts and set again by a timed
    /// task 20 s, 15 s and 7 s later.
    /// </summary>
    bool isAttack1,isAttack2,isAttack3;
    #endregion
    #region Function
    protected override void Start()
    {
        base.Start();
        MonBigImg = "Monster2";
        ImgNumber = 8;
        isAttack1 = true;
        isAttack2 = true;
        isAttack3 = true;

}
    protected override void Update()
    {
        base.Update ();
        // Call order is priority: within one frame Attack1 is tried before Attack2 and Attack3,
        // and the first to start blocks the rest through isAttack.
        Attack1();
        Attack2();
        Attack3();
    }
    public void Attack1()
    {
        // Offset to the player projected on the facing axis; positive means the player is ahead.
        // For example, facing right with the player 3 units to the right gives 3.
        float Dir = Vector3.Dot(knight.transform.position - this.transform.position, this.transform.right);
        // Needs the player 2 to 7 units away horizontally and less than 1 unit off vertically.
        if (Mathf.Abs(yOffset) < 1f && xOffset < 7f && xOffset > 2f && currentAni == "Walk" && Dir > 0 &&isAttack && isAttack1 )
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack1 = false;
            monAni.AniConvert("Attack1");
            // After 0.5 s the burst runs only if Attack1 still plays; an interrupted attack spawns
            // nothing but still goes through both cooldowns.
            TimeTool.Instance.AddTimeTask(0.5f, ()=> 
            {
                if (currentAni == "Attack1")
                {
                    // The repeating task below captures i and raises it after each run, so the
                    // five fire patches land 2, 4, 6, 8 and 10 units ahead.
                    int i = 1;
                    // With 1 and 5 after the body, the spawn repeats five times, one second apart.
                    TimeTool.Instance.AddTimeTask(0, ()=> 
                    {
                        // Stops spawning if the monster died mid-burst; patches already placed
                        // keep ticking.
                        if (isDie) return;

                        // Hit gate for this one patch only, read and reset by its own polling
                        // task.
                        bool isFireCount = true;
                        AudioSrc.Instance.RoleClip(MonAudio, "Mon10_1");//发射弹幕的音效
                        // Flip is +1 when the monster faces right and -1 when it faces left,
                        // mirroring the horizontal offsets.
                        float Flip = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                        // Spawning under the monster and then detaching puts the patch at the
                        // monster's position without making it follow the monster afterwards.
                        GameObject fires = Instantiate(ResSrc.Instance.BattleEfctPre("Effect10_1"), transform);
                        fires.transform.localPosition = new Vector3(0, 0,0);
                        fires.transform.SetParent(null);
                        fires.transform.position += new Vector3(2 * Flip*i, -1, 0);
                        // Polls every 0.02 s for 150 runs, about 3 s, which the 3.1 s Destroy just
                        // outlasts.
                        TimeTool.Instance.AddTimeTask(0, ()=> 
                        {
                            if (isFireCount)
                            {
                                Vector3 attackPos = fires.transform.position + new Vector3(0, 1, 0);
                                // Hit test centred 1 unit above the patch, with 30% of Attack as
                                // damage; e.g. Attack 50 gives (int)15 = 15.
                                if (skillRele.HitTheTarget(attackPos, knight, 2.4f, 2.6f, (int)(Attack * 0.3f), "Hurt", 1,false,0,0 ))
                                {
                                    // After a hit the gate stays shut for 0.5 s, so one patch
                                    // hurts the player at most about twice a second.
                                    isFireCount = false;
                                    TimeTool.Instance.AddTimeTask(0.5f, () =>
                                    {
                                        isFireCount = true;
                                    },0,1);
                                }
                            }
                        },0.02f,150);
                        Destroy(fires, 3.1f);
                        i++;
                    },1,5);
                }
            },0,1);
            // isAttack comes back after 10 s, but Attack1 itself only after 20 s.
            TimeTool.Instance.AddTimeTask(10f, ()=> 
            {
                isAttack = true;
            },0,1);
            TimeTool.Instance.AddTimeTask(20f, ()=> 
            {
                isAttack1 = true;
            },0,1);
        }

    }
    public void Attack2()
    {

        float Dir = Vector3.Dot(knight.transform.position - this.transform.position, this.transform.right);
        // Claw range: the player must be ahead and under 1.3 units away horizontally.
        if (Mathf.Abs(yOffset) < 1f && xOffset < 1.3f && currentAni == "Walk" && isAttack && Dir > 0 && isAttack2 )
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack2 = false;
            monAni.AniConvert("Attack2");
            TimeTool.Instance.AddTimeTask(1f, ()=> 
            {
                if (currentAni == "Attack2")
                {
                    // One gate for every flame of this cast, so a hit by any flame blocks all the
                    // others for 0.5 s.
                    bool isAttack2Count = true;
                    AudioSrc.Instance.RoleClip(MonAudio, "Mon10_3"); //爪击的音效
                    // Effect10_4 stays parented to the monster; its children are the flames sent
                    // out.
                    GameObject mfire = Instantiate(ResSrc.Instance.BattleEfctPre("Effect10_4"), transform);

                    mfire.transform.localPosition = Vector3.zero;
                    mfire.transform.localScale = new Vector3(1f, 1f, 1f);
                    for (int i = 0; i < mfire.transform.childCount; i++)
                    { 
                        var fire = mfire.transform.GetChild(i);
                        // Detaching waits 0.02 s. Detaching inside the loop would shrink
                        // childCount and shift the indices, so flames would be skipped.
                        TimeTool.Instance.AddTimeTask(0.02f, ()=> 
                        {
                            fire.SetParent(null);
                        },0,1);
                        // Moves the flame 0.02*5*0.3 = 0.03 units per run along its own right
                        // axis, 4.5 units over 150 runs.
                        TimeTool.Instance.AddTimeTask(0, ()=> 
                        {
                            if (fire != null)
                                fire.Translate(Vector3.right * 0.02f * 5 * 0.3f, Space.Self);//发射火焰

                        },0.02f,150);
                        // Hit polling runs 500 times, about 10 s, well after the flame stops
                        // moving; the 10.1 s Destroy ends it.
                        TimeTool.Instance.AddTimeTask(0, ()=> 
                        {
                            if (isAttack2Count && fire != null && skillRele.HitTheTarget(fire.transform.position, knight,
                          2f, 2.6f, (int)(Attack * 0.2f), "Hurt", 1, false, 0, 0))
                            {
                                isAttack2Count = false;
                                TimeTool.Instance.AddTimeTask(0.5f, () => { isAttack2Count = true; },0,1);
                            }

                        },0.02f,500);
                        if (fire != null)
                         Destroy(fire.gameObject, 10.1f);
                    }
                }
            },0,1);
            // Cooldowns here are 10 s for isAttack and 15 s for Attack2.
            TimeTool.Instance.AddTimeTask(10f, ()=> 
            {
                isAttack = true;
            },0,1);
            TimeTool.Instance.AddTimeTask(15f, ()=> 
            {
                isAttack2 = true;
            },0,1);
        }
    }
    public void Attack3()
    {

        float Dir = Vector3.Dot(knight.transform.position - this.transform.position, this.transform.right);
        // Widest range of the three: up to 10 units ahead and within 3 units vertically.
        if (Mathf.Abs(yOffset) < 3f && xOffset < 10f && currentAni=="Walk" && Dir > 0 &&isAttack && isAttack3 )
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack3 = false;
            monAni.AniConvert("Attack3");
            // isReadyAttack returns in the 0.5 s task below, right after the three casts are
            // scheduled, not when they finish.
            isReadyAttack = false;
            TimeTool.Instance.AddTimeTask(0.5f, ()=> 
            {
                // Three orbs one second apart. Each run rechecks death and the animation, so an
                // interruption cancels the remaining orbs.
                TimeTool.Instance.AddTimeTask(0, ()=> 
                {
                    if (!isDie && currentAni == "Attack3")
                    {
                        bool isAttack3Count = true;
                        AudioSrc.Instance.RoleClip(MonAudio, "Mon10_2");//技能吟诵的音效
                        float Flip = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                        GameObject attack3Efct = Instantiate(ResSrc.Instance.BattleEfctPre("Effect10_3"), transform);
                        attack3Efct.transform.localPosition = Vector3.zero;
                        attack3Efct.transform.SetParent(null);
                        attack3Efct.transform.position += new Vector3(0.5f * Flip, -0.5f, 0);
                        // The orb drifts 17 units forward and a whole-number 0 to 7 units up over
                        // 20 s; the int overload of Random.Range excludes 8.
                        attack3Efct.transform.DOMove(attack3Efct.transform.position + new Vector3(17f * Flip, Random.Range(0, 8), 0), 20);
                        // 1000 runs of 0.02 s cover the 20 s flight; the 20.1 s Destroy removes an
                        // orb that never hit.
                        TimeTool.Instance.AddTimeTask(0, ()=> 
                        {
                            // Twice Attack with HurtFly, the heaviest hit of the three attacks.
                            if (isAttack3Count && attack3Efct != null && skillRele.HitTheTarget(attack3Efct.transform.position, knight,
                            1.6f, 2f, Attack * 2, "HurtFly", 1, false, 0, 0))
                            {
                                // On a hit the orb is destroyed at once and its gate stays shut,
                                // so each orb hits at most once.
                                Destroy(attack3Efct);
                                AudioSrc.Instance.RoleClip(MonAudio, "Boom");
                                // The burst is attached to the player's eighth child, so it
                                // follows the player.
                                GameObject attackEfct = Instantiate(ResSrc.Instance.BattleEfctPre("Effect10_2"), knight.transform.GetChild(7));
                                attackEfct.transform.localPosition = Vector3.zero;
                                attackEfct.transform.localScale *= 1.5f;

                                isAttack3Count = false;
                            }
                        },0.02f,1000);
                        if (attack3Efct != null)
                            Destroy(attack3Efct, 20.1f);
                    }
                },1,3);
                isReadyAttack = true;
            },0,1);
            // The shortest cooldowns here: isAttack after 5 s, Attack3 after 7 s.
            TimeTool.Instance.AddTimeTask(5, ()=> 
            {
                isAttack = true;
            },0,1);
            TimeTool.Instance.AddTimeTask(7, ()=> 
            {
                isAttack3 = true;
            },0,1);
        }

    }
    #endregion

}
