/*
 * Drives a monster with three attacks picked in Update: fire dropped on the player from range, a
 * travelling ground wave, and a close burst around the monster. Each attack closes the shared
 * isAttack gate and its own flag, and timed tasks reopen them. Attack1 and Attack2 repeat their
 * spawn ten or five times, 1 s apart; each repeat stops once the monster is dead, and for Attack2
 * also once it leaves the animation, while Attack1 checks its animation only before the repeats
 * begin. The wave moves with DOTween's DOMove and passes StateToEle, which holds the player in the
 * Electricity state for about 3 s.
 */
using UnityEngine;
using DG.Tweening;
public class Mon9 : MonsterConRoot
{
    private bool isAttack1;
    private bool isAttack2;
    private bool isAttack3;
    protected override void Start()
    {
        base.Start();
        MonBigImg = "Monster3";
        ImgNumber = 2;
        isAttack1 = true;
        isAttack2 = true;
        isAttack3 = true;
    }
    protected override void Update()
    {
        base.Update();
        // Attack1 has the widest reach and is checked first, so while it is ready it wins over the
        // others wherever the ranges overlap.
        Attack1();
        Attack2();
        Attack3();
    }
    public void Attack1()
    {
        // The fire needs only |yOffset| under 5 and xOffset under 10; there is no facing check.
        if (Mathf.Abs(yOffset) < 5 && xOffset < 10 && currentAni == "Walk" && isAttack && isAttack1)
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack1 = false;
            monAni.AniConvert("Attack1");
            TimeTool.Instance.AddTimeTask(0.5f, () =>
            {
                if (currentAni == "Attack1")
                {
                    // Ten strikes, 1 s apart, from 0.5 s after the trigger.
                    TimeTool.Instance.AddTimeTask(0f, () =>
                     {
                         if (!isDie)
                         {
                             bool isFireCount = true;
                             AudioSrc.Instance.RoleClip(MonAudio, "Mon9_1");
                             // The fire is spawned at the player's child at index 7, detached, and
                             // raised 19, so it is placed above where the player stood at that
                             // moment.
                             GameObject fires = Instantiate(ResSrc.Instance.BattleEfctPre("Effect9_1"), knight.transform.GetChild(7));
                             fires.transform.localPosition = new Vector3(0, 0, 0);
                             fires.transform.SetParent(null);
                             fires.transform.position += new Vector3(0f, 19, 0);
                             TimeTool.Instance.AddTimeTask(0, () =>
                             {
                                 // isFireCount is local to each strike, so each of the ten can hit
                                 // once for 50 % of Attack; the tests follow the object's own
                                 // position for 75 ticks (1.5 s), before it is destroyed at 1.6 s.
                                 if (isFireCount && skillRele.HitTheTarget(fires.transform.position, knight, 2.2f, 2.2f, (int)(Attack * 0.5f), "Hurt", 1, false, 0, 0, null))
                                 {
                                     isFireCount = false;
                                 }
                             }, 0.02f, 75);
                             Destroy(fires, 1.6f);
                         }
                     }, 1f, 10);
                }
            }, 0, 1);
            // isAttack reopens at 10 s and the fire re-arms at 30 s.
            TimeTool.Instance.AddTimeTask(10, () =>
              {
                  isAttack = true;
              }, 0, 1);
            TimeTool.Instance.AddTimeTask(30, () =>
              {
                  isAttack1 = true;
              }, 0, 1);
        }
    }
    public void Attack2()
    {
        float dotS = Vector3.Dot(knight.transform.position - transform.position, transform.right);
        // The wave needs the player between 2 and 10 away, level within 1 and in front.
        if (Mathf.Abs(yOffset) < 1 && xOffset < 10  && xOffset > 2 && currentAni == "Walk" && dotS > 0 && isAttack && isAttack2)
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack2 = false;
            monAni.AniConvert("Attack2");
            isReadyAttack = false;
            TimeTool.Instance.AddTimeTask(0.5f, () =>
            {
                // Five waves, 1 s apart, beginning 0.5 s after the trigger.
                TimeTool.Instance.AddTimeTask(0f, () =>
                {
                    if (!isDie && currentAni == "Attack2")
                    {
                        bool isAttack2Count = true;
                        AudioSrc.Instance.RoleClip(MonAudio, "Mon9_2");
                        float dir = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                        GameObject attack2Efct = Instantiate(ResSrc.Instance.BattleEfctPre("Effect9_2"), transform);
                        attack2Efct.transform.localPosition = Vector3.zero;
                        attack2Efct.transform.SetParent(null);
                        attack2Efct.transform.position += new Vector3(0.5f * dir, -1, 0);
                        // Moves 20 units along the facing over 10 s, 2 units per second; hit tests
                        // run 500 ticks (10 s) and the object is destroyed at 10.1 s, after the
                        // tween ends.
                        attack2Efct.transform.DOMove(attack2Efct.transform.position + new Vector3(20 * dir, 0, 0), 10, false);
                        TimeTool.Instance.AddTimeTask(0, () =>
                        {
                            if (isAttack2Count)
                            {
                                Vector3 tCtr = attack2Efct.transform.position + new Vector3(0, 0.6f, 0);
                                // The hit box is 0.6 above the wave; a hit deals 30 % of Attack
                                // and passes StateToEle.
                                if (skillRele.HitTheTarget(tCtr, knight, 1.8f, 1.2f, (int)(Attack * 0.3f), "Hurt", 1, false, 0, 0, StateToEle))
                                {
                                    isAttack2Count = false;
                                }
                            }
                        }, 0.02f, 500);
                        Destroy(attack2Efct, 10.1f);
                    }
                }, 1f, 5);
                // isReadyAttack turns back on when the waves are scheduled, 0.5 s after the
                // trigger, not when they end.
                isReadyAttack = true;
            }, 0, 1);
            // isAttack reopens at 5 s and the wave re-arms at 15 s.
            TimeTool.Instance.AddTimeTask(5, () =>
              {
                  isAttack = true;
              }, 0, 1);
            TimeTool.Instance.AddTimeTask(15, () =>
              {
                  isAttack2 = true;
                  Debug.Log(isDie);
              }, 0, 1);
        }
    }
    public void StateToEle()
    {
        // Reasserts Electricity every 0.02 s for 150 ticks (3 s), replacing Normal, StreamBlood or
        // Fixed.
        TimeTool.Instance.AddTimeTask(0, () =>
        {
            if (knight.GetComponent<PlayerControl>().CurrentState == RoleState.Normal || knight.GetComponent<PlayerControl>().CurrentState == RoleState.StreamBlood || knight.GetComponent<PlayerControl>().CurrentState == RoleState.Fixed)
            {
                knight.GetComponent<PlayerControl>().CurrentState = RoleState.Electricity;
            }
        }, 0.02f, 150);
        // At 3.2 s, just after the reassertion stops, restores Normal if the player is still in
        // Electricity.
        TimeTool.Instance.AddTimeTask(3.2f, () =>
        {
            if (knight.GetComponent<PlayerControl>().CurrentState == RoleState.Electricity)
            {
                knight.GetComponent<PlayerControl>().CurrentState = RoleState.Normal;
            }
        }, 0, 1);
        // The effect is parented to the player's child at index 7 and lasts 3 s.
        GameObject electricityEffect = Instantiate(ResSrc.Instance.BattleEfctPre("Effect9_3"), knight.transform.GetChild(7));
        electricityEffect.transform.localPosition = Vector3.zero;
        Destroy(electricityEffect, 3);
    }
    public void Attack3()
    {
        float dotS = Vector3.Dot(knight.transform.position - transform.position, transform.right);
        // The burst needs the player within 1.3, level within 1 and in front.
        if (Mathf.Abs(yOffset) < 1 && xOffset < 1.3f && currentAni == "Walk" && isAttack && dotS > 0 && isAttack3)
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack3 = false;
            monAni.AniConvert("Attack3");
            isReadyAttack = false;
            TimeTool.Instance.AddTimeTask(0.5f, () =>
              {
                  if (currentAni == "Attack3")
                  {
                      bool isAttack3Count = true;
                      AudioSrc.Instance.RoleClip(MonAudio, "Mon9_3");
                      // The burst stays parented to the monster, so it moves with it and lasts 3
                      // s.
                      GameObject Attack3Efct = Instantiate(ResSrc.Instance.BattleEfctPre("Effect9_4"), transform);
                      Attack3Efct.transform.localPosition = Vector3.zero;
                      TimeTool.Instance.AddTimeTask(0, () =>
                      {
                          // isAttack3Count reopens 0.5 s after each hit, so for 3 s the burst
                          // lands at most one 50 % hit per 0.5 s.
                          if (!isDie && Attack3Efct != null && isAttack3Count)
                          {
                              if (skillRele.HitTheTarget(Attack3Efct.transform.position, knight, 3.2f, 2f, (int)(Attack * 0.5f), "Hurt", 1, false, 0, 0, null))
                              {
                                  isAttack3Count = false;
                                  TimeTool.Instance.AddTimeTask(0.5f, () =>
                                  {
                                      isAttack3Count = true;
                                  }, 0, 1);
                              }
                          }
                      }, 0.02f, 150);
                      Destroy(Attack3Efct, 3f);
                  }
                  isReadyAttack = true;
              }, 0, 1);
            // isAttack reopens at 8 s and the burst re-arms at 10 s.
            TimeTool.Instance.AddTimeTask(8.0f, () =>
              {
                  isAttack = true;
              }, 0, 1);
            TimeTool.Instance.AddTimeTask(10, () =>
              {
                  isAttack3 = true;
              }, 0, 1);
        }
    }
}
