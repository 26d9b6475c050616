/*
 * Drives a monster with a ranged flame attack and a close binding attack, each started from Update
 * when its distance checks pass while the monster walks and the shared isAttack gate is open.
 * Attack1 plays its animation at once and, from 1 s on, spawns a volley of flames five times, 0.5
 * s apart; each flame slides away along the facing. Attack2 drops a ground effect that can hit
 * once over 3 s and passes FixedToTarget, which holds the player in the Fixed state for 5 s. Both
 * attacks reopen isAttack after 8 s; Attack1 re-arms after 15 s, Attack2 after 10 s.
 */
using UnityEngine;

public class Mon7 : MonsterConRoot
{
    private bool isAttack1;
    private bool isAttack2;
    protected override void Start()
    {
        base.Start();
        MonBigImg = "Monster2";
        ImgNumber = 49;
        isAttack1 = true;
        isAttack2 = true;
    }
    protected override void Update()
    {
        base.Update();
        // When the player is within 1.5 and in front, both attacks qualify and Attack1 wins,
        // because it clears isAttack first.
        Attack1();
        Attack2();
    }
    public void Attack1()
    {
        float dotS = Vector3.Dot(knight.transform.position - transform.position, transform.right);
        // Flames reach up to 6 horizontally, and the player must be in front.
        if (Mathf.Abs(yOffset) < 1 && xOffset < 6 && currentAni == "Walk" && isAttack && dotS > 0 && isAttack1)
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack1 = false;
            monAni.AniConvert("Attack1");
            // Each volley checks that the monster is alive and still in Attack1, so leaving the
            // animation stops the remaining volleys.
            TimeTool.Instance.AddTimeTask(1f, () =>
             {
                 // Declared once per volley and captured by all its flames, so a whole volley hits
                 // the player at most once.
                 bool isFireCount = true;
                 if (!isDie && currentAni == "Attack1")
                 {
                     AudioSrc.Instance.RoleClip(MonAudio, "Mon7_1");
                     GameObject fires = Instantiate(ResSrc.Instance.BattleEfctPre("Effect7_3"), transform);
                     // The sign of the facing: the flames run the way the monster faces.
                     float dir = Mathf.Abs(Vector3.Dot(transform.right, Vector3.right)) / Vector3.Dot(transform.right, Vector3.right);
                     fires.transform.localPosition = new Vector3(0, -0.4f, 0);
                     for (int i = 0; i < fires.transform.childCount; i++)
                     {
                         Transform fire = fires.transform.GetChild(i);
                         // Each flame is detached a tick after spawning, so it stops following the
                         // monster; the per-iteration fire variable keeps each lambda bound to its
                         // own flame.
                         TimeTool.Instance.AddTimeTask(0.02f, () =>
                         {
                             fire.SetParent(null);
                         }, 0, 1);
                         // Each flame moves 0.1 per tick along the facing for 300 ticks (6 s).
                         // Flames are destroyed at 5 s, and the null checks use Unity's
                         // destroyed-object equality to stop touching them.
                         TimeTool.Instance.AddTimeTask(0f, () =>
                         {
                             if (fire != null)
                             {
                                 fire.Translate(Vector3.right * dir * 0.02f * 5f, Space.World);
                             }
                         }, 0.02f, 300);
                         TimeTool.Instance.AddTimeTask(0f, () =>
                         {
                             if (isFireCount && fire != null)
                             {
                                 // Each flame is tested for 250 ticks (5 s), matching its 5 s
                                 // lifetime, and deals 30 % of Attack.
                                 if (skillRele.HitTheTarget(fire.transform.position, knight, 1.4f, 1.3f, (int)(Attack * 0.3f), "Hurt", 1, false, 0, 0, null))
                                 {
                                     isFireCount = false;
                                     Destroy(fire.gameObject, 0.2f);
                                 }
                             }
                         }, 0.02f, 250);
                         if (fire != null)
                         {
                             Destroy(fire.gameObject, 5);
                         }
                     }
                 }
             }, 0.5f, 5);
            // Unlike the flames, these cooldown timers are counted from the trigger itself.
            TimeTool.Instance.AddTimeTask(8f, () =>
             {
                 isAttack = true;
             }, 0, 1);
            TimeTool.Instance.AddTimeTask(15f, () =>
             {
                 isAttack1 = true;
             }, 0, 1);
        }
    }
    public void Attack2()
    {
        // There is no facing check, so this attack also starts when the player is right behind the
        // monster.
        if (Mathf.Abs(yOffset) < 1f && xOffset < 1.5f && currentAni == "Walk" && isAttack && isAttack2)
        {
            isWalk = false;
            isToObj = false;
            isAttack = false;
            isAttack2 = false;
            monAni.AniConvert("Attack2");
            TimeTool.Instance.AddTimeTask(1f, () =>
             {
                 // If the monster has left Attack2 within the first second, the effect never
                 // spawns.
                 if (currentAni == "Attack2")
                 {
                     AudioSrc.Instance.RoleClip(MonAudio, "Mon7_2");
                     bool isAttack2Count = true;
                     GameObject fixedRole = Instantiate(ResSrc.Instance.BattleEfctPre("Effect7_2"), transform);
                     fixedRole.transform.localPosition = new Vector3(0f, -1f, 0);
                     // The effect is detached so it stays where it was cast, 1 below the monster.
                     fixedRole.transform.SetParent(null);
                     // Tests every 0.02 s for 150 ticks (3 s), the same span as the effect's
                     // lifetime; the hit box is centred 2 above the effect.
                     TimeTool.Instance.AddTimeTask(0, () =>
                     {
                         if (fixedRole != null && isAttack2Count)
                         {
                             Vector3 tarPos = fixedRole.transform.position + new Vector3(0, 2f, 0);
                             if (skillRele.HitTheTarget(tarPos, knight, 3f, 4f, Attack, "Hurt", 1f, false, 0, 0, FixedToTarget))
                             {
                                 isAttack2Count = false;
                             }
                         }
                     }, 0.02f, 150);
                     Destroy(fixedRole, 3f);
                 }
             }, 0f, 1);
            TimeTool.Instance.AddTimeTask(8f, () =>
           {
               isAttack = true;
           }, 0, 1);
            TimeTool.Instance.AddTimeTask(10f, () =>
             {
                 isAttack2 = true;
             }, 0, 1);
        }
    }
    public void FixedToTarget()
    {
        // The effect is parented to the player's child at index 7 so it moves with the player, and
        // it lasts the 5 s of the hold.
        GameObject fixedTar = Instantiate(ResSrc.Instance.BattleEfctPre("Effect7_1"), knight.transform.GetChild(7));
        fixedTar.transform.localPosition = new Vector3(0, -0.5f, 0);
        Destroy(fixedTar, 5);
        // Fixed replaces Normal or StreamBlood only; any other state is kept.
        if (knight.GetComponent<PlayerControl>().CurrentState == RoleState.Normal || knight.GetComponent<PlayerControl>().CurrentState == RoleState.StreamBlood)
        {
            knight.GetComponent<PlayerControl>().CurrentState = RoleState.Fixed;
        }
        // Releases the player after 5 s, and only if nothing else has changed the state in the
        // meantime.
        TimeTool.Instance.AddTimeTask(5f, () =>
         {
             if (knight.GetComponent<PlayerControl>().CurrentState == RoleState.Fixed)
             {
                 knight.GetComponent<PlayerControl>().CurrentState = RoleState.Normal;
             }
         }, 0, 1);
    }
}
