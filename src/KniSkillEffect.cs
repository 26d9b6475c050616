/*
 * Turns the knight's attack and skill animations into spawned effect objects, sounds and damage on
 * tagged targets. Each frame, Update rebuilds the target lists and reads the facing. It then
 * checks the current animation name to fire the three basic attacks, the down attack and the
 * Skill3 landing blast; each is guarded by a latch field or flag so it fires once per play. The
 * public SkillEffect methods fire when called, and every hit goes through
 * SkillReleaser.HitTheTarget. Multi-tick skills schedule repeating TimeTool tasks whose
 * per-monster cooldown flags live in closures. Init must run before the first Update, because
 * Update reads playerCrl.
 */
using DG.Tweening;
using UnityEngine;

public class KniSkillEffect : MonoBehaviour
{
    private GameObject goAttack1;
    private GameObject goAttack2;
   private GameObject goAttack3;
    public bool isDownAttack;
    private GameObject goSkill1;
    private GameObject goSkill3;
    /// <summary>
    /// Fixed 100-slot buffer rebuilt every frame: Monster-tagged objects first, then the boss, then
    /// nulls. Every hit loop stops at the first null, so a missing boss simply ends the list at
    /// that slot.
    /// </summary>
    public GameObject[] MonstersAll = new GameObject[100];
    private float playerDir;
    /// <summary>
    /// Created in Init; every damage call in this class goes through this one instance.
    /// </summary>
    private SkillReleaser skillRele;
    private Rigidbody2D playerRig;
    private PlayerControl playerCrl;
    public GameObject[] Monsters;
    public GameObject[] Graves;
    private GameObject knight;

    /// <summary>
    /// Set by AwakeInstance, which must be called before other code reads Instance.
    /// </summary>
    public static KniSkillEffect Instance;

    public void AwakeInstance()
    {
        Instance = this;
    }

    /// <summary>
    /// Caches the knight from BattleSys together with its Rigidbody2D and PlayerControl.
    /// isDownAttack starts true so the first down attack can fire.
    /// </summary>
    public void Init()
    {
        this.skillRele = new SkillReleaser();
        this.knight = BattleSys.Instance.Knight;
        this.playerRig = this.knight.GetComponent<Rigidbody2D>();
        this.playerCrl = this.knight.GetComponent<PlayerControl>();
        this.isDownAttack = true;
    }

    private void Update()
    {
        // Target lists refresh before any effect runs, so this frame's hits see current monsters
        // and graves. playerDir is read before the effects that use it for offsets and pass it to
        // HitTheTarget.
        this.UpdateMonster();
        this.UpdateGrave();
        this.playerDir = this.playerCrl.PlayerDir();
        this.AttackEffect1();
        this.AttackEffect2();
        this.AttackEffect3();
        this.DownSkillEffectPre();
        this.SkillEffect3Pre();
    }

    private void UpdateMonster() 
    {
        // Clearing every slot first matters. Without it, entries from an earlier frame with more
        // monsters would survive past the new boss slot and still be hit, since the loops stop
        // only at a null.
        for (int i = 0; i < MonstersAll.Length; i++)
        {
            MonstersAll[i] = null;
        }
        this.Monsters = GameObject.FindGameObjectsWithTag("Monster");
        for (int i = 0; i < Monsters.Length; i++)
        {
            this.MonstersAll[i] = Monsters[i];
        }
        // The boss goes in the slot right after the last monster; if FindWithTag finds none, this
        // slot stays null and ends the list. With 100 slots, this relies on fewer than 100
        // Monster-tagged objects.
        this.MonstersAll[Monsters.Length] = GameObject.FindWithTag("Boss");
    }

     private void UpdateGrave()
    {
        // Replaced wholesale each frame; graves take hits only from the three basic attacks.
        this.Graves = GameObject.FindGameObjectsWithTag("grave");
    }

    private void AttackEffect1()
     {
         // goAttack1 is the once-per-play latch. The effect spawns and hits only while it is null.
         // Destroying it when the animation leaves Attack1 lets the next Attack1 fire again.
         if (KniAniMng.Instance.CurrentAni == "Attack1" && this.goAttack1 == null)
         {
            AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio, "AttackEfct1");
            // Stays parented to the knight with a world offset of 0.5 units along the facing, so
            // the slash follows the knight until the animation ends.
            this.goAttack1 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("AttackEffect1"),this.knight.transform);
             this.goAttack1.transform.position = this.knight.transform.position + new Vector3(0.5f * playerDir ,  0, 0);

             if (Graves != null)
             {
                 foreach (var Grave in Graves)
                 {
                     // Graves always take a flat 1 damage, with no hit animation and no double,
                     // whatever the weapon.
                     skillRele.HitTheTarget(this.goAttack1.transform.position, Grave, 1.8f, 2f, 1, null, this.playerDir, false);
                 }
             }

             if (MonstersAll != null)
             {
                 // AttackValue is rolled once per swing, so every monster hit by this swing shares
                 // the same isDouble.
                 bool isDouble = this.playerCrl.AttackValue();
                 foreach (var Monster in MonstersAll)
                 {
                     if (Monster == null)
                     {
                         break;
                     }
                    // A weapon whose imgNumber is 36 multiplies damage by 4: currentAttack 10
                    // deals 40 instead of 10.
                    if (playerCrl.CurrentWpn.imgNumber == 36)
                    {
                        skillRele.HitTheTarget(this.goAttack1.transform.position, Monster, 1.8f, 2f, this.playerCrl.currentAttack * 4, "Hurt", this.playerDir, isDouble);
                    }
                    else
                    {
                        skillRele.HitTheTarget(this.goAttack1.transform.position, Monster, 1.8f, 2f, this.playerCrl.currentAttack, "Hurt", this.playerDir, isDouble);
                    }
                    

                }
             }   
        }
         else if (KniAniMng.Instance.CurrentAni != "Attack1" && this.goAttack1 != null)
         {
             GameObject.Destroy(this.goAttack1);
         }

     }

    private void AttackEffect2()
    {
        // Same latch pattern as Attack1, keyed on goAttack2.
        if (KniAniMng.Instance.CurrentAni == "Attack2"  &&  this.goAttack2 == null)
        {
            AudioSrc.Instance.RoleClip(this.playerCrl.KniAniAudio, "KniAttack2");
            AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio, "AttackEfct2");
            this.goAttack2 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("AttackEffect2"), this.knight.transform);
            this.goAttack2.transform.position = this.knight.transform.position + new Vector3(0.5f * playerDir , 0 , 0);
             if (Graves != null)
             {
                 foreach (var Grave in Graves)
                 {
                    skillRele.HitTheTarget(this.goAttack2.transform.position, Grave, 1.8f, 2f, 1, null, this.playerDir, false);
                }
             }

             if (MonstersAll != null)
             {
                 bool isDouble = this.playerCrl.AttackValue();
                 foreach (var Monster in MonstersAll)
                 {
                    if (Monster == null)
                    {
                        break;
                    }
                    if (playerCrl.CurrentWpn.imgNumber == 36)
                    {
                        skillRele.HitTheTarget(this.goAttack2.transform.position, Monster, 1.8f, 2f, this.playerCrl.currentAttack * 4, "Hurt", this.playerDir, isDouble);
                    }
                    else
                    {
                        skillRele.HitTheTarget(this.goAttack2.transform.position, Monster, 1.8f, 2f, this.playerCrl.currentAttack, "Hurt", this.playerDir, isDouble);
                    }
                    

                }
             }
        }
        else if (KniAniMng.Instance.CurrentAni != "Attack2" && this.goAttack2 != null)
        {
             GameObject.Destroy(this.goAttack2);
        }


    }

    private void AttackEffect3()
    {
        // The latch clears when the 0.6 s Destroy below removes goAttack3, not when the animation
        // changes.
        if (KniAniMng.Instance.CurrentAni == "Attack3"  &&  this.goAttack3 == null)
        {
            AudioSrc.Instance.RoleClip(this.playerCrl.KniAniAudio, "KniAttack3");
            AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio, "AttackEfct3");
            this.goAttack3 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("AttackEffect3"), this.knight.transform);
            // The offset (1.5, 0.8) is set while still parented, so it is in the knight's local
            // space. SetParent(null) then keeps that world position and leaves the effect behind
            // as the knight moves.
            this.goAttack3.transform.localPosition = new Vector2(1.5f, 0.8f);
            this.goAttack3.transform.SetParent(null);
            // The hit centre sits 0.4 units back toward the knight from the effect's world
            // position.
            Vector3 magicPos = this.goAttack3.transform.position - new Vector3(0.4f * playerDir, 0, 0);
             if (Graves != null)
             {
                 foreach (var Grave in Graves)
                 {
                    skillRele.HitTheTarget(magicPos, Grave, 1.8f, 2f, 1, null, this.playerDir, false);
                }
             }

             if (MonstersAll != null)
             {
                 bool isDouble = this.playerCrl.AttackValue();
                 foreach (var Monster in MonstersAll)
                 {
                    if (Monster == null)
                    {
                        break;
                    }
                    if (playerCrl.CurrentWpn.imgNumber == 36)
                    {
                        // Attack3 truncates after a 1.5 multiplier: currentAttack 10 gives
                        // (int)(10 × 1.5 × 4) = 60 with weapon 36, or 15 otherwise. It uses
                        // HurtFly instead of Hurt and a wider first range value of 2.
                        skillRele.HitTheTarget(magicPos, Monster, 2f, 2f, (int)(this.playerCrl.currentAttack * 1.5f * 4), "HurtFly", this.playerDir, isDouble);
                    }
                    else
                    {
                        skillRele.HitTheTarget(magicPos, Monster, 2f, 2f, (int)(this.playerCrl.currentAttack * 1.5f), "HurtFly", this.playerDir, isDouble);
                    }
                    

                }
             }
             GameObject.Destroy(this.goAttack3, 0.6f);
            
        }

    }

    /// <summary>
    /// Only sets velocity: 5 units/s along the facing, with vertical velocity zeroed. It spawns and
    /// hits nothing.
    /// </summary>
    public void DownSkillEffect()
    {
        this.playerRig.velocity = new Vector2(5f * this.playerCrl.PlayerDir(), 0);

    }

    public void DownSkillEffectPre()
    {
        // Needs the DwonAttak animation, a grounded knight and isDownAttack set. Clearing the flag
        // here and restoring it after 1 s limits the blast to once per second even if the
        // animation keeps playing.
        if (KniAniMng.Instance.CurrentAni == "DwonAttak" && this.playerCrl.isGronud && this.isDownAttack)
        {
            this.isDownAttack = false;
            TimeTool.Instance.AddTimeTask(1f,delegate 
            {
                this.isDownAttack = true;

            },0, 1);
            AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio , "DownAttackEfct");
            this.knight.GetComponent<MyWeaponTrail>().heroIdle();
            GameObject goDownAttack = GameObject.Instantiate(ResSrc.Instance.SkillEffect("DownAttack"), this.knight.transform);
            goDownAttack.transform.localPosition = new Vector2(0, -0.3f);
            goDownAttack.transform.SetParent(null);
            // Hits are centred 0.6 above the effect, which was placed 0.3 below the knight. Graves
            // are not hit by this attack.
            Vector3 attackFlyPos = goDownAttack.transform.position + new Vector3(0, 0.6f, 0);
            if (MonstersAll != null)
            {
                bool isDouble = this.playerCrl.AttackValue();
                foreach (var Monster in MonstersAll)
                {
                    if (Monster == null)
                    {
                        break;
                    }
                    skillRele.HitTheTarget(attackFlyPos, Monster, 2.8f, 1.2f,(int)(this.playerCrl.currentAttack * 1.5f), "HurtFly", this.playerDir, isDouble);
                }
            }
            GameObject.Destroy(goDownAttack, 1f);
        }
    }

    public void SkillEffect1()
    {

        AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio , "Skill1");
        // Stops the shared effect audio after 2 s, but only if the knight object still exists.
        TimeTool.Instance.AddTimeTask(2f, delegate {

            if (this.knight != null)
            {
                this.playerCrl.SklEfctAudio.Stop();
            }
        }, 0, 1);
        this.goSkill1 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("SkillEffect1"), this.knight.transform);
        this.goSkill1.transform.localPosition = new Vector2(2.42f, 1.06f);
        this.goSkill1.transform.SetParent(null);
        if (MonstersAll != null)
        {
            bool isDouble = this.playerCrl.AttackValue();
            foreach (var Monster in MonstersAll)
            {
                if (Monster == null)
                {
                    break;
                }
                // Declared inside the loop, so each monster's closure gets its own copies: a hit
                // on one monster puts only that monster on its 0.3 s cooldown.
                bool isSkill1Count = true;
                bool isHit = false;
                // The repeat arguments give 0.02 × 105 = 2.1, the same span as goSkill1's Destroy
                // below. Damage applies only while the Skill1 animation plays, so cutting it short
                // stops the hits; currentSklAtk 10 deals (int)(10 × 0.8) = 8 per hit.
                TimeTool.Instance.AddTimeTask(0,delegate {
                    if (isSkill1Count && KniAniMng.Instance.CurrentAni == "Skill1")
                    {
                        isHit = skillRele.HitTheTarget(this.goSkill1.transform.position, Monster, 3f, 2.8f, (int)(this.playerCrl.currentSklAtk * 0.8f), "Hurt", playerDir, isDouble);
                        if (isHit)
                        {
                            isSkill1Count = false;
                           TimeTool.Instance.AddTimeTask(0.3f, delegate {
                               
                               isSkill1Count = true;

                           },0, 1);
                        }
                    }
                
                },0.02f, 105);
            }
        }
        // goSkill1 is a field read by the closures. A second cast within 2.1 s overwrites it, and
        // the earlier closures then use the new effect's position.
        GameObject.Destroy(this.goSkill1, 2.1f);

    }

    public void SkillEffect2()
    {
        //无敌
        Physics2D.IgnoreLayerCollision(9, 12);
        Physics2D.IgnoreLayerCollision(9, 14);
        // The trailing SkillEffect2_1 is left behind at (-1.1, -0.2) from the knight. It lasts
        // 0.66 s, the same span as the invincible state set below.
        GameObject goSkill2_1 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("SkillEffect2_1"), this.knight.transform);
        goSkill2_1.transform.localPosition = new Vector2(-1.1f, -0.2f);
        goSkill2_1.transform.SetParent(null);
        GameObject.Destroy(goSkill2_1, 0.66f);
        AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio, "Skill2");
        GameObject goSkill2_2 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("SkillEffect2_2"), this.knight.transform);
        goSkill2_2.transform.localPosition = new Vector2(0, 0.3f);
        this.playerCrl.CurrentState = RoleState.Invincible;
        TimeTool.Instance.AddTimeTask(0.66f,delegate {
            this.playerCrl.CurrentState = RoleState.Normal;

        },0, 1);
        if (MonstersAll != null)
        {
            bool isDouble = this.playerCrl.AttackValue();
            foreach (var Monster in MonstersAll)
            {
                // Each monster is hit at most once per cast, because isSkill2Count is never set
                // back to true. Polling covers 30 ticks × 0.02 = 0.6 s at currentSklAtk × 7, e.g.
                // 10 → 70.
                bool isSkill2Count = true;
                bool isHit = false;
                if (Monster == null)
                {
                    break;
                }
                TimeTool.Instance.AddTimeTask(0,delegate {
                    if (isSkill2Count)
                    {
                        isHit = skillRele.HitTheTarget(goSkill2_2.transform.position, Monster, 2.4f, 2f, this.playerCrl.currentSklAtk * 7, "Hurt", this.playerDir, isDouble);
                        if (isHit)
                        {
                            isSkill2Count = false;
                        }
                    }
                },0.02f, 30);
            }
        }
        // goSkill2_2 stays parented to the knight, so it travels with the dash.
        GameObject.Destroy(goSkill2_2, 0.7f);
        // The 20 units/s dash along the facing starts after the effects and hit tasks are in
        // place; vertical velocity is zeroed.
        this.playerRig.velocity = new Vector2(20f * this.playerCrl.PlayerDir(), 0);

    }

    public void SkillEffect3()
    {
        // Launches the knight straight up. The landing blast comes later from SkillEffect3Pre,
        // which Update checks every frame, not from this method.
        this.playerRig.velocity = new Vector2(0, 30f);
        AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio , "Skill3_1");
        // Collisions between layers 9 and 0 are ignored for 0.5 s, the same span SkillEffect3Pre
        // waits into the Skill3 animation before the landing can trigger.
        Physics2D.IgnoreLayerCollision(9, 0);
        TimeTool.Instance.AddTimeTask(0.5f, delegate {

            Physics2D.IgnoreLayerCollision(9, 0, false);
        }, 0, 1);
        // Invincibility lasts 1.6 s, longer than the 0.5 s collision ignore above.
        this.playerCrl.CurrentState = RoleState.Invincible;
        TimeTool.Instance.AddTimeTask(1.6f,delegate {
            this.playerCrl.CurrentState = RoleState.Normal;

        }, 0, 1);
    }


    private void SkillEffect3Pre()
    {
        // Fires on landing: Skill3 is playing, more than 0.5 s into it, the knight is grounded,
        // and goSkill3 is null; the 1 s Destroy below clears it for the next cast.
        if (KniAniMng.Instance.CurrentAni == "Skill3" && this.goSkill3 == null && KniAniMng.Instance.CurrentAniTime > 0.5f && this.playerCrl.isGronud)
        {
            AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio , "Skill3_2");
            this.goSkill3 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("SkillEffect3"), this.knight.transform);
            this.goSkill3.transform.localPosition = new Vector2(0 , - 0.5f);
            this.goSkill3.transform.SetParent(null);
            // The blast is centred 2.9 above the effect, which sits 0.5 below the knight. Damage
            // is currentSklAtk × 20 (e.g. 10 → 200) with HurtFly, and graves are not hit.
            Vector3 attackFlyPos = this.goSkill3.transform.position + new Vector3(0 , 2.9f , 0);
            if (MonstersAll != null)
            {
                bool isDouble = this.playerCrl.AttackValue();
                foreach (var Monster in MonstersAll)
                {
                    if (Monster == null)
                    {
                        break;
                    }
                    this.skillRele.HitTheTarget(attackFlyPos, Monster, 12.5f, 5.8f, this.playerCrl.currentSklAtk * 20, "HurtFly", this.playerDir, isDouble);

                }
            }
            GameObject.Destroy(this.goSkill3, 1f);
        }
    }
    public void SkillEffect4()
    {
        AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio , "Skill4");
        // The audio stop at 3 s lines up with the 3 s Destroy of the five SkillEffect4_1 objects.
        TimeTool.Instance.AddTimeTask(3 , delegate {

            this.playerCrl.SklEfctAudio.Stop();
        },0,1);
        GameObject goSkill4 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("SkillEffect4_2"), this.knight.transform);
        goSkill4.transform.localPosition = new Vector2(-0.5f , -0.5f);
        goSkill4.transform.SetParent(null);
        GameObject.Destroy(goSkill4 , 1.5f);
        // Five effects are placed 1.5 apart from 2 units ahead in local x: 2, 3.5, 5, 6.5 and 8,
        // each unparented so they stay put.
        for (int i = 0; i < 5; i++)
        {
            GameObject goSkill = GameObject.Instantiate(ResSrc.Instance.SkillEffect("SkillEffect4_1"), this.knight.transform);
            goSkill.transform.localPosition = new Vector2(2f + 1.5f * i, -0.5f);
            goSkill.transform.SetParent(null);
            // Only the first iteration schedules hits. center is computed once at cast time, 3
            // units along the facing and 1.6 up from that effect, so the hit area does not follow
            // the knight.
            if (i == 0)
            {
                Vector3 center = goSkill.transform.position + new Vector3(3 *this.playerCrl.PlayerDir(),1.6f, 0);
                if (MonstersAll != null)
                {
                    bool isDouble = this.playerCrl.AttackValue();
                    foreach (var Monster in MonstersAll)
                    {
                        if (Monster == null)
                        {
                            break;
                        }
                        bool isSkill4Count = true;
                        bool isHit = false;
                        // The repeat arguments give 0.02 × 145 = 2.9 s of polling with a 0.3 s
                        // per-monster re-arm. Damage is (int)(currentSklAtk × 1.5), e.g. 10 → 15.
                        TimeTool.Instance.AddTimeTask(0, delegate {

                            if (isSkill4Count)
                            {
                                isHit = this.skillRele.HitTheTarget(center, Monster, 8f, 3.5f, (int)(this.playerCrl.currentSklAtk * 1.5f), "Hurt", this.playerDir, isDouble);
                                if (isHit)
                                {
                                    isSkill4Count = false;
                                   TimeTool.Instance.AddTimeTask(0.3f,delegate {
   
                                       isSkill4Count = true;

                                   },0, 1);
                                }
                            }

                        }, 0.02f, 145);
                    }
                }
            }
            GameObject.Destroy(goSkill, 3f);
        }

       
    }

    public void SkillEffect5()
    {
        AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio , "Skill5");
        TimeTool.Instance.AddTimeTask(2 , delegate {

            this.playerCrl.SklEfctAudio.Stop();
        },0,1);
        GameObject goSkill5 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("SkillEffect5"), this.knight.transform);
        goSkill5.transform.localPosition = new Vector2(3f, 1);
        goSkill5.transform.SetParent(null);
        if (MonstersAll != null)
        {
            bool isDouble = this.playerCrl.AttackValue();
            foreach (var Monster in MonstersAll)
            {
                if (Monster == null)
                {
                    break;
                }
                bool isSkill5Count = true;
                bool isHit = false;
                // Reads goSkill5's position on every tick; 0.02 × 95 = 1.9 s falls inside its 2 s
                // lifetime. There is a 0.3 s re-arm per monster, and damage is (int)(currentSklAtk
                // × 1.2), e.g. 10 → 12.
                TimeTool.Instance.AddTimeTask(0, delegate {
                    if (isSkill5Count)
                    {
                        isHit = skillRele.HitTheTarget(goSkill5.transform.position, Monster, 3f, 3f, (int)(this.playerCrl.currentSklAtk * 1.2f), "Hurt", playerDir, isDouble);
                        if (isHit)
                        {
                            isSkill5Count = false;
                            TimeTool.Instance.AddTimeTask(0.3f, delegate {

                                isSkill5Count = true;

                            }, 0, 1);
                        }
                    }

                }, 0.02f, 95);
            }
        }
        GameObject.Destroy(goSkill5, 2f);
    }

    public void SkillEffect6()
    {
        AudioSrc.Instance.RoleClip(this.playerCrl.KniAniAudio , "Skill6_1");
        AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio, "Skill6_2");
        GameObject goSkill6 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("SkillEffect6"), this.knight.transform);
        goSkill6.transform.localPosition = new Vector2(0.5f, 0.5f);
        // Scale is doubled while still parented, then the object is unparented at its world
        // placement.
        goSkill6.transform.localScale = new Vector3(2f, 2f);
        goSkill6.transform.SetParent(null);
        if (MonstersAll != null)
        {
            bool isDouble = this.playerCrl.AttackValue();
            foreach (var Monster in MonstersAll)
            {
                if (Monster == null)
                {
                    break;
                }
                // One immediate hit per monster with the optional ninth argument 15, which only
                // Skill6 and Skill8 supply. Damage is (int)(currentSklAtk × 2.88), e.g. 10 → 28.
                skillRele.HitTheTarget(goSkill6.transform.position, Monster, 2.5f, 2.8f, (int)(this.playerCrl.currentSklAtk * 2.88f), "HurtFly", playerDir, isDouble, 15f);
            }
        }
        GameObject.Destroy(goSkill6, 0.4f);
    }

    public void SkillEffect7()
    {
        AudioSrc.Instance.RoleClip(this.playerCrl.KniAniAudio , "Skill7_2");
        AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio, "Skill7_1");
        GameObject goSkill7 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("SkillEffect7"), this.knight.transform);
        goSkill7.transform.localPosition = new Vector2(-0.4f, -0.7f);
        goSkill7.transform.SetParent(null);
        // The hit centre is 3.2 above the effect. One immediate hit per monster at
        // (int)(currentSklAtk × 4.5), e.g. 10 → 45, with HurtFly.
        Vector3 magicPos = goSkill7.transform.position + new Vector3(0,3.2f,0);
        if (MonstersAll != null)
        {
            bool isDouble = this.playerCrl.AttackValue();
            foreach (var Monster in MonstersAll)
            {
                if (Monster == null)
                {
                    break;
                }
                skillRele.HitTheTarget(magicPos, Monster, 3f, 5.2f, (int)(this.playerCrl.currentSklAtk * 4.5f), "HurtFly", playerDir, isDouble);
            }
        }

    }

    public void SkillEffect8()
    {
        // Reuses the basic attack clips, playing the second one 0.5 s after the first.
        AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio , "AttackEfct1");
        TimeTool.Instance.AddTimeTask(0.5f, delegate {
            AudioSrc.Instance.RoleClip(this.playerCrl.SklEfctAudio, "AttackEfct2");

        }, 0, 1);
        GameObject goSkill8 = GameObject.Instantiate(ResSrc.Instance.SkillEffect("SkillEffect8"), this.knight.transform);
        goSkill8.transform.localPosition = new Vector2(3, 2);
        goSkill8.transform.SetParent(null);
        // The knight is invincible for 1 s of the effect's 1.4 s lifetime.
        this.playerCrl.CurrentState = RoleState.Invincible;
        TimeTool.Instance.AddTimeTask(1f, delegate {

            this.playerCrl.CurrentState = RoleState.Normal;
        }, 0, 1);
        if (MonstersAll != null)
        {
            bool isDouble = this.playerCrl.AttackValue();
            foreach (var Monster in MonstersAll)
            {
                if (Monster == null)
                {
                    break;
                }
                bool isSkill8Count = true;
                bool isHit;
                // After SetParent(null), localPosition equals the world position, so each tick
                // hits at the effect's spot. The repeat arguments give 0.02 × 55 = 1.1 s with a
                // 0.6 s re-arm; damage is currentSklAtk × 5 with the optional argument 8.
                TimeTool.Instance.AddTimeTask(0,delegate 
                {
                    if (isSkill8Count)
                    {
                        isHit = skillRele.HitTheTarget(goSkill8.transform.localPosition, Monster, 6f, 8.6f, this.playerCrl.currentSklAtk * 5, "Hurt", this.playerDir, isDouble, 8f);
                        if (isHit)
                        {
                            isSkill8Count = false;
                            TimeTool.Instance.AddTimeTask(0.6f,delegate
                                {
                                    isSkill8Count = true;
                                },0,1);
                        }
                    }
                },0.02f,55);
            }
        }
        GameObject.Destroy(goSkill8, 1.4f);
    }



}
