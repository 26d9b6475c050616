/*
 * Drives a monster with three attacks chosen in Update by distance: a charging run, a close
 * tornado and a row of delayed blasts. Each attack closes the shared isAttack gate and its own
 * flag, schedules timed tasks for movement, effects and hit tests, then reopens isAttack and its
 * flag after fixed delays. The charge also sets MonState to NoBreak for 4 s while the monster runs
 * forward. Local flags captured by the lambdas limit each cast to one hit, or for the blasts to
 * one hit per 0.5 s, apart from the closing explosions.
 */
using UnityEngine;

public class Mon8 : MonsterConRoot
{
    private bool isAttack1;
    private bool isAttack2;
    private bool isAttack3;
    protected override void Start()
    {
        base.Start();
        MonBigImg = "Monster2";
        ImgNumber = 54;
        isAttack1 = true;
        isAttack2 = true;
        isAttack3 = true;
    }
    protected override void Update()
    {
        base.Update();
        // The ranges overlap: between 4 and 11 both Attack1 and Attack3 can qualify, and Attack1,
        // checked first, wins whenever its own position condition also holds.
        Attack1();
        Attack2();
        Attack3();
    }
    public void Attack1()
    {
        float dotS = Vector3.Dot(knight.transform.position - transform.position, transform.right);
        // The charge needs the monster's own y below -1.8 and the player between 2 and 12 away,
        // level within 2 and in front.
        if (transform.position.y < -1.8f && Mathf.Abs(yOffset) < 2 && xOffset < 12 && xOffset > 2 && currentAni == "Walk" && isAttack && dotS > 0 && isAttack1)
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack1 = false;
            AudioSrc.Instance.RoleClip(MonAudio, "Mon8_1");
            // NoBreak lasts 4 s, the same span as the run; the timed task restores Normal and
            // stops the clip only if the monster is still alive.
            MonState = RoleState.NoBreak;
            TimeTool.Instance.AddTimeTask(4f, () =>
            {
                if (!isDie)
                {
                    MonAudio.Stop();
                    MonState = RoleState.Normal;
                }
            }, 0, 1);
            monAni.AniConvert("Attack1");
            bool isFireCount = true;
            // dir is fixed at the trigger, so the charge keeps its starting direction even if the
            // monster turns.
            float dir = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
            // Sets velocity to 3 along the facing and 0 upward every 0.02 s for 200 ticks, so the
            // run lasts 4 s and covers about 12 units.
            TimeTool.Instance.AddTimeTask(0, () =>
           {
               if (!isDie)
               {
                   GetComponent<Rigidbody2D>().velocity = new Vector2(3f * dir, 0);
               }
           }, 0.02f, 200);
            // Spawns a footprint effect every 0.3 s, 13 times (about 3.6 s), at the monster's
            // first child, then detaches it so it stays behind.
            TimeTool.Instance.AddTimeTask(0f, () =>
            {
                if (!isDie)
                {
                    GameObject monFoots = Instantiate(ResSrc.Instance.BattleEfctPre("Effect8_1"), transform.GetChild(0));
                    monFoots.transform.localPosition = new Vector3(0, 0, 0);
                    monFoots.transform.SetParent(null);
                }
            }, 0.3f, 13);
            // The charge hit box is centred 1.2 below the monster and is tested for the 4 s of the
            // run; a hit deals 150 % of Attack (Attack 100 gives 150) and attaches an effect to
            // the player.
            TimeTool.Instance.AddTimeTask(0f, () =>
            {
                if (!isDie && isFireCount)
                {
                    Vector3 fireCtr = transform.position - new Vector3(0, 1.2f,0);
                    if (skillRele.HitTheTarget(fireCtr, knight, 2.2f, 2.7f, (int)(Attack * 1.5f), "HurtFly", 1, false, 0, 0, null))
                    {
                        Instantiate(ResSrc.Instance.BattleEfctPre("Effect8_4"), knight.transform.GetChild(7)).transform.localPosition = Vector3.zero;
                        isFireCount = false;
                    }
                }
            }, 0.02f, 200);
            // isAttack reopens at 5 s and the charge re-arms at 10 s, both from the trigger.
            TimeTool.Instance.AddTimeTask(5f, () =>
            {
                isAttack = true;
            }, 0, 1);
            TimeTool.Instance.AddTimeTask(10f, () =>
            {
                isAttack1 = true;
            }, 0, 1);
        }
    }
    public void Attack2()
    {
        // The player must be within 0.8 horizontally; there is no facing check.
        if (Mathf.Abs(yOffset) < 2 && xOffset < 0.8f && currentAni == "Walk" && isAttack && isAttack2)
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack2 = false;
            monAni.AniConvert("Attack2");
            isReadyAttack = false;
            TimeTool.Instance.AddTimeTask(0.5f, () =>
            {
                // The sound plays even when the animation was interrupted; only the tornado and
                // its hit need Attack2 to be current.
                AudioSrc.Instance.RoleClip(MonAudio, "Mon8_2");
                if (currentAni == "Attack2")
                {
                    bool isAttack2Count = true;
                    float dir = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                    GameObject monTornado = Instantiate(ResSrc.Instance.BattleEfctPre("Effect8_5"), transform);
                    monTornado.transform.localPosition = Vector3.zero;
                    monTornado.transform.SetParent(null);
                    // The tornado is placed 0.5 ahead of the monster and 2 below it.
                    monTornado.transform.position += new Vector3(0.5f * dir, -2, 0);
                    TimeTool.Instance.AddTimeTask(0, () =>
                    {
                        if (isAttack2Count)
                        {
                            // The hit box follows the monster's current position, not the tornado,
                            // and is tested for 25 ticks (0.5 s).
                            Vector3 tCtr = transform.position + new Vector3(0.5f * dir, -1.2f, 0);
                            if (skillRele.HitTheTarget(tCtr, knight, 1.6f, 1.6f, Attack, "HurtFly", 1, false, 0, 0, null))
                            {
                                isAttack2Count = false;
                            }
                        }
                    }, 0.02f, 25);
                }
                isReadyAttack = true;
            }, 0, 1);
            // isAttack reopens at 5 s and the tornado re-arms at 6 s.
            TimeTool.Instance.AddTimeTask(5, () =>
            {
                isAttack = true;
            }, 0, 1);
            TimeTool.Instance.AddTimeTask(6, () =>
            {
                isAttack2 = true;
            }, 0, 1);
        }
    }
    public void Attack3()
    {
        float dotS = Vector3.Dot(knight.transform.position - transform.position, transform.right);
        // Blasts need the player between 4 and 11 away, level within 2 and in front.
        if (Mathf.Abs(yOffset) < 2 && xOffset < 11 && xOffset > 4 && currentAni == "Walk" && isAttack && dotS > 0 && isAttack3)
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
                      AudioSrc.Instance.RoleClip(MonAudio, "Mon8_3");
                      // Three blasts land 3.5, 7 and 10.5 ahead along the facing, 1.6 below the
                      // monster.
                      for (int i = 1; i <= 3; i++)
                      {
                          GameObject Attack3Efct = Instantiate(ResSrc.Instance.BattleEfctPre("Effect8_2"), transform);
                          Attack3Efct.transform.localPosition = new Vector3(0, -1.6f, 0);
                          Attack3Efct.transform.SetParent(null);
                          float dir = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                          Attack3Efct.transform.position += new Vector3(3.5f * i * dir, 0, 0);
                          TimeTool.Instance.AddTimeTask(0, () =>
                          {
                              // All three blasts share isAttack3Count, which reopens 0.5 s after a
                              // hit, so for 3 s they land at most one 30 % hit per 0.5 s between
                              // them.
                              if (Attack3Efct != null && isAttack3Count)
                              {
                                  if (skillRele.HitTheTarget(Attack3Efct.transform.position, knight, 2.4f, 2.4f, (int)(Attack * 0.3f), "Hurt", 1, false, 0, 0, null))
                                  {
                                      isAttack3Count = false;
                                      TimeTool.Instance.AddTimeTask(0.5f, () =>
                                      {
                                          isAttack3Count = true;
                                      }, 0, 1);
                                  }
                              }
                          }, 0.02f, 150);
                          // The blast lives 3.1 s, just past the 3 s explosion, whose effect is
                          // spawned at the blast's transform.
                          Destroy(Attack3Efct, 3.1f);
                          TimeTool.Instance.AddTimeTask(3, () =>
                          {
                              AudioSrc.Instance.UIPlayAudio("Boom");
                              GameObject boomEfct = Instantiate(ResSrc.Instance.BattleEfctPre("Effect8_3"), Attack3Efct.transform);
                              boomEfct.transform.localPosition = Vector3.zero;
                              boomEfct.transform.SetParent(null);
                              // Each explosion tests once for 2 × Attack with "HurtFly", with no
                              // shared flag, so all three can hit.
                              skillRele.HitTheTarget(boomEfct.transform.position, knight, 2.4f, 2.4f, Attack * 2, "HurtFly", 1, false, 0, 0, null);
                          }, 0, 1);
                      }
                  }
                  isReadyAttack = true;
              }, 0, 1);
            // isAttack reopens at 8 s and the blasts re-arm at 20 s.
            TimeTool.Instance.AddTimeTask(8.0f, () =>
              {
                  isAttack = true;
              }, 0, 1);
            TimeTool.Instance.AddTimeTask(20, () =>
              {
                  isAttack3 = true;
              }, 0, 1);
        }
    }
}
