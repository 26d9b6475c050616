/*
 * Controls a melee monster built on MonsterConRoot. Each frame it checks whether the knight is
 * close and in front while the monster is walking. If so, ToAttack uses TimeTool delays to play
 * Attack1 and then allow attacking again. AttackHurt deals at most one hit per swing. The
 * isAttackCount flag is cleared after a hit and set again once the animation leaves Attack1.
 */
using Thor;
using UnityEngine;

public class Mon1 : MonsterConRoot
{
    protected override void Start()
    {
        base.Start();
        MonBigImg = "Monster1";
        ImgNumber = 53;
    }
    protected override void Update()
    {
        base.Update();
        // A positive value means the knight lies on the side transform.right points to, that is,
        // in front of the monster.
        float Dir = Vector3.Dot(knight.transform.position - transform.position, transform.right);
        if (Mathf.Abs(yOffset) < 1f && xOffset < 1.2f && currentAni == "Walk"&&isAttack&&Dir>0)
        {
            ToAttack();
        }
        AttackHurt();
         
       if(currentAni != "Attack1")
        {
            GetComponent<MyWeaponTrail>().heroIdle();
        }
        if (currentAni != "Attack1")
            isAttackCount = true;
    }
    public void ToAttack()
    {
        // Clearing these flags keeps Update from starting a second attack while the StartAtkTime
        // delay runs.
        isReadyAttack = false;
        isAttack = false;
        isWalk = false;
        isToObj = false;
        TimeTool.Instance.AddTimeTask(StartAtkTime, () =>
        {
            monAni.AniConvert("Attack1");//转变为攻击状态
            AudioSrc.Instance.RoleClip(MonAudio, "Mon1");
            TimeTool.Instance.AddTimeTask(AtkOneTime, () =>
            {
                isAttack = true;
                isToObj = true;
            });
            isReadyAttack = true;
        });
    }
    public void AttackHurt()
    {
        bool isHit = false;
        // Hits count only after 0.2 s into Attack1, and only once until isAttackCount is reset
        // below.
        if (currentAni == "Attack1" && currentAniTime > 0.2f && isAttackCount)
        {
            if (knight != null)
            {
                // Sign of the facing's x component: +1 when facing world right, -1 when facing
                // left.
                float dir = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                // Example: facing left at (4, 2), the hit box centre is (3.5, 1.5).
                Vector3 hitPos = new Vector3(transform.position.x + dir * 0.5f, transform.position.y - 0.5f, 0);
                isHit = skillRele.HitTheTarget(hitPos, knight, 1.5f, 1f, Attack, "Hurt", dir, false);
            }
            if (isHit)
                isAttackCount = false;
        }
    }
}
