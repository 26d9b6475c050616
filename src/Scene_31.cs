/*
 * Configures stage 31, then each frame passes the lineup for each raised flag in isMonsters to
 * Monster. Waves 0 to 3 scale HP by 0.5, 0.8, 1 and 1.2 and keep attack at base.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage 31: monster base at 20000 HP and 1500 attack. isMonsterTimes is not set in this stage, so wave 4
/// ignores MonsterTime and has one round.
/// </summary>
public class Scene_31 : SceneRoot
{
    protected override void Start()
    {

        HPRoot = 20000;
        AttackRoot = 1500;
        MonLV = 31;
        base.Start();
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            Monster(0, "Mon5", (int)(Mon5HP * 0.5f), Mon5Attack, "Mon4", (int)(Mon4HP * 0.5f), Mon4Attack, "Mon4", (int)(Mon4HP * 0.5f), Mon4Attack, "Monster");
        }
        if (isMonsters[1])
        {
            // A float product truncates toward zero when cast: a Mon8HP of 2501 times 0.8 is about
            // 2000.8, stored as 2000.
            Monster(1, "Mon7", (int)(Mon7HP * 0.8f), Mon7Attack, "Mon8", (int)(Mon8HP * 0.8f), Mon8Attack, "Mon3", (int)(Mon3HP * 0.8f), Mon3Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon6", Mon6HP, Mon6Attack, "Mon7", Mon7HP, Mon7Attack, "Mon2", Mon2HP, Mon2Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack, "Mon3", (int)(Mon3HP * 1.2f), Mon3Attack, "Mon8", (int)(Mon8HP * 1.2f), Mon8Attack, "Monster");
        }
        if (isMonsters[4])
        {
            // The last wave doubles both HP and attack by integer multiplication, so nothing is
            // rounded.
            Monster(4, "Mon6", Mon6HP * 2, Mon6Attack * 2, "Mon8", Mon8HP * 2, Mon8Attack * 2, "Mon7", Mon7HP * 2, Mon7Attack * 2, "Monster");
        }
    }
}
