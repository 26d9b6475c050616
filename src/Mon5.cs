/*
 * Drives a monster with two ranged attacks, each behind its own cooldown flag and the shared
 * isAttack flag. Attack1 fires a heart whose hit calls StateToSleep, which puts the player to
 * sleep for up to 3 s. Attack2 raises three water columns in a row ahead. Update tries Attack1
 * first, so when both are ready and in range the heart wins, and clearing isAttack blocks Attack2
 * that frame. isAttack returns after 5 s, and each attack's own flag after 10 s.
 */
using UnityEngine;
using DG.Tweening;

public class Mon5 : MonsterConRoot
{
    #region Field
    bool isAttack1,isAttack2;
    #endregion
    #region Function
    protected override void Start()
    {
        base.Start();
        MonBigImg = "Monster2";
        ImgNumber =7;
        isAttack1 = true;
        isAttack2 = true;
    }
    protected override void Update()
    {
        base.Update();
        Attack1();
        Attack2();
    }
    public void Attack1()
    {

        // Positive when the player is ahead along the monster's facing axis.
        float Dir = Vector3.Dot(knight.transform.position - this.transform.position, this.transform.right);
        if (Mathf.Abs(yOffset) < 1f && xOffset < 6f && currentAni == "Walk" && isAttack && Dir > 0 && isAttack1 )
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack1 = false;
            monAni.AniConvert("Attack1");
            TimeTool.Instance.AddTimeTask(0.5f, ()=> 
            {
                // Declared inside the task, so the heart from each cast has its own one-hit gate.
                bool isFireCount = true;
                if (currentAni == "Attack1")
                {
                    AudioSrc.Instance.RoleClip(MonAudio, "Mon5_1");//爱心魔法发射的音效
                    GameObject heart = Instantiate(ResSrc.Instance.BattleEfctPre("Effect5_1"), transform.GetChild(10).GetChild(0));
                    heart.transform.localPosition = new Vector3(0, 0, 0);
                    heart.transform.SetParent(null);
                    heart.transform.rotation = new Quaternion(0, 0, 0, heart.transform.rotation.w);
                    float Flip = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                    heart.transform.DOMove(heart.transform.position + new Vector3(20 * Flip, 0, 0), 10);
                    TimeTool.Instance.AddTimeTask(0, ()=> 
                    {
                        // Half of Attack as damage, with Idle as the reaction name and
                        // StateToSleep passed as the last argument.
                        if (isFireCount && heart != null && skillRele.HitTheTarget(heart.transform.position, knight,
             1.4f, 1.3f, (int)(Attack * 0.5f), "Idle", 1, false, 0, 0, ()=> { StateToSleep(); }))
                        {
                            isFireCount = false;
                            // One hit per heart; it lingers 0.2 s after the hit.
                            Destroy(heart, 0.2f);
                        }
                    },0.02f,250);
                    if (heart != null)
                        Destroy(heart, 5f);

                }
            },0,1);
            TimeTool.Instance.AddTimeTask(5f, ()=> 
            {
                isAttack = true;
            },0,1);
            TimeTool.Instance.AddTimeTask(10f, ()=> 
            {
                isAttack1 = true;
            },0,1);
        }
    }

    public void StateToSleep()
    {
        // The sleep effect starts at the player's eighth child and is detached there.
        GameObject attackEfct = Instantiate(ResSrc.Instance.BattleEfctPre("Effect5_2"), knight.transform.GetChild(7));
        attackEfct.transform.localPosition = new Vector3(0, 0, 0);
        attackEfct.transform.SetParent(null);
        // Only Normal, StreamBlood and Fixed give way to Sleep; any other player state is left
        // unchanged.
        if (knight.GetComponent<PlayerControl>().CurrentState == RoleState.Normal || knight.GetComponent<PlayerControl>().CurrentState == RoleState.StreamBlood || knight.GetComponent<PlayerControl>().CurrentState == RoleState.Fixed)
        {
            knight.GetComponent<PlayerControl>().CurrentState = RoleState.Sleep;
        }
        // After 3 s the player wakes only if still asleep, so a state set meanwhile is not
        // overwritten. A second sleep within those 3 s is still ended by the first timer.
        TimeTool.Instance.AddTimeTask(3f, ()=> 
        {
            if (knight.GetComponent<PlayerControl>().CurrentState == RoleState.Sleep)
            {
                knight.GetComponent<PlayerControl>().CurrentState = RoleState.Normal;
            }
        },0,1);
        AudioSrc.Instance.RoleClip(MonAudio, "Mon5_2");//心魔咒发射的音效
    }
 
    public void Attack2()
    {

        float Dir = Vector3.Dot(knight.transform.position - this.transform.position, this.transform.right);
        if (Mathf.Abs(yOffset) < 1f && xOffset < 6f && currentAni == "Walk" && isAttack && Dir > 0 && isAttack2 )
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack2 = false;
            monAni.AniConvert("Attack2");
            TimeTool.Instance.AddTimeTask(0.5f, ()=> 
            {
                if (currentAni == "Attack2")
                {
                    AudioSrc.Instance.RoleClip(MonAudio, "Mon5_3");//水流技能发射的音效
                    // c = 1 to 3 places the columns 2, 4 and 6 units ahead and 1 unit below the
                    // monster.
                    for ( int c = 1; c <= 3; c++)
                    {
                        // Declared inside the loop, so each column has its own gate and its own
                        // 0.5 s lockout after a hit.
                        bool isAttack2Count = true;
                        Debug.Log(isAttack2);
                        GameObject Water = Instantiate(ResSrc.Instance.BattleEfctPre("Effect5_3"), transform);
                        Water.transform.localPosition = new Vector3(0, 0, 0);
                        Water.transform.SetParent(null);
                        Water.transform.position = this.transform.position - new Vector3(0, 1, 0);
                        float Flip = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                        Water.transform.position += new Vector3(2 * c  * Flip, 0, 0);
                        // 150 runs of 0.02 s cover the column's 3 s lifetime.
                        TimeTool.Instance.AddTimeTask(0, ()=> 
                        {
                            if (Water != null && isAttack2Count)
                            {
                                // Hit test 1.3 units above the column base, with 20% of Attack as
                                // damage; e.g. Attack 50 gives 10.
                                Vector3 pos = Water.transform.position + new Vector3(0, 1.3f, 0);
                                if (skillRele.HitTheTarget(pos, knight,
                                      1.4f, 2.7f, (int)(Attack * 0.2f), "Hurt", 1, false, 0, 0))
                                {
                                    isAttack2Count = false;
                                    TimeTool.Instance.AddTimeTask(0.5f, ()=> 
                                    {
                                        isAttack2Count =true;
                                    },0,1);
                                    // The splash starts at the player's eighth child and is
                                    // detached there.
                                    GameObject hitEfct = Instantiate(ResSrc.Instance.BattleEfctPre("Effect5_4"), knight.transform.GetChild(7));
                                    hitEfct.transform.localPosition = new Vector3(0, 0, 0);
                                    hitEfct.transform.SetParent(null);
                                }
                            }
                        },0.02f,150);
                        Destroy(Water, 3f);
                    }

                }
            },0,1);

            // isAttack comes back after 5 s, and Attack2 itself after 10 s.
            TimeTool.Instance.AddTimeTask(5f, ()=> 
            {
                isAttack = true;
            },0,1);

            TimeTool.Instance.AddTimeTask(10f, ()=> 
            {
                isAttack2 = true;
            },0,1);

        }
    }
    #endregion

}
