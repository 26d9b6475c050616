/*
 * Sets stage 33's base values, then each frame runs base.Update() and sends each raised wave in
 * isMonsters to Monster as three name, HP and attack triples. Waves 0 to 3 scale HP by 0.5, 0.8, 1
 * and 1.2 while attack stays at base. Wave 4 picks one of three lineups by MonsterTime.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Stage 33: monster base at 30000 HP and 1500 attack. The final wave runs three rounds at base stats.
/// </summary>
public class Scene_33 : SceneRoot
{

    protected override void Start()
    {

        HPRoot = 30000;
        AttackRoot = 1500;
        MonLV = 33;
        base.Start();
        isMonsterTimes = true;
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            // HP is halved and truncated: a Mon5HP of 801 gives 400.5, stored as 400.
            Monster(0, "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack, "Mon7", (int)(Mon7HP * 0.5f), Mon7Attack, "Mon5", (int)(Mon5HP * 0.5f), Mon5Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon7", (int)(Mon7HP * 0.8f), Mon7Attack, "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack, "Mon4", (int)(Mon4HP * 0.8f), Mon4Attack, "Monster");
        }
        if (isMonsters[2])
        {
            // All three slots in wave 2 are Mon8 at unscaled stats.
            Monster(2, "Mon8", Mon8HP, Mon8Attack, "Mon8", Mon8HP, Mon8Attack, "Mon8", Mon8HP, Mon8Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon6", (int)(Mon6HP * 1.2f), Mon6Attack, "Mon7", (int)(Mon7HP * 1.2f), Mon7Attack, "Mon5", (int)(Mon5HP * 1.2f), Mon5Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 0)
        {
            Monster(4, "Mon2", Mon2HP, Mon2Attack, "Mon8", Mon8HP, Mon8Attack, "Mon7", Mon7HP, Mon7Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 1)
        {
            Monster(4, "Mon5", Mon5HP, Mon5Attack, "Mon4", Mon4HP, Mon4Attack, "Mon3", Mon3HP, Mon3Attack, "Monster");
        }
        if (isMonsters[4] && MonsterTime == 2)
        {
            Monster(4, "Mon6", Mon6HP, Mon6Attack, "Mon8", Mon8HP, Mon8Attack, "Mon4", Mon4HP, Mon4Attack, "Monster");
            // Clearing isMonsterTimes happens only in the MonsterTime 2 round, so rounds 0 and 1
            // leave it set.
            isMonsterTimes = false;
        }
    }
}
