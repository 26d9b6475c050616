/*
 * Drives a monster that throws one fireball forward when the player is ahead, within 6 units
 * horizontally and level with it. It then waits 5 s before it can throw again. The ball is
 * detached from the monster, moved forward with DOTween and polled for a single hit until it is
 * destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class Mon3 : MonsterConRoot
{
    #region Function
    protected override void Start()
    {
        base.Start();
        MonBigImg = "Monster1";
        ImgNumber =52;
    }
    protected override void Update()
    {
        base.Update();
        AttackFire();
    }
    public void AttackFire()
    {
        float Dir = Vector3.Dot(knight.transform.position - this.transform.position, this.transform.right);
        if (Mathf.Abs(yOffset) < 1f && xOffset < 6f && currentAni == "Walk" && Dir > 0&& isAttack )
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            monAni.AniConvert("Attack1");
            TimeTool.Instance.AddTimeTask(0.5f, ()=> 
            {
                bool isFireCount = true ;
                if (currentAni == "Attack1")
                {
                    AudioSrc.Instance.RoleClip(MonAudio, "Mon3");
                    // Spawns at the first child of the monster's first child, then is released so
                    // it doesn't follow the monster.
                    GameObject fire = Instantiate(ResSrc.Instance.BattleEfctPre("Effect3"), transform.GetChild(0).GetChild(0));
                    fire.transform.localPosition = new Vector3(0, 0, 0);
                    fire.transform.SetParent(null);
                    // Keeps only w of the rotation, dropping its x, y and z parts.
                    fire.transform.rotation = new Quaternion(0, 0, 0, fire.transform.rotation.w);
                    // Only a right-facing shot is shrunk to half size; a left-facing one keeps the
                    // prefab scale.
                    if (Vector3.Dot(transform.right, Vector3.right) > 0)
                        fire.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                    float Flip = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                    // Tweened 20 units over 10 s, but the 5 s Destroy stops it after about 10
                    // units.
                    fire.transform.DOMove(fire.transform.position + new Vector3(20 * Flip, 0, 0), 10);
                    // 250 runs of 0.02 s match the 5 s lifetime.
                    TimeTool.Instance.AddTimeTask(0, ()=> 
                    {
                        if (isFireCount && fire != null
                        && skillRele.HitTheTarget(fire.transform.position, knight, 1.4f, 1.3f,
                        Attack, "Hurt", 1, false, 0, 0))
                        {
                            // One hit per ball; the ball lingers 0.2 s after the hit.
                            isFireCount = false;
                            Destroy(fire, 0.2f);
                        }
                    },0.02f,250);
                    if (fire != null)
                        Destroy(fire, 5f);
                }
            },0,1);
            TimeTool.Instance.AddTimeTask(5f, ()=> 
            {
                isAttack = true;
            },0,1);
        }
    }
    #endregion
}
