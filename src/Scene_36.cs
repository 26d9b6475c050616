/*
 * Sets stage 36's base values, then each frame runs base.Update() and sends each raised wave's
 * three name, HP and attack triples to Monster. Waves 0 to 3 scale HP by 0.5, 0.8, 1 and 1.2 and
 * keep attack at base.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage 36: monster base at the same 40000 HP as stage 35 but with 2000 attack. The final wave has a
/// single round.
/// </summary>
public class Scene_36 : SceneRoot
{

    protected override void Start()
    {

        HPRoot = 40000;
        AttackRoot = 2000;
        MonLV = 36;
        // No isMonsterTimes write follows base.Start() here, so wave 4 does not check MonsterTime.
        base.Start();
    }
    protected override void Update()
    {
        base.Update();
        if (isMonsters[0])
        {
            Monster(0, "Mon5", (int)(Mon5HP * 0.5f), Mon5Attack, "Mon4", (int)(Mon4HP * 0.5f), Mon4Attack, "Mon6", (int)(Mon6HP * 0.5f), Mon6Attack, "Monster");
        }
        if (isMonsters[1])
        {
            Monster(1, "Mon7", (int)(Mon7HP * 0.8f), Mon7Attack, "Mon9", (int)(Mon9HP * 0.8f), Mon9Attack, "Mon6", (int)(Mon6HP * 0.8f), Mon6Attack, "Monster");
        }
        if (isMonsters[2])
        {
            Monster(2, "Mon8", Mon8HP, Mon8Attack, "Mon5", Mon5HP, Mon5Attack, "Mon4", Mon4HP, Mon4Attack, "Monster");
        }
        if (isMonsters[3])
        {
            Monster(3, "Mon7", (int)(Mon7HP * 1.2f), Mon7Attack, "Mon3", (int)(Mon3HP * 1.2f), Mon3Attack, "Mon8", (int)(Mon8HP * 1.2f), Mon8Attack, "Monster");
        }
        if (isMonsters[4])
        {
            // Wave 4 doubles both stats of Mon9, Mon8 and Mon7 by integer multiplication.
            Monster(4, "Mon9", Mon9HP * 2, Mon9Attack * 2, "Mon8", Mon8HP * 2, Mon8Attack * 2, "Mon7", Mon7HP * 2, Mon7Attack * 2, "Monster");
        }
    }
}
