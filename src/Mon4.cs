/*
 * Drives a monster that casts two light balls half a second apart when the player is ahead, within
 * 6 units horizontally and 1 vertically. Each ball flies forward under a DOTween move and is
 * polled for one hit. On a hit it bursts with an effect placed at the player. The shared isAttack
 * flag comes back after 6 s.
 */
using UnityEngine;
using DG.Tweening;
public class Mon4 : MonsterConRoot
{
    #region Function
    protected override void Start()
    {
        base.Start();
        MonBigImg = "Monster1";
        ImgNumber = 4;
    }
    protected override void Update()
    {
        base.Update();
        AttackFire();
    }
    public void AttackFire()
    {

        float Dir = Vector3.Dot(knight.transform.position - this.transform.position, this.transform.right);
        if (Mathf.Abs(yOffset) < 1f && xOffset < 6f && currentAni == "Walk" && Dir > 0 &&isAttack  )
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            monAni.AniConvert("Attack1");
            // With 0.5 and 2 after the body, the cast runs twice, at 0.5 s and 1 s, and each run
            // rechecks the Attack1 animation.
            TimeTool.Instance.AddTimeTask(0.5f, ()=> 
            {
                // Declared inside the repeating task, so each of the two balls has its own one-hit
                // gate.
                bool isFireCount = true;
                if (currentAni == "Attack1")
                {
                    AudioSrc.Instance.RoleClip(MonAudio, "Mon4");

                    // Launched from the first child of the monster's eleventh child, then
                    // detached.
                    GameObject lightball = Instantiate(ResSrc.Instance.BattleEfctPre("Effect4_2"), transform.GetChild(10).GetChild(0));
                    lightball.transform.localPosition = new Vector3(0, 0, 0);
                    lightball.transform.SetParent(null);
                    lightball.transform.rotation = new Quaternion(0, 0, 0, lightball.transform.rotation.w);
                    lightball.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
                    float Flip = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                    // Same flight as the Mon3 fireball: 20 units in 10 s, cut short by the 5 s
                    // Destroy.
                    lightball.transform.DOMove(lightball.transform.position + new Vector3(20 * Flip, 0, 0), 10);
                    TimeTool.Instance.AddTimeTask(0, ()=> 
                    {
                        if (isFireCount && lightball != null && skillRele.HitTheTarget(lightball.transform.position, knight,
                 1.4f, 1.3f, Attack, "HurtFly", 1, false, 0, 0))
                        {
                            isFireCount = false;
                            Destroy(lightball, 0.2f);
                            // Placed on the player's eighth child and then detached, so the burst
                            // stays where the hit happened.
                            GameObject boom = Instantiate(ResSrc.Instance.BattleEfctPre("Effect4_1"), knight.transform.GetChild(7));
                            boom.transform.localPosition = new Vector3(0, 0, 0);
                            boom.transform.SetParent(null);
                            AudioSrc.Instance.RoleClip(MonAudio, "Boom");//魔法爆炸的音效
                        }
                    },0.02f,250);
                    if (lightball) Destroy(lightball, 5f);
                }
            },0.5f,2);
            TimeTool.Instance.AddTimeTask(6f, ()=> 
            {
                isAttack = true;
            },0,1);
        }
    }
    #endregion
}
